/*
 * Makes this object a two-state agree toggle. Each touch flips is_agree, repaints the "bg01"
 * sprite (yellow when agreed, white when not) and then calls the callback from set_callback. It
 * starts unagreed, so set the callback before the first touch.
 */
using UnityEngine;
using System;

public class CLicenseAgreeButton : MonoBehaviour
{
    public bool is_agree
    {
        get;
        private set;
    }

    UISlicedSprite background;

    public delegate void Func();

    Func callback;

    void Awake()
    {
        UIButtonMessage uiBtnMsg = gameObject.AddComponent<UIButtonMessage>();
        uiBtnMsg.target = gameObject;
        uiBtnMsg.functionName = "on_touch";

        background = CGameUtility.find_in(gameObject, "bg01").GetComponent<UISlicedSprite>();
        is_agree = false;
    }

    public void set_callback(Func fn)
    {
        callback = fn;
    }

    public void refresh()
    {
        if(is_agree == true)
        {
            background.spriteName = "ms_bt_yellow_new";
        }
        else
        {
            background.spriteName = "ms_bt_white_new";
        }
        // Resizes the sprite to the native size of the newly chosen sprite.
        background.MakePixelPerfect();
    }

    void on_touch()
    {
        toggle_color();
        callback();
    }

    void toggle_color()
    {
        is_agree = !is_agree;
        refresh();
    }
}
