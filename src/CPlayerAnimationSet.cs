/*
 * Holds one character's animation data keyed by type; the dictionary starts empty, and callers
 * fill it.
 */
using System.Collections.Generic;

// The animations of one character.
public class CPlayerAnimationSet
{
    public CPlayerAnimationSet()
    {
        this.Resources = new Dictionary<ANIMATION_TYPE, CAnimationData>();
    }

    public Dictionary<ANIMATION_TYPE, CAnimationData> Resources { get; private set; }
}
