using System;
using System.Collections.Generic;
using UnityEngine;

// An animation of a character: its clip, how it wraps and plays, and the sound and effect that go with it.
public class CAnimationData
{
    public CAnimationData(Dictionary<string, string> param)
    {
        this.char_id = short.Parse(param["char_id"]);
        this.type = (ANIMATION_TYPE)Enum.Parse(typeof(ANIMATION_TYPE), param["type"]);
        this.resource = param["resource"];
        this.wrapmode = (WrapMode)Enum.Parse(typeof(WrapMode), param["wrapmode"]);
        this.speed = float.Parse(param["speed"]);
        this.sound_id = param["sound_id"];
        this.effect_id = param["effect_id"];
    }

    public short char_id { get; private set; }
    public ANIMATION_TYPE type { get; private set; }
    public string resource { get; private set; }
    public WrapMode wrapmode { get; private set; }
    public float speed { get; private set; }
    public string sound_id { get; private set; }
    public string effect_id { get; private set; } // empty for none
}
