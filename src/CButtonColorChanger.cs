/*
 * Switches the button's "Background" sprite between a blue one for on and a white one for off.
 */
using UnityEngine;

public class CButtonColorChanger : MonoBehaviour
{
    private UISprite bg;

    private void Awake()
    {
        bg = CGameUtility.find_in(gameObject, "Background").GetComponent<UISprite>();
    }

    public void turn_on()
    {
        bg.spriteName = "bb_blue";
    }

    public void turn_off()
    {
        bg.spriteName = "bb_white";
    }
}
