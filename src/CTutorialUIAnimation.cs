/*
 * Base helper that plays the first registered clip as appear and the second as restore. Subclasses
 * must call initialize before add_animation, and must register both clips before
 * get_animation_length, appear or restore index into the list.
 */
using System.Collections.Generic;
using UnityEngine;

//인스펙터에 등록하지 않는다.
public class CTutorialUIAnimation : MonoBehaviour
{
    public Animation ani;

    List<string> ani_names;


    public void initialize()
    {
        ani_names = new List<string>();
    }

    public void add_animation(string name)
    {
        ani_names.Add(name);
    }

    public float get_animation_length(bool begin)
    {
        int index = 0;
        if (!begin)
        {
            index = 1;
        }
        return ani.GetClip(ani_names[index]).length;
    }


    public void appear()
    {
        ani.Play(ani_names[0]);
    }


    public void restore()
    {
        ani.Play(ani_names[1]);
    }
}
