/*
 * Runs the character and jewel gacha shops with one component type, keyed by the category given to
 * initialize_layout. initialize_layout builds one slot per shop layout entry; refresh then asks
 * the server for cooldowns, resets the slots and hides the event banner. When the reply arrives,
 * on_recv_cooltime_info parses it and updates the matching slot in whichever shop is active. The
 * static enter and the on_close handler show and hide a shop together with the shared SHOP_BG
 * backdrop. initialize_layout must run before refresh or refresh_slot, since it creates slots.
 */
using MarbleGameServer;
using MarbleGameServer.ReferenceData;
using System;
using System.Collections.Generic;
using UnityEngine;

////////////////////////////////////////////////////////////////////////////////
// 캐릭터 상점 (이전에는 결제와 캐릭터를 한번에 관리함. NGUI 이관하면서 분리함)
public class CItemShopChar : MonoBehaviour
{
    ITEM_CATEGORY category;
    List<CShopCharacterPackSlotUI> slots;
    GameObject event_01;

    void Awake()
    {
        // on_close is bound to Button_close by its name as a string, so renaming the method
        // detaches the button.
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_close"), gameObject, "on_close");

        event_01 = CGameUtility.find_in(gameObject, "event_01");   
    }

    public void initialize_layout(ITEM_CATEGORY category)
    {
        this.category = category;

        slots = new List<CShopCharacterPackSlotUI>();

		GameObject me = gameObject;

		// For CHARACTER the slot buttons live under panel_item_char, which is moved under the
		// scroll area's location_grid; other categories look for the buttons directly under this
		// object.
		if( category == ITEM_CATEGORY.CHARACTER) //jewel은 기본값으로 그대로 들어간다.
        {
			me = CGameUtility.find_in(gameObject, "panel_item_char");

			GameObject wrap = CGameUtility.find_in(gameObject, "Panel_scroll_area_item_char");
			me.transform.parent = CGameUtility.find_in(wrap, "location_grid").transform;
		}

        // The indexer throws if category has no entry in ref_shoplayouts.
        List<RefShopLayout> shoplayout_list = CSingletonMonobehaviour<CGameReferences>.Instance.ref_shoplayouts[category];

        for(int i = 0; i < shoplayout_list.Count; ++i)
        {
            // Buttons are numbered from 1 with two digits: layout index 0 maps to "Button_01" and
            // index 11 to "Button_12".
            GameObject slot_obj = CGameUtility.find_in(me, string.Format("Button_{0:D2}", i+1));

            // A new component is added on each call, so a second initialize_layout puts a second
            // slot component on every button.
            CShopCharacterPackSlotUI shopslot_ui = slot_obj.AddComponent<CShopCharacterPackSlotUI>();
            shopslot_ui.initialize(category, shoplayout_list[i].ref_free_gacha, shoplayout_list[i].ref_charged_gacha, shoplayout_list[i]);
            slots.Add(shopslot_ui);
        }
    }

    void on_close(  )
    {
        // The backdrop is hidden for any category, but only CHARACTER and JEWEL hide a shop panel.
        CUIManager.get_uimanager().set_visible(UISTATE.SHOP_BG, false);

        switch(category)
        {
            case ITEM_CATEGORY.CHARACTER:
            {
                CUIManager.get_uimanager().set_visible(UISTATE.SHOP_CHARACTER, false);
            }
            break;

            case ITEM_CATEGORY.JEWEL:
            {
                CUIManager.get_uimanager().set_visible(UISTATE.JEWEL_GACHA_UI, false);
            }
            break;
        }
    }

    public void refresh()
    {
        // The request goes out first; the slots reset to their defaults now and get their
        // cooldowns later, when on_recv_cooltime_info handles the reply.
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_get_shop_cooltime_info_req(category);

        slots.ForEach(obj => obj.refresh_default());

		hide_not_implemented_event_ui();
    }

    private void disable_postingrule_button(List<CShopCharacterPackSlotUI> list)
    {
    }

    public void turnon_postingrule_button(SOCIAL_MESSAGE_TYPE message_type, PURCHASE_STATE state)
    {
    }

    public void refresh_slot(short free_gacha_idx, byte daily_remain_count, byte max_count, long remain_cooltime_sec)
    {
        // The slot is matched by its free gacha index.
        CShopCharacterPackSlotUI slot = slots.Find(obj => obj.is_same(free_gacha_idx));
        slot.refresh_cooltime(daily_remain_count, max_count, remain_cooltime_sec);
    }

    public void refresh_slot_event_data()
    {
        for(int i = 0; i < slots.Count; i++){
            slots[i].refresh_event_data();
        }
    }

    private void hide_not_implemented_event_ui()
    {
        // event_01 is hidden on every refresh.
        event_01.SetActive(false);
    }


    //////////// static ////////////

