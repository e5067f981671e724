/*
 * Tracks whether a player's gift slot holds a present and whether that player is insolvent, and
 * shows the present image only when the slot is full and the player is not insolvent. set_visible
 * fills the slot with a sprite and insolvency hides it. clear resets both flags without changing
 * visibility.
 */
using UnityEngine;

public class CPlayerGiftSlot : MonoBehaviour
{
    private enum GIFT_SLOT_STATE
    {
        EMPTY,
        FULL
    }

    private UISprite img_present;
    
    private Vector3 present_pos;
    private GIFT_SLOT_STATE state;
    private bool is_insolvency;
    
    void Awake()
    {
        GameObject present = CGameUtility.find_in(gameObject, "present");
        img_present = CGameUtility.find_in(present, "img_present").GetComponent<UISprite>();
        
        present_pos = Vector3.zero;

        clear();
    }

    public void clear()
    {
        state = GIFT_SLOT_STATE.EMPTY;
        is_insolvency = false;
    }

    public void refresh_visibility()
    {
        if (state == GIFT_SLOT_STATE.EMPTY)
        {
            NGUITools.SetActive(img_present.gameObject, false);
        }
        else if (is_insolvency)
        {
            NGUITools.SetActive(img_present.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(img_present.gameObject, true);
        }
    }

    public Vector3 get_present_position()
    {
        // The position is cached once any coordinate is positive; a position with every coordinate
        // zero or negative is read again from the transform on each call.
        if (present_pos.x > 0 || present_pos.y > 0 || present_pos.z > 0)
        {
            return present_pos;
        }
        else
        {
            present_pos = img_present.gameObject.transform.position;
        }

        return present_pos;
    }

    public void set_visible(string sprite_name)
    {
        state = GIFT_SLOT_STATE.FULL;
        // Shows the image even if the player was marked insolvent, until refresh_visibility runs.
        NGUITools.SetActive(img_present.gameObject, true);
        
        img_present.spriteName = sprite_name;
        img_present.MakePixelPerfect();
    }
    
    public void insolvency()
    {
        is_insolvency = true;
        
        refresh_visibility();
    }
}
