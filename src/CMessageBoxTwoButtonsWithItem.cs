using System.Collections.Generic;
using UnityEngine;

public class CMessageBoxTwoButtonsWithItem : MonoBehaviour {
    CMessageBoxCommon common;
    
    /// <summary>
    /// Each value is a key in contents. A type not added in Awake makes show throw
    /// KeyNotFoundException.
    /// </summary>
    public enum CONTENT_TYPE : byte {
        BUY_CHARACTER          =  0,  // 지정 금액/별에 캐릭터 구매
        BUY_COIN               =  1,  // 지정 금액에 코인 구입
        BUY_EMOTICON           =  2,  // 지정 금액/별에 이모티콘 구입
        BUY_HEART              =  3,  // 지정 금액/별에 하트 충전
        BUY_STAR               =  4,  // 지정 금액/별에 별 충전
        REMOVE_JEWEL           =  5,  // 지정 금액/별에 쥬얼 제거
        JEWEL_RETURN_TO_INVEN  =  6,  // 다이스 인벤으로 쥬얼 되돌리기
        MAKE_STUFF             =  7,  // 지정 금액으로 재료 만들기(등급별로 설정 다르게)
        SELL_JEWEL             =  8,
        SELL_CHARACTER         =  9,
        NOT_USED               = 10,
        BREAK_JEWEL            = 11,  // 쥬얼을 재료로 부수기
    };
    Dictionary<CONTENT_TYPE, GameObject> contents;
    
    void Awake() {
        // create members
        common = this.gameObject.AddComponent<CMessageBoxCommon>();

        GameObject common_obj = CGameUtility.find_in(this.gameObject, "common");

        // initialize member contents
        this.contents = new Dictionary<CONTENT_TYPE, GameObject>();

        // Dictionary.Add throws ArgumentException on a repeated key, so each type must appear
        // exactly once.
        this.contents.Add(CONTENT_TYPE.BUY_CHARACTER        , CGameUtility.find_in(common_obj, "char_buy"));
        this.contents.Add(CONTENT_TYPE.BUY_COIN             , CGameUtility.find_in(common_obj, "coin_buy"));
        this.contents.Add(CONTENT_TYPE.BUY_EMOTICON         , CGameUtility.find_in(common_obj, "emoticon_buy"));
        this.contents.Add(CONTENT_TYPE.BUY_HEART            , CGameUtility.find_in(common_obj, "heart_buy"));
        this.contents.Add(CONTENT_TYPE.BUY_STAR             , CGameUtility.find_in(common_obj, "star_buy"));
        this.contents.Add(CONTENT_TYPE.REMOVE_JEWEL         , CGameUtility.find_in(common_obj, "dice_jewel_remove_fee"));
        this.contents.Add(CONTENT_TYPE.SELL_JEWEL           , CGameUtility.find_in(common_obj, "dice_jewel_delete"));
        this.contents.Add(CONTENT_TYPE.MAKE_STUFF           , CGameUtility.find_in(common_obj, "dice_stuff_make"));
        // No content component is added to this entry, so show<T> for it returns no component.
        this.contents.Add(CONTENT_TYPE.NOT_USED             , CGameUtility.find_in(common_obj, "dice_jewel_remove"));
        this.contents.Add(CONTENT_TYPE.SELL_CHARACTER       , CGameUtility.find_in(common_obj, "char_delete"));
        this.contents.Add(CONTENT_TYPE.JEWEL_RETURN_TO_INVEN, CGameUtility.find_in(common_obj, "dice_jewel_return"));
        this.contents.Add(CONTENT_TYPE.BREAK_JEWEL          , CGameUtility.find_in(common_obj, "dice_jewel_break"));
       
        
        this.contents[CONTENT_TYPE.BUY_CHARACTER]        .AddComponent<CContent_BuyCharacter>();
        // BUY_COIN, BUY_HEART and BUY_STAR share CContent_BuyHeart. show_msgbox_charge_ticket
        // depends on this when it casts the result.
        this.contents[CONTENT_TYPE.BUY_COIN]             .AddComponent<CContent_BuyHeart>();
        this.contents[CONTENT_TYPE.BUY_HEART]            .AddComponent<CContent_BuyHeart>();
        this.contents[CONTENT_TYPE.BUY_STAR]             .AddComponent<CContent_BuyHeart>();
        this.contents[CONTENT_TYPE.BUY_EMOTICON]         .AddComponent<CContent_BuyEmoticon>();
        this.contents[CONTENT_TYPE.REMOVE_JEWEL]         .AddComponent<CContent_RemoveJewel>();
        this.contents[CONTENT_TYPE.SELL_JEWEL]           .AddComponent<CContent_SellJewel>();
        this.contents[CONTENT_TYPE.SELL_CHARACTER]       .AddComponent<CContent_SellCharacter>();
        this.contents[CONTENT_TYPE.JEWEL_RETURN_TO_INVEN].AddComponent<CContent_JewelReturntoInven>();
        this.contents[CONTENT_TYPE.MAKE_STUFF]           .AddComponent<CStuffMakeContents>();
        this.contents[CONTENT_TYPE.BREAK_JEWEL]          .AddComponent<CBreakJewelContents>();
    }
    
