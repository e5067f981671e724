/*
 * Wraps a common scroll list for mail. initialize attaches the list and sets it up with one mail
 * per page, and it must run before refresh. refresh refills the list for a sender type and resets
 * the scroll position, and get_mailcount counts the active slots.
 */
using UnityEngine;

public class CMailListUI : MonoBehaviour
{
    private static readonly int MAIL_COUNT_OF_PAGE = 1; 
    private CScrollListCommon list_common;
    
    public void initialize<T>(string obj_name, string list_name, string slot_prefix) where T : CScrollItemSlot
    {
        list_common = gameObject.AddComponent<CScrollListCommon>();
        
        list_common.initialize<T>(obj_name, list_name, MAIL_COUNT_OF_PAGE, slot_prefix);
    }

    public void refresh(MAIL_SENDER_TYPE sender_type)
    {
        CSalesDeskMaker.make_mailbox(list_common.scrolllist, MAIL_COUNT_OF_PAGE, sender_type);
        list_common.reset_position();

    }

    public int get_mailcount()
    {
        return list_common.scrolllist.ActiveItemSlots.Count;
    }
}
