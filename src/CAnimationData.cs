using System;
using System.Collections.Generic;
using UnityEngine;

// One animation of a character (a row of the player animation table): clip, wrap mode, speed, sound and effect.
public class CAnimationData
{
    public CAnimationData(Dictionary<string, string> param)
    {
        this.resource = param["resource"];
        this.wrapmode = (WrapMode)Enum.Parse(typeof(WrapMode), param["wrapmode"]);
        this.sound_id = param["sound_id"];
        this.effect_id = param["effect_id"];
        this.speed = float.Parse(param["speed"]);
    }

    public string resource { get; private set; }
    public WrapMode wrapmode { get; private set; }
    public string sound_id { get; private set; }
    public string effect_id { get; private set; }
    public float speed { get; private set; }
}
