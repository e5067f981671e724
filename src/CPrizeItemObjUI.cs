/*
 * Drives the post-battle prize screen, where the player opens reward boxes from a row of three.
 * CGameResultPrizeUI builds its child components in Awake. Its refresh parses the prize packet
 * into CBattlePrizeManager, fills the slots, resets the boxes and starts a ten-second timer that
 * asks to open box 0. Touching a box (CPrizeBoxUI) checks the owner's balance against prize_cost,
 * cancels the timer and sends the open request. The server's reply arrives in
 * on_prizebox_open_ack, which freezes the boxes, plays the open effect where the box stood, then
 * shows the won item in the slot at that index.
 */
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.BattlePlay.Prize;
using MarbleGameServer.ReferenceData;

/// <summary>
/// Coordinates the prize screen. prize_cost is the price of the next open: refresh sets it to 0 and
/// each open acknowledgement replaces it.
/// </summary>
public class CGameResultPrizeUI : MonoBehaviour {
    List<CPrizeItemSlotUI> slots_ui;
    CPrizeBoxManagerUI box_manager_ui;
    CPrizeBoxOpenUI box_result_ui;
    CPrizeBoxUsingStarUI using_star_ui;
    GameObject text_info;
    UISprite center_box_img;
    GameObject vip_obj;

    /// <summary>
    /// Count of both prize slots and boxes; CPrizeBoxManagerUI builds its box list from it too, so
    /// a box index 0 to 2 selects the matching entry in both lists.
    /// </summary>
    public static readonly int MAX_SLOT = 3;
    public int prize_cost { get; private set; }
    // Use this for initialization
    void Awake() {
        // add components
        var prize_items = CGameUtility.find_in(this.gameObject, "prize_item_01");
        this.slots_ui = new List<CPrizeItemSlotUI>();
        for (int i = 0; i < MAX_SLOT; ++i) {
            // Children are looked up by one-based, two-digit names, e.g. i = 0 gives "item_01" and
            // i = 2 gives "item_03".
            var item_obj = CGameUtility.find_in(prize_items, string.Format("item_{0:D2}", i+1));
            this.slots_ui.Add(item_obj.AddComponent<CPrizeItemSlotUI>());
        }
        this.box_manager_ui = CGameUtility.find_in(this.gameObject, "prize_box").AddComponent<CPrizeBoxManagerUI>();
        this.box_result_ui = CGameUtility.find_in(this.gameObject, "item_open").AddComponent<CPrizeBoxOpenUI>();
        // Added to this same GameObject, which is what lets CPrizeBoxUsingStarUI.refresh_star read
        // prize_cost through GetComponent on itself.
        this.using_star_ui = this.gameObject.AddComponent<CPrizeBoxUsingStarUI>();

        this.text_info     = CGameUtility.find_in(this.gameObject, "Label_01");

        // 중앙 박스
        GameObject center_box = CGameUtility.find_in(this.gameObject, "prize_box_ef01");
        this.center_box_img = CGameUtility.find_in(center_box, "box_o").GetComponent<UISprite>();
        this.vip_obj = CGameUtility.find_in(this.gameObject, "Label_vip");
    }
    
    // load slot
    public void refresh(CPacketParser parser) {
        // Until the first acknowledgement supplies cost_to_next, an open costs nothing.
        this.prize_cost = 0;
        // parse
        CSingleton<CBattlePrizeManager>.Instance.parse_prize_items(parser);

        // Each parsed slot i fills the slot view at the same index; views past the parsed count
        // keep whatever they showed before.
        for(int i = 0; i < CSingleton<CBattlePrizeManager>.Instance.slots.Count; ++i) {
            this.slots_ui[i].refresh(CSingleton<CBattlePrizeManager>.Instance.slots[i]);
        }
            
        // Resets the screen for a new result. The open effect is hidden, and every box is
        // reactivated, made touchable and given the grade's closed sprite. Hiding the cost panel
        // also hides its exit button.
        NGUITools.SetActive(this.box_result_ui.gameObject, false);
        this.box_manager_ui.refresh(CSingletonMonobehaviour<CGameBoardManager>.Instance.battle_grade);
        this.using_star_ui.set_visible(false);
        this.center_box_img.spriteName = CSingletonMonobehaviour<CGameBoardManager>.Instance.battle_grade.reward_box_opened_resource;
        this.center_box_img.MakePixelPerfect();
        NGUITools.SetActive(this.vip_obj, false);
        NGUITools.SetActive(this.text_info, true);

        // 10초후에 자동으로 첫번째 선택
        StartCoroutine("autoselect");
    }

