/*
 * One battle gift that can be picked in the in-game gift list. refresh shows the gift's image and
 * price and greys the slot when the owner's money is below the price. A click sends a give-gift
 * request for the player chosen in the gift popup. It locks the popup's slots before sending and
 * ignores clicks while they are locked.
 */
using UnityEngine;

public class CGiftSlot : CScrollItemSlot
{
    private UISprite img_present;
    private UILabel price_ui;
    private MarbleGameServer.ReferenceData.RefBattleGift refgift;
    private static readonly string MONEY_ICON_SPRITE = "money_s";
    private static readonly string MONEY_ICON_SPRITE_GRAY = "money_s_g";
    
    private static readonly string AVAILABLE_GIFT = "list_rank";
    private static readonly string NOT_AVAILABLE_GIFT = "list_gift_none";

    private UISprite background;
    private UISprite money_icon;

    void Awake()
    {
        img_present = CGameUtility.find_in(gameObject, "img_present").GetComponent<UISprite>();
        price_ui = CGameUtility.find_in(gameObject, "num_01").GetComponent<UILabel>();
        // Clicks reach on_battle_gift by name through this UIButtonMessage, so the method name
        // must match the string.
        UIButtonMessage button_message = gameObject.AddComponent<UIButtonMessage>();
        button_message.target = gameObject;
        button_message.functionName = "on_battle_gift";

        background = CGameUtility.find_in(gameObject, "Background").GetComponent<UISprite>();
        GameObject img_parent = CGameUtility.find_in(gameObject, "img");
        money_icon = CGameUtility.find_in(img_parent, "img_01").GetComponent<UISprite>();
    }

    private void on_battle_gift()
    {
        // Affordability is checked again at click time, since money may have changed after refresh
        // set the slot's look.
        if (CSingleton<CUserManager>.Instance.Owner.money < refgift.price)
        {
            return;
        }

        CPopupIngameGift popup_ingame_gift = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_PRESENT).GetComponent<CPopupIngameGift>();
        if (popup_ingame_gift.is_locking())
        {
            return;
        }

        // Locking comes before the request is sent, so a second click on any slot returns at the
        // is_locking check.
        popup_ingame_gift.lock_slots();

        byte target_player_idx = popup_ingame_gift.player_index_to_give;
        CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_give_battle_gift_req(target_player_idx, refgift.idx);
    }


    public void refresh(MarbleGameServer.ReferenceData.RefBattleGift refgift)
    {
        this.refgift = refgift;

        img_present.spriteName = refgift.resource;
        img_present.MakePixelPerfect();
        price_ui.text = CGameUtility.convert_to_comma(refgift.price);

        // Equal money and price counts as affordable; e.g. 500 money and a 500 price enables the
        // slot, while 499 does not.
        if (CSingleton<CUserManager>.Instance.Owner.money < refgift.price)
        {
            set_enable(false);
        }
        else
        {
            set_enable(true);
        }
    }

    /// <summary>
    /// Swaps the background, the money icon and the price colour together between the available
    /// look and the greyed look.
    /// </summary>
    private void set_enable(bool flag)
    {
        if (flag)
        {
            background.spriteName = AVAILABLE_GIFT;
            background.MakePixelPerfect();
            money_icon.spriteName = MONEY_ICON_SPRITE;
            money_icon.MakePixelPerfect();
            price_ui.color = CSingleton<HardcodingDatas>.Instance.color_datas[HARDCODING_COLOR.MONEY_GREEN];
        }
        else
        {
            background.spriteName = NOT_AVAILABLE_GIFT;
            background.MakePixelPerfect();
            money_icon.spriteName = MONEY_ICON_SPRITE_GRAY;
            money_icon.MakePixelPerfect();
            price_ui.color = CSingleton<HardcodingDatas>.Instance.color_datas[HARDCODING_COLOR.MONEY_GRAY];
        }
    }

    public override void on_purchase() { }
    public override void initialize() { }
}
