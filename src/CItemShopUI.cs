/*
 * Runs the item shop's main screen. Its tab buttons switch between the character, jewel,
 * star-card, dice and emoticon shops, and its close button fades out and leaves the shop. It also
 * owns the shop's network listener. Entry goes through the static enter_ui, which reads a category
 * stored earlier by reserve_to_enter and opens either the emoticon tab directly or the main
 * screen. Other code reaches this instance through the SHOP_MAIN UI object, as
 * get_network_listener and refresh_item_detail do, and has_item guards purchases against items the
 * player already owns.
 */
using System.Collections.Generic;
using UnityEngine;

public class CItemShopUI : MonoBehaviour
{
    /// <summary>
    /// Created in Awake and made the active network listener by refresh.
    /// </summary>
    public CItemShopListener listener { get; private set; }

    /// <summary>
    /// Set by reserve_to_enter and read by enter_ui, which does not clear it; until it is set it
    /// holds the enum's zero value.
    /// </summary>
    public static ITEM_CATEGORY reserved_category_to_enter = default(ITEM_CATEGORY);

    List<CItemShopDiscountMarkUI> discount_marks;
    void Awake()
    {
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_01"), gameObject, "on_char");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_02"), gameObject, "on_jewel");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_03"), gameObject, "on_starcard");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_04"), gameObject, "on_dice");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_05"), gameObject, "on_emoticon");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_close"), gameObject, "on_close");
        
        // The listener lives as long as this component, and get_network_listener hands out this
        // same instance.
        listener = new CItemShopListener();
        listener.initialize();
    }

    public static CItemShopListener get_network_listener()
    {
        // Works only after the SHOP_MAIN object's Awake has created the listener; before that it
        // returns null.
        return CUIManager.get_uimanager().get_object(UISTATE.SHOP_MAIN).GetComponent<CItemShopUI>().listener;
    }

    void on_close()
    {
        // Leaving the shop is passed to the fade as its callback instead of being called directly.
        CUIManager.get_uimanager().begin_fade(
            () => { CItemShopListener.exit_itemshop(); });
    }

    void hide_all()
    {
        // Hides all four tab screens so that the star-card, dice and emoticon handlers can show
        // just one.
        CUIManager.get_uimanager().set_visible(UISTATE.SHOP_CHARACTER, false);
        CUIManager.get_uimanager().set_visible(UISTATE.SHOP_DICE, false);
        CUIManager.get_uimanager().set_visible(UISTATE.SHOP_STARCARD, false);
        CUIManager.get_uimanager().set_visible(UISTATE.SHOP_EMOTICON, false);
    }

    public static void show_character_shop()
    {
        CItemShopChar.enter(ITEM_CATEGORY.CHARACTER);
    }

    void on_char()
    {
        show_character_shop();
    }

    void on_jewel()
    {
        // Jewels are shown by the character shop screen, entered with the JEWEL category.
        CItemShopChar.enter(ITEM_CATEGORY.JEWEL);
    }

    // the star-card, dice and emoticon shops are tabs of this screen: one shown at a time
    void on_starcard()
    {
        hide_all();
        CUIManager.get_uimanager().set_visible(UISTATE.SHOP_STARCARD, true);
        CUIManager.get_uimanager().get_object(UISTATE.SHOP_STARCARD).GetComponent<CItemShopStarcard>().show();
    }

    void on_dice()
    {
        hide_all();
        CUIManager.get_uimanager().set_visible(UISTATE.SHOP_DICE, true);
    }

    void on_emoticon()
    {
        hide_all();
        CUIManager.get_uimanager().set_visible(UISTATE.SHOP_EMOTICON, true);
        CUIManager.get_uimanager().get_object(UISTATE.SHOP_EMOTICON).GetComponent<CItemShopEmoticon>().show();
    }

    public static void exit()
    {
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_exit_itemshop_req();
    }

    public void refresh()
    {
        // Makes this screen's listener the one the network manager reports to.
        CSingletonMonobehaviour<CNetworkManager>.Instance.change_listener(listener);
    }

    public static void enter_ui()
    {
        CUserinfoBarUI.update_title_text("UI_PAGE_TITLE_SHOP");
        // EMOTICON opens the emoticon tab on its own, together with the shop bar; any other
        // category, including the default, opens the main screen.
        switch (reserved_category_to_enter)
        {
            case ITEM_CATEGORY.EMOTICON:
                CUIManager.get_uimanager().begin_fade(
                () =>
                {
                    // Inside the fade callback, all screens are hidden first and then only the
                    // target screen is shown.
                    CUIManager.get_uimanager().set_visible_all(false);
                    CUserinfoBarUI.force_refresh();
                    CUIManager.get_uimanager().set_visible(UISTATE.SHOP_EMOTICON, true);

                    CUIManager.get_uimanager().get_object(UISTATE.SHOP_EMOTICON).GetComponent<CItemShopEmoticon>().show();
                    CShopMainBarUI.enter();
                });
                break;
            default:
                CUIManager.get_uimanager().begin_fade(
                () =>
                {
                    CUIManager.get_uimanager().set_visible_all(false);
                    CUserinfoBarUI.force_refresh();
                    CUIManager.get_uimanager().set_visible(UISTATE.SHOP_MAIN, true);
                    CUIManager.get_uimanager().get_object(UISTATE.SHOP_MAIN).GetComponent<CItemShopUI>().refresh();
                });
                break;
        }
    }

    public static bool has_item(MarbleGameServer.ReferenceData.RefItem refitem)
    {
        // When this returns true, the already-owned error popup has been shown in the item's
        // currency; false means the player lacks the item and nothing is shown.
        if (CSingleton<CUserManager>.Instance.Owner.Inventory.has_item(refitem))
        {
            CItemShopListener.show_failed_to_purchase(ERROR_CODE.SHOPERR_ALREADY_HAVE_ITEM, refitem.available_currency_type);
            return true;
        }
        return false;
    }

    public static void reserve_to_enter(ITEM_CATEGORY category)
    {
        reserved_category_to_enter = category;
    }

    public void refresh_item_detail(MarbleGameServer.ReferenceData.RefItem refitem)
    {
        // Sends the item to the detail panel of its own tab; jewels, emoticons and any other
        // category are ignored.
        switch (refitem.category)
        {
            case ITEM_CATEGORY.CHARACTER:
                CItemShopCharDetail char_detail = CUIManager.get_uimanager().get_object(UISTATE.SHOP_CHARACTER).GetComponent<CItemShopChar>().GetComponent<CItemShopCharDetail>();
                char_detail.enter_ui(refitem);
                break;
            case ITEM_CATEGORY.DICE:
                CItemShopDiceDetail dice_detail = CUIManager.get_uimanager().get_object(UISTATE.SHOP_DICE).GetComponent<CItemShopDice>().GetComponent<CItemShopDiceDetail>();
                dice_detail.enter_ui(refitem);
                break;
            case ITEM_CATEGORY.CREDITCARD_PACK:
                CItemShopStarcardDetail starcard_detail = CUIManager.get_uimanager().get_object(UISTATE.SHOP_STARCARD).GetComponent<CItemShopStarcard>().GetComponent<CItemShopStarcardDetail>();
                starcard_detail.refresh(refitem);
                break;
        }
    }

    public void on_backbutton()
    {
        on_close();
    }
}