    public static void enter(ITEM_CATEGORY category)
    {
        // The backdrop is shown for any category, but only CHARACTER and JEWEL open a shop panel
        // and show their first-entrance tutorial page.
        CUIManager.get_uimanager().set_visible(UISTATE.SHOP_BG, true);

        switch(category){
            case ITEM_CATEGORY.CHARACTER:
                CUIManager.get_uimanager().set_visible( UISTATE.SHOP_CHARACTER, true );
                CUIManager.get_uimanager().get_object(UISTATE.SHOP_CHARACTER).GetComponent<CItemShopChar>().refresh();

                CSingletonMonobehaviour<CTutorialGuidePageManager>.Instance.show_if_first_entrance(TUTORIAL_GUIDE_PAGE_KEY.TUTO_CHAR_GACHA);
            break;
            case ITEM_CATEGORY.JEWEL:
                CUIManager.get_uimanager().set_visible(UISTATE.JEWEL_GACHA_UI, true);
                CUIManager.get_uimanager().get_object(UISTATE.JEWEL_GACHA_UI).GetComponent<CItemShopChar>().refresh();
            
                CSingletonMonobehaviour<CTutorialGuidePageManager>.Instance.show_if_first_entrance(TUTORIAL_GUIDE_PAGE_KEY.TUTO_JEWEL_GACHA);
            break;
        }
    }

    public static void on_recv_cooltime_info(CPacketParser parser)
    {
        CItemShopChar item_shopchar = CUIManager.get_uimanager().get_object(UISTATE.SHOP_CHARACTER).GetComponent<CItemShopChar>();
        CItemShopChar jewel_shopchar = CUIManager.get_uimanager().get_object(UISTATE.JEWEL_GACHA_UI).GetComponent<CItemShopChar>();

        // The packet holds a count byte, then per entry a category, free gacha index, daily used
        // count, max count and remaining cooldown in seconds.
        byte count = (byte)parser.pop();

        for(byte i=0 ; i<count ; ++i)
        {
            ITEM_CATEGORY category = (ITEM_CATEGORY)((byte)parser.pop());
            short free_gacha_idx = (short)parser.pop();
            byte daily_used_count = (byte)parser.pop();
            byte max_count = (byte)parser.pop();

            long remain_cooltime_sec = (long)parser.pop();
            // Converting to a TimeSpan and reading TotalSeconds back yields the same whole
            // seconds.
            TimeSpan remain_cooltime = TimeSpan.FromSeconds(remain_cooltime_sec);

            // Left count is max minus used, floored at zero: 3 used of 5 gives 2, and 6 used of 5
            // gives 0 instead of wrapping as a byte.
            byte daily_free_gacha_left_count = 0;
            if(daily_used_count > max_count){
                daily_free_gacha_left_count = 0;
            } else {
                daily_free_gacha_left_count = (byte)(max_count - daily_used_count);
            }            

            switch(category){ 
                case ITEM_CATEGORY.CHARACTER:
                {
                    // Entries for an inactive shop are still read, so the parser stays aligned for
                    // the entries after them.
                    if(item_shopchar.gameObject.activeSelf){
                        item_shopchar.refresh_slot(free_gacha_idx, daily_free_gacha_left_count, max_count, (long)remain_cooltime.TotalSeconds);
                    }
                }
                break;
                case ITEM_CATEGORY.JEWEL:
                {
                    if(jewel_shopchar.gameObject.activeSelf){
                        jewel_shopchar.refresh_slot(free_gacha_idx, daily_free_gacha_left_count, max_count, (long)remain_cooltime.TotalSeconds);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Only the first active shop is updated, and the character shop is checked first.
    /// </summary>
    public static void refresh_event_data()
    {
        CItemShopChar item_shopchar = CUIManager.get_uimanager().get_object(UISTATE.SHOP_CHARACTER).GetComponent<CItemShopChar>();
        if(item_shopchar.gameObject.activeSelf){
            item_shopchar.refresh_slot_event_data();
		return;
        }

        CItemShopChar jewel_shopchar = CUIManager.get_uimanager().get_object(UISTATE.JEWEL_GACHA_UI).GetComponent<CItemShopChar>();
        if(jewel_shopchar.gameObject.activeSelf){
            jewel_shopchar.refresh_slot_event_data();
	    return;
        }
    }

    public static void on_recv_message_count(SOCIAL_MESSAGE_TYPE message_type, short daily_remain_count, int remain_cooltime_sec)
    {
        // Ignored unless the character shop is active.
        if(!CUIManager.get_uimanager().get_object(UISTATE.SHOP_CHARACTER).activeSelf){
            return;
        }

        CSingleton<CUserManager>.Instance.Owner.update_posting_cooltime(remain_cooltime_sec);

        // A positive daily_remain_count reports the posting as available, and zero or less as not
        // purchasable.
        if(daily_remain_count > 0) 
        {
            CUIManager.get_uimanager().get_object(UISTATE.SHOP_CHARACTER).GetComponent<CItemShopChar>().turnon_postingrule_button(message_type, PURCHASE_STATE.AVAILABLE_PURCHASE);
        }
        else
        {
            CUIManager.get_uimanager().get_object(UISTATE.SHOP_CHARACTER).GetComponent<CItemShopChar>().turnon_postingrule_button(message_type, PURCHASE_STATE.CANNOT_PURCHASE);
        }

        // After a POSTING_N_CARDPACK_1 result, a count request for POSTING_P_CARDPACK_1 is sent.
        if(message_type == SOCIAL_MESSAGE_TYPE.POSTING_N_CARDPACK_1)
        {
            CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_get_social_message_count_req(SOCIAL_MESSAGE_TYPE.POSTING_P_CARDPACK_1);
        }
    }
}