    /// <summary>
    /// Ten seconds after refresh, requests box 0 directly; it skips the balance check that
    /// CPrizeBoxUI.on_touch makes. It is started by its string name.
    /// </summary>
    System.Collections.IEnumerator autoselect() {
        yield return new UnityEngine.WaitForSeconds(10.0f);
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_open_game_prizebox_req(0);
    }

    /// <summary>
    /// Stopping by name only works because refresh started the coroutine with the same string;
    /// CPrizeBoxUI.on_touch calls this before sending its own request.
    /// </summary>
    public void stop_autoselect() {
        StopCoroutine("autoselect");
    }

    // play animation & show ui
    public void on_prizebox_open_ack(CBattlePrizeSlot item_data, byte client_box_index, byte is_final, int cost_to_next) {
        // Stored before refresh_star so the cost label already shows the price of the next open.
        this.prize_cost = cost_to_next;
        this.using_star_ui.refresh_star();

        // All box colliders stay off during the animation, so no second request can be sent;
        // action_box_open turns them back on only when is_final is 0.
        this.box_manager_ui.freeze_all();
        // On the final open, on_finished shows the exit button right away, while the open
        // animation below is still playing.
        if(is_final == (byte)1) {
            this.on_finished();
        }
        StartCoroutine(action_box_open(item_data, client_box_index, is_final));
    }

    System.Collections.IEnumerator action_box_open(CBattlePrizeSlot item_data, byte client_box_index, byte is_final) {
        // The position is read before the box is hidden, so both the open effect and later the
        // item slot appear where the touched box stood.
        UnityEngine.Vector3 box_position = this.box_manager_ui.get_box_position(client_box_index);
        this.box_manager_ui.set_visible(client_box_index, false);
        NGUITools.SetActive(this.box_result_ui.gameObject, true);
        this.box_result_ui.transform.position = box_position;
        this.box_result_ui.refresh(item_data, CSingletonMonobehaviour<CGameBoardManager>.Instance.battle_grade);

        // Waits for the length of the ef_item_open001 clip, so the slot is filled only after the
        // effect has played.
        float length = this.box_result_ui.animation["ef_item_open001"].length;
        yield return new UnityEngine.WaitForSeconds(length);
        NGUITools.SetActive(this.box_result_ui.gameObject, false);

        // The same index selects box and slot, e.g. a reply for box 1 moves slots_ui[1] onto box
        // 1's position and shows the prize there.
        this.slots_ui[client_box_index].transform.position = box_position;
        this.slots_ui[client_box_index].refresh(item_data);

        // Only a non-final open gives control back: the cost panel returns, the boxes become
        // touchable again, and the info text stays hidden from here on.
        if(is_final == (byte)0) {
            this.using_star_ui.set_visible(true);
            this.box_manager_ui.unfreeze_all();
            NGUITools.SetActive(this.text_info.gameObject, false);
        }
    }

    /// <summary>
    /// Ends the opening phase. The exit button is shown and all boxes stay frozen; refresh is the
    /// only path here that re-enables them.
    /// </summary>
    public void on_finished() {
        NGUITools.SetActive(this.text_info.gameObject, false);
        this.using_star_ui.set_visible_exitbutton(true);
        this.box_manager_ui.freeze_all();
    }
}

/// <summary>
/// Owns the row of boxes named box_01 to box_03. Each gets its list index, which it later sends as
/// the box number of the open request.
/// </summary>
public class CPrizeBoxManagerUI : MonoBehaviour {
    List<CPrizeBoxUI> boxes;

    void Awake() {
        this.boxes = new List<CPrizeBoxUI>();
        for (int i = 0; i < CGameResultPrizeUI.MAX_SLOT; ++i) {
            var box = CGameUtility.find_in(this.gameObject, string.Format("box_{0:D2}", i + 1)).AddComponent<CPrizeBoxUI>();
            box.set_box_index((byte)i);
            this.boxes.Add(box);
        }
    }

    public UnityEngine.Vector3 get_box_position(byte box_index) {
        return this.boxes[box_index].transform.position;
    }

    public void set_visible(byte box_index, bool flag) {
        NGUITools.SetActive(this.boxes[box_index].gameObject, flag);
    }

    public void refresh(RefBattleGrade refbattlegrade) {
        this.unfreeze_all();
        // Reactivates every box, including boxes hidden by earlier opens, and gives each the
        // closed-box sprite of the battle grade.
        this.boxes.ForEach((obj) => { NGUITools.SetActive(obj.gameObject, true); obj.refresh(refbattlegrade.reward_box_closed_resource); });
    }

    public void freeze_all() {
        // Disabling each collider blocks touches on the box while leaving it visible.
        this.boxes.ForEach((obj)=>{obj.collider.enabled = false;});
    }

    public void unfreeze_all() {
        this.boxes.ForEach((obj) => { obj.collider.enabled = true; });
    }
}