    /// <summary>
    /// Hides every content, activates only the requested one and returns its T component. The
    /// result is null when that object carries no T.
    /// </summary>
    public MonoBehaviour show<T>(CONTENT_TYPE content_type) where T : MonoBehaviour {
        // disable all contents
        foreach (var data in contents) {
            NGUITools.SetActive(data.Value, false);
        }

        NGUITools.SetActive(this.contents[CONTENT_TYPE.MAKE_STUFF], false);
        NGUITools.SetActive(this.contents[content_type], true);
        return this.contents[content_type].GetComponent<T>();
    }
    
    // The box with one content to fill; OK runs on_ok.
    public static T show_msgbox<T>(CONTENT_TYPE content_type, CMessageBoxCommon.FuncTouch on_ok) where T : MonoBehaviour {
        CUIManager.get_uimanager().set_visible(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_ITEM, true);
        CMessageBoxTwoButtonsWithItem msgbox = CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_ITEM).GetComponent<CMessageBoxTwoButtonsWithItem>();
        // The OK listener is set before the content is shown. The caller fills the returned
        // content itself.
        msgbox.GetComponent<CMessageBoxCommon>().set_ok_listener(on_ok);
        return (T)msgbox.show<T>(content_type);
    }

    /// <summary>
    /// Balance and cost are checked when OK is pressed, not when the box opens, so they use the
    /// values current at the touch.
    /// </summary>
    public static void show_msgbox_buy_character(MarbleGameServer.ReferenceData.RefCharacterGacha refgacha) {
        CUIManager.get_uimanager().set_visible(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_ITEM, true);
        CMessageBoxTwoButtonsWithItem msgbox = CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_ITEM).GetComponent<CMessageBoxTwoButtonsWithItem>();

        CContent_BuyCharacter content = (CContent_BuyCharacter)msgbox.show<CContent_BuyCharacter>(CONTENT_TYPE.BUY_CHARACTER);
        content.refresh(refgacha);
        
        CMessageBoxCommon common = msgbox.GetComponent<CMessageBoxCommon>();
        common.set_ok_listener(() => {
            long current_money = 0;
            switch (refgacha.currency_type) {
            case CURRENCY_TYPE.STAR:
                current_money = CUserManager.Instance.Owner.star_money;
                break;
            case CURRENCY_TYPE.GAME_MONEY:
                current_money = CUserManager.Instance.Owner.money;
                break;
            // Only STAR and GAME_MONEY gachas are handled. For any other currency, OK only logs
            // and sends nothing.
            default:
                Debug.Log("Not supported currency type : " + refgacha.currency_type);
                return;
            }
            // The cost includes the VIP adjustment from calc_apply_cost with the current
            // vip_point. A short balance opens the matching charge box instead of sending.
            if (current_money < refgacha.calc_apply_cost(CUserManager.Instance.Owner.vip_point)) {
                switch (refgacha.currency_type) {
                case CURRENCY_TYPE.STAR:
                    CMessageBoxUtil.show_charge_star();    break;
                case CURRENCY_TYPE.GAME_MONEY:
                    CMessageBoxUtil.show_charge_gamemoney();    break;
                }
                return;
            }
            // Categories other than CHARACTER and JEWEL send no request.
            switch (refgacha.category) {
            case ITEM_CATEGORY.CHARACTER:
                CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_character_gacha(refgacha.idx);
                break;
            case ITEM_CATEGORY.JEWEL:
                CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_make_jewel(refgacha.idx);
                break;
            }
        });
    }

    /// <summary>
    /// OK sends the sell request for char_idx with no further client-side check.
    /// </summary>
    public static void show_msgbox_sell_character(MarbleGameServer.Character.CCharacter character) {
        CUIManager.get_uimanager().set_visible(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_ITEM, true);
        CMessageBoxTwoButtonsWithItem msgbox = CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_ITEM).GetComponent<CMessageBoxTwoButtonsWithItem>();

        CContent_SellCharacter content = (CContent_SellCharacter)msgbox.show<CContent_SellCharacter>(CONTENT_TYPE.SELL_CHARACTER);
        content.refresh(character);

        CMessageBoxCommon common = msgbox.GetComponent<CMessageBoxCommon>();
        common.set_ok_listener(() => {
            CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_sell_character_req(character.char_idx);
        });
    }
    
    public static void show_msgbox_charge_ticket(MarbleGameServer.ReferenceData.RefTicket refticket) {
        CUIManager.get_uimanager().set_visible(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_ITEM, true);
        // BUY_STAR is the fallback for ticket types outside the three handled cases.
        CONTENT_TYPE msgbox_type = CONTENT_TYPE.BUY_STAR;
        switch(refticket.type) {
        case TICKET_TYPE.STAR:
            msgbox_type = CONTENT_TYPE.BUY_STAR;
            break;
        case TICKET_TYPE.HEART:
            msgbox_type = CONTENT_TYPE.BUY_HEART;
            break;
        case TICKET_TYPE.GAMEMONEY:
            msgbox_type = CONTENT_TYPE.BUY_COIN;
            break;
        }
        CMessageBoxTwoButtonsWithItem msgbox = CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_ITEM).GetComponent<CMessageBoxTwoButtonsWithItem>();

        // The cast holds for every type chosen above, because all three carry CContent_BuyHeart.
        CContent_BuyHeart content = (CContent_BuyHeart)msgbox.show<CContent_BuyHeart>(msgbox_type);
        content.refresh(refticket);

        CMessageBoxCommon common = msgbox.GetComponent<CMessageBoxCommon>();
        common.set_ok_listener(() => {
            switch (refticket.type) {
            case TICKET_TYPE.STAR:
                {
                    // Star tickets in the Windows editor go straight to the server as a test
                    // charge. On other platforms they go through billing, with the loading icon
                    // shown.
                    if (Application.platform == RuntimePlatform.WindowsEditor) {
                        CPacket msg = CPacket.create(PROTOCOL.TEST_CHARGE_STAR_REQ);
                        msg.push(refticket.id);
                        msg.send();
                    } else {
                        CUIManager.get_uimanager().set_visible_loading_icon(true);
                        CSingletonMonobehaviour<CBillingManager>.Instance.buy_item_req(refticket);
                    }
                }
                break;
            default:
                {
                    // Non-star tickets are paid in stars. The client checks buy_star against the
                    // balance before sending.
                    if (CUserManager.Instance.Owner.star_money < refticket.buy_star) {
                        CMessageBoxUtil.show_charge_star();
                        return;
                    }
                    CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_charge_ticket_req(refticket.id);
                }
                break;
            }
        });
    }

    public static void show_msgbox_buy_emoticon(MarbleGameServer.ReferenceData.RefItem refitem) {
        CUIManager.get_uimanager().set_visible(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_ITEM, true);
        CMessageBoxTwoButtonsWithItem msgbox = CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_ITEM).GetComponent<CMessageBoxTwoButtonsWithItem>();

        CContent_BuyEmoticon content = (CContent_BuyEmoticon)msgbox.show<CContent_BuyEmoticon>(CONTENT_TYPE.BUY_EMOTICON);
        content.refresh(refitem);

        CMessageBoxCommon common = msgbox.GetComponent<CMessageBoxCommon>();
        common.set_ok_listener(() => {
            // The request is sent with the currency given by the item's available_currency_type.
            CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_buyitem_req(refitem, refitem.available_currency_type);
        });
    }
    
    // Used in CPopupJewelEquipUI.
    public static void show_msgbox_remove_jewel(MarbleGameServer.Dice.CJewel jewel, long dice_idx) {
        CUIManager.get_uimanager().set_visible(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_ITEM, true);
        CMessageBoxTwoButtonsWithItem msgbox = CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_ITEM).GetComponent<CMessageBoxTwoButtonsWithItem>();

        CContent_RemoveJewel content = (CContent_RemoveJewel)msgbox.show<CContent_RemoveJewel>(CONTENT_TYPE.REMOVE_JEWEL);
        content.refresh(jewel.refjewel);

        CMessageBoxCommon common = msgbox.GetComponent<CMessageBoxCommon>();
        common.set_ok_listener(() => {
            // Unsaved jewel slots are restored before the delete is sent, and the equip popup
            // closes last.
            CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>().restore_not_saved_jewel_slots();
            CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_delete_jewel_in_slot(dice_idx, jewel.jewel_idx);
            CUIManager.get_uimanager().set_visible(UISTATE.POPUP_JEWEL_EQUIP, false);
        });
    }
    
    public static void show_msgbox_sell_jewel(MarbleGameServer.Dice.CJewel jewel) {
        CUIManager.get_uimanager().set_visible(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_ITEM, true);
        CMessageBoxTwoButtonsWithItem msgbox = CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_ITEM).GetComponent<CMessageBoxTwoButtonsWithItem>();

        CContent_SellJewel content = (CContent_SellJewel)msgbox.show<CContent_SellJewel>(CONTENT_TYPE.SELL_JEWEL);
        content.refresh(jewel);
        
        CMessageBoxCommon common = msgbox.GetComponent<CMessageBoxCommon>();
        common.set_ok_listener(() => {
            // quantity_to_sell is read from the captured content when OK is pressed, so changes
            // made while the box is open are sent.
            CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_sell_jewel_req(jewel.jewel_idx, content.quantity_to_sell);
        });
    }
}
