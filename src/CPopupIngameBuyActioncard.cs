/*
 * Runs the in-game action card purchase popup, which has two covered card slots with prices, a
 * countdown sprite, and buy requests sent to the server. Awake pairs each cover slot (card01,
 * card02) with a revealed card slot (card01_01, card02_01) by index. show_ui resets the card
 * slots, shows both covers with VIP-adjusted prices, and enables only the first buy button. When
 * the server acknowledges a purchase, on_buy_actioncard_ack swaps the cover for the card. After
 * slot 0 it enables slot 1, subject to the player's money.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;

public class CPopupIngameBuyActioncard : MonoBehaviour {
    UISprite counting;
    List<CBuyActioncardCoverSlot> cover_slots;
    List<CBuyActioncardSlot> card_slots;

    void Awake() {
        GameObject count = CGameUtility.find_in(gameObject, "count");
        counting = CGameUtility.find_in(count, "start_count").GetComponent<UISprite>();

        cover_slots = new List<CBuyActioncardCoverSlot>();
        card_slots = new List<CBuyActioncardSlot>();

        // There are exactly two slots. Index i is what a cover sends to the server and what
        // on_buy_actioncard_ack uses to find both halves of the slot.
        for(byte i = 0; i < 2; ++i) {
            GameObject go = CGameUtility.find_in(gameObject, string.Format("card{0:D2}", i+1));
            CBuyActioncardCoverSlot cover = go.AddComponent<CBuyActioncardCoverSlot>();
            cover.initialize(i);
            cover_slots.Add(cover);
            
            go = CGameUtility.find_in(gameObject, string.Format("card{0:D2}_01", i+1, i+1));
            CBuyActioncardSlot card = go.AddComponent<CBuyActioncardSlot>();
            card_slots.Add(card);
        }
    }

    public void show_ui(float duration, List<long> prices) {
        // Card slots start hidden and marked as not bought, so only the covers are visible until a
        // purchase succeeds.
        card_slots.ForEach((obj) => { obj.show_ui(); NGUITools.SetActive(obj.gameObject, false); } );
        for(int i = 0; i < cover_slots.Count; ++i) {
            NGUITools.SetActive(cover_slots[i].gameObject, true);
            cover_slots[i].set_price(prices[i]);
            cover_slots[i].set_buybutton_enable(false);
        }
        // Purchases go in order, so at first only the first cover can be clicked.
        cover_slots[0].set_buybutton_enable(true);

        StartCoroutine(begin_counting(duration));

        refresh_by_cost();
    }

    public void refresh_by_cost() {
        // Nothing is re-evaluated until the first card is bought, which keeps the second cover
        // disabled before then.
        if(card_slots[0].is_already_bought == false) return;

        for(int i = 0; i < card_slots.Count; ++i) {
            if(card_slots[i].is_already_bought) continue;

            cover_slots[i].refresh_by_cost();
        }
    }

    IEnumerator begin_counting(float duration) {
        List<string> numbers = new List<string>();
        for(int i=0; i<10; ++i) {
            numbers.Add(string.Format("ms_c{0}", i));
        }

        // The duration is cut to whole seconds and counted down one sprite per second. For
        // example, 3.7 becomes 3 and shows ms_c2, ms_c1 and then ms_c0.
        int begin_number = (int)duration;
        for(int i = begin_number - 1; i >= 0; --i) {
            counting.spriteName = numbers[i];
            counting.MakePixelPerfect();
            yield return new WaitForSeconds(1f);
        }
        yield return 0;
    }

    public void on_buy_actioncard_ack(byte slot_index, short card_id) {
        NGUITools.SetActive(cover_slots[slot_index].gameObject, false);
        NGUITools.SetActive(card_slots[slot_index].gameObject, true);
        card_slots[slot_index].on_buy_result(card_id);

        // After the first purchase, the second cover becomes buyable only if the player can afford
        // it. After the second purchase, the UI focus is hidden.
        if(slot_index == 0) {
            cover_slots[1].set_buybutton_enable(true);
            cover_slots[1].refresh_by_cost();
        } else {
            CUIManager.get_uimanager().hide_focus();
        }
    }
}

/// <summary>
/// Clickable cover for one slot. It holds the slot's index and the displayed price, and sends
/// BUY_ACTIONCARD_REQ with that index when clicked.
/// </summary>
public class CBuyActioncardCoverSlot : MonoBehaviour {
    UILabel price_ui;
    byte slot_index;
    GameObject gray;
    long price;

    void Awake() {
        CGameUtility.add_button_event(gameObject, this.gameObject, "on_buy");
        price_ui = CGameUtility.find_in(gameObject, "card_cover_num").GetComponent<UILabel>();
        gray = CGameUtility.find_in(gameObject, "card_cover_gray");
    }

    public void initialize(byte slot_index) {
        this.slot_index = slot_index;
    }

    void on_buy() {
        if (CSingletonMonobehaviour<CGameBoardManager>.Instance.is_tutorial_mode())
            CUIManager.get_uimanager().hide_focus();

        CPacket packet = CPacket.create(PROTOCOL.PLAY_DATA);
        packet.push(PLAY_DATA_TYPE.BUY_ACTIONCARD_REQ);
        packet.push(slot_index);
        packet.send();
    }

    public void set_price(long price) {
        // VIP가 적용된 비용처리를 한다.
        price = RefVipData.calc_vip_apply_cost(CSingleton<CUserManager>.Instance.Owner.vip_point,
            price, RefVipData.VIP_BENEFIT_CODE.DISCOUNT_ACTIONCARD);

        this.price = price;
        price_ui.text = CGameUtility.convert_to_comma(this.price);
    }

    public void set_buybutton_enable(bool flag) {
        // Disabling the collider blocks clicks, and the gray overlay marks the slot as
        // unavailable.
        gameObject.collider.enabled = flag;
        NGUITools.SetActive(gray, !flag);

        if (flag == true && CSingletonMonobehaviour<CGameBoardManager>.Instance.is_tutorial_mode())
            CUIManager.get_uimanager().move_focus_to_without_enable_collider(gray, 1.0f);
    }

    public void refresh_by_cost() {
        // A price equal to the owner's money still counts as affordable and enables the button.
        if(price > CSingleton<CUserManager>.Instance.Owner.money) {
            set_buybutton_enable(false);
        } else {
            set_buybutton_enable(true);
        }
    }
}

/// <summary>
/// Revealed card for one slot. Its is_already_bought flag is what CPopupIngameBuyActioncard checks
/// to decide which covers to refresh.
/// </summary>
public class CBuyActioncardSlot : MonoBehaviour {
    UISprite card_img;
    public bool is_already_bought { get; private set; }
    void Awake() {
        card_img = CGameUtility.find_in(gameObject, "card_img").GetComponent<UISprite>();
    }

    public void show_ui() {
        is_already_bought = false;
        set_buybutton_enable(false);
    }

    public void set_buybutton_enable(bool flag) {
    }

    public void on_buy_result(short card_id) {
        is_already_bought = true;
        // card_id indexes the reference action card table to choose the card image to show.
        RefActionCard card = CSingletonMonobehaviour<CGameReferences>.Instance.ref_actioncards[card_id];
        CGameUtility.set_actioncard_frame(card, card_img, null);
    }
}