/// <summary>
/// Open effect placed over a touched box: one item slot plus two sprites, both set to the grade's
/// opened-box sprite.
/// </summary>
public class CPrizeBoxOpenUI : MonoBehaviour {
    CPrizeItemSlotUI item_slot;
    List<UISprite> box_imgs;
    
    void Awake() {
        // create member
        this.item_slot = CGameUtility.find_in(this.gameObject, "item_01").AddComponent<CPrizeItemSlotUI>();
        this.box_imgs = new List<UISprite>();
        this.box_imgs.Add(CGameUtility.find_in(this.gameObject, "img_o_box").GetComponent<UISprite>());
        this.box_imgs.Add(CGameUtility.find_in(this.gameObject, "img_o_box01").GetComponent<UISprite>());
    }

    public void refresh(CBattlePrizeSlot slot_data, RefBattleGrade refbattlegrade) {
        this.item_slot.refresh(slot_data);
        this.box_imgs.ForEach((obj) => { 
            obj.spriteName = refbattlegrade.reward_box_opened_resource; 
            obj.MakePixelPerfect();
        });
    }
}

/// <summary>
/// One touchable reward box; its index is given by CPrizeBoxManagerUI right after the component is
/// added.
/// </summary>
public class CPrizeBoxUI : MonoBehaviour {
    byte client_box_index;
    UISprite box_img;
    void Awake() {
        // add events
        CGameUtility.add_button_event(this.gameObject, this.gameObject, "on_touch");
        this.box_img = CGameUtility.find_in(this.gameObject, "box_c").GetComponent<UISprite>();
    }

    public void set_box_index(byte index) {
        this.client_box_index = index;
    }

    void on_touch() {
        // Compares the balance in the reward currency with the screen's current prize_cost; right
        // after refresh the cost is 0, so any non-negative balance passes.
        var cost = CUIManager.get_uimanager().get_object(UISTATE.GAME_RESULT_PRIZE_UI).GetComponent<CGameResultPrizeUI>().prize_cost;
        var currency = CSingleton<CUserManager>.Instance.Owner.get_current_money(CExtraDatas.game_reward_currency_type);
        if(currency < cost) {
            string text = string.Empty;
            // Only STAR, GAME_MONEY and HEART map to a shortage message key in the reference text
            // table.
            switch(CExtraDatas.game_reward_currency_type) {
            case CURRENCY_TYPE.STAR: text = "UI_REWARD_GATCHA_STAR_LACK"; break;
            case CURRENCY_TYPE.GAME_MONEY: text = "UI_REWARD_GATCHA_GAMEMONEY_LACK"; break;
            case CURRENCY_TYPE.HEART: text = "UI_HEARTSHOP_NOT_ENOUGH_HEART_TITLE"; break;
            }
            CMessageBoxOneButton.show_msgbox(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[text].text_format, false);
            return;
        }
        // Cancels the ten-second auto-open so the box the player chose is the one requested.
        CUIManager.get_uimanager().get_object(UISTATE.GAME_RESULT_PRIZE_UI).GetComponent<CGameResultPrizeUI>().stop_autoselect();
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_open_game_prizebox_req(this.client_box_index);
    }

    public void refresh(string resource) {
        this.box_img.spriteName = resource;
        this.box_img.MakePixelPerfect();
    }
}

/// <summary>
/// Cost panel: shows the owner's balance and the cost of the next open, each with icon and color
/// for CExtraDatas.game_reward_currency_type, plus an exit button that sends the prize exit
/// request.
/// </summary>
public class CPrizeBoxUsingStarUI : MonoBehaviour {
    GameObject button;
    GameObject star_parent;
    UILabel current_money_ui;
    CCurrencyIconUI user_currency_icon;
    CCurrencyMoneyColorUI user_currency_color;
    UILabel cost_ui;
    CCurrencyIconUI currency_icon;
    CCurrencyMoneyColorUI currency_color;

    void Awake() {
        // add components
        this.button = CGameUtility.find_in(this.gameObject, "Button_ok");
        CGameUtility.add_button_event(this.button, this.gameObject, "on_exit");
        this.star_parent = CGameUtility.find_in(this.gameObject, "open_star");
        this.current_money_ui = CGameUtility.find_in(this.star_parent, "num_star").GetComponent<UILabel>();
        this.user_currency_icon = CGameUtility.find_in(this.star_parent, "img_star").AddComponent<CCurrencyIconUI>();
        this.user_currency_color = this.current_money_ui.gameObject.AddComponent<CCurrencyMoneyColorUI>();
        this.cost_ui = CGameUtility.find_in(this.star_parent, "num_cost").GetComponent<UILabel>();
        this.currency_icon = CGameUtility.find_in(this.star_parent, "img_cost").AddComponent<CCurrencyIconUI>();
        this.currency_color = this.cost_ui.gameObject.AddComponent<CCurrencyMoneyColorUI>();
    }

    /// <summary>
    /// Shows or hides the exit button and the cost panel together, then refreshes the numbers in
    /// either case.
    /// </summary>
    public void set_visible(bool flag) {
        NGUITools.SetActive(this.button, flag);
        NGUITools.SetActive(this.star_parent, flag);
        this.refresh_star();
    }

    public void refresh_star() {
        long money = CUserManager.Instance.Owner.get_current_money(CExtraDatas.game_reward_currency_type);
        this.current_money_ui.text = CGameUtility.convert_to_comma(money);
        this.user_currency_icon.refresh(CExtraDatas.game_reward_currency_type);
        this.user_currency_color.refresh(CExtraDatas.game_reward_currency_type);

        // prize_cost comes from the CGameResultPrizeUI on this same GameObject, so this component
        // only works where both are attached.
        this.cost_ui.text = this.GetComponent<CGameResultPrizeUI>().prize_cost.ToString();
        this.currency_icon.refresh(CExtraDatas.game_reward_currency_type);
        this.currency_color.refresh(CExtraDatas.game_reward_currency_type);
    }

    /// <summary>
    /// Toggles the cost panel without touching the exit button.
    /// </summary>
    public void set_visible_info_ui(bool flag) {
        NGUITools.SetActive(this.star_parent, flag);
    }

    public void set_visible_exitbutton(bool flag) {
        NGUITools.SetActive(this.button, flag);
    }

    void on_exit() {
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_gameresult_prize_exit_req();
    }
}

/// <summary>
/// A currency prize view: one label showing the amount with comma grouping.
/// </summary>
public class CPrizeCurrencySlotUI : MonoBehaviour {
    UILabel money_ui;

    // Use this for initialization
    void Awake() {
        this.money_ui = CGameUtility.find_in(this.gameObject, "Label").GetComponent<UILabel>();
    }

    public void refresh(long money) {
        this.money_ui.text = CGameUtility.convert_to_comma(money);
    }
}

/// <summary>
/// Shows one prize slot in one of four forms (currency, item, character card or jewel), chosen by
/// the slot's mail type.
/// </summary>
public class CPrizeItemSlotUI : MonoBehaviour {
    CCharacterCardUI char_ui;
    CPrizeCurrencySlotUI currency_ui;
    CStuffSlotUI stuff_ui;
    CJewelImgUI jewel_ui;
    UnityEngine.GameObject dummy;
    
    // Use this for initialization
    void Awake() {
        // create components
        this.char_ui = CGameUtility.find_in(this.gameObject, "char_card").AddComponent<CCharacterCardUI>();
        this.currency_ui = CGameUtility.find_in(this.gameObject, "coin_01").AddComponent<CPrizeCurrencySlotUI>();
        this.stuff_ui = CGameUtility.find_in(this.gameObject, "stuff_01").AddComponent<CStuffSlotUI>();
        this.jewel_ui = CGameUtility.find_in(this.gameObject, "jewel_01").AddComponent<CJewelImgUI>();
        // dummy points at the same jewel_01 object that holds jewel_ui.
        this.dummy = CGameUtility.find_in(this.gameObject, "jewel_01");
    }

    public void refresh(CBattlePrizeSlot slot_data) {
        // Every view is hidden first, so only the view for the current mail type is shown, and any
        // other mail type leaves the slot empty.
        NGUITools.SetActive(this.currency_ui.gameObject, false);
        NGUITools.SetActive(this.char_ui.gameObject, false);
        NGUITools.SetActive(this.stuff_ui.gameObject, false);
        NGUITools.SetActive(this.jewel_ui.gameObject, false);
        NGUITools.SetActive(this.dummy, false);

        switch (slot_data.mail_type) {
        case MAIL_TYPE.CURRENCY:
            NGUITools.SetActive(this.currency_ui.gameObject, true);
            this.currency_ui.refresh(slot_data.money);
            break;
        case MAIL_TYPE.ITEM:
            NGUITools.SetActive(this.stuff_ui.gameObject, true);
            this.stuff_ui.refresh(slot_data.refitem, slot_data.item_quantity);
            break;
        case MAIL_TYPE.CHARACTER_COUPON:
            NGUITools.SetActive(this.char_ui.gameObject, true);
            this.char_ui.refresh(slot_data.ref_character_coupon);
            break;
        case MAIL_TYPE.JEWEL_COUPON:
            NGUITools.SetActive(this.jewel_ui.gameObject, true);
            // A jewel coupon is shown as the fixed jewel of the coupon's jewel gacha.
            this.jewel_ui.refresh(slot_data.ref_character_coupon.ref_jewelgacha.fixed_ref_jewel);
            break;
        }
    }
}
