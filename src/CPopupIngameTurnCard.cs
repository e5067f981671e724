/*
 * Drives the turn-order card popup. Awake attaches a CPlayerOrderingCardSlot to four child cards,
 * and refresh numbers and starts them. Refresh also runs a countdown that asks the server to
 * choose when time runs out. on_selected marks each player's pick, and the local player's pick
 * ends input through choice_completed, which stops the countdown. on_result then plays a timed
 * sequence under the dispatcher lock: it highlights the chosen card, moves it, closes the others,
 * then hides the popup and unlocks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CPopupIngameTurnCard : MonoBehaviour 
{
    /// <summary>
    /// refresh indexes slots[0] through slots[3] directly, so this count must stay at least 4.
    /// </summary>
    private readonly int MAX_CARD_SLOT = 4;
    private List<CPlayerOrderingCardSlot> slots;
    private UISlider timebar;
    private GameObject img_bg;
    private GameObject label_01;

    void Awake()
    {
        slots = new List<CPlayerOrderingCardSlot>();
        for (int i = 0; i < MAX_CARD_SLOT; ++i)
        {
            // The D2 format with i + 1 yields "t_card_01" through "t_card_04", and list order
            // matches these names.
            GameObject card = CGameUtility.find_in(gameObject, string.Format("t_card_{0:D2}", i + 1));
            slots.Add(card.AddComponent<CPlayerOrderingCardSlot>());
        }
        timebar = CGameUtility.find_in(gameObject, "time_slider").GetComponent<UISlider>();
        img_bg = CGameUtility.find_in(gameObject, "img_bg");
        label_01 = CGameUtility.find_in(gameObject, "Label_01"); 

    }

    public void refresh(byte player_count, float duration)
    {
        slots.ForEach(obj =>
        {
            // Clears tweens left over from the previous round's card move before the slots are
            // reused.
            iTween.Stop(obj.gameObject); //카드가 이동할 때, UI가 창이 닫힌다. 
        });

        enable_slots_collider(true);
        NGUITools.SetActive(timebar.gameObject, true);   // hidden when the last battle's cards were chosen
        NGUITools.SetActive(img_bg, true);
        NGUITools.SetActive(label_01, true);

        List<CPlayerOrderingCardSlot> play_cards = new List<CPlayerOrderingCardSlot>();

        // With two players only the middle cards play, numbered 0 and 1. For any other count, all
        // four cards are numbered 0 to 3 and started, even with three players.
        if(player_count == 2)
        {
            //4개가 기본이다. 2명의 경우에는 2개만 있으면 된다.
            slots[0].refresh_slot_index(0xff);
            slots[3].refresh_slot_index(0xff);

            NGUITools.SetActive(slots[0].gameObject, false);
            NGUITools.SetActive(slots[3].gameObject, false);

            slots[1].refresh_slot_index(0);
            slots[2].refresh_slot_index(1);

            play_cards.Add(slots[1]);
            play_cards.Add(slots[2]);
        }
        else
        {
            //인덱스를 갱신해준다.
            for (byte i = 0; i < slots.Count; ++i)
            {
                slots[i].refresh_slot_index(i);
                play_cards.Add(slots[i]);
            }
        }


        play_cards.ForEach(obj =>
        {
            obj.play(CPlayerOrderingCardSlot.STATE.START);
        });


        // The countdown runs until it times out or choice_completed calls StopAllCoroutines.
        StartCoroutine(run_timebar(duration));
    }

    private IEnumerator run_timebar(float duration)
    {
        float begin = Time.time;
        float elapsed_time = 0.0f;

        // Example: with duration 10, after 2.5 s val is 0.25 and the slider shows 0.75. The loop
        // exits on the first frame past the duration, after setting the slider to 0.
        while (elapsed_time <= duration)
        {
            elapsed_time = Time.time - begin;

            float val = Mathf.Lerp(0.0f, 1.0f, elapsed_time / duration);
            if (val >= 1.0f) val = 1.0f; //거의 0에 수렴할 수 있으니 체크해준다.


            timebar.sliderValue = 1.0f - val;
            yield return 0;
        }

        // Reached only when the countdown was not stopped; the timeout is reported to the server
        // rather than a card being picked locally.
        autoselect();
    }

    /// <summary>
    /// 각 플레이어가 정한걸 표시한다.
    /// </summary>
    public void on_selected(byte player_index, byte slot_index)
    {
        CPlayerOrderingCardSlot slot = slots.Find(obj =>
        {
            return obj.is_same(slot_index);
        });

        slot.selected(player_index);

        // Another player's pick only marks their card; only the local player's own pick disables
        // input.
        if (CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.is_me(player_index))
        {
            //내가 정할 때 
            choice_completed(); //카드선택 완료했으면, 닫는다. 
        }
    }

    /// <summary>
    /// 이동할 플레이어와 확정된 슬롯을 찾아 보낸다.
    /// </summary>
    public void on_result(byte player_index, byte determine_slot_index)
    {
        StartCoroutine(run_result_action(player_index, determine_slot_index));
    }

    private IEnumerator run_result_action(byte player_index, byte determine_slot_index)
    {      
        // The lock is held for the whole sequence of about three seconds (1 s + 1 s + the 1 s
        // move) and is released only after the popup hides.
        CSingleton<CPlaydataDispatcher>.Instance.lock_on();

        yield return new WaitForSeconds(1.0f);

        CPlayerOrderingCardSlot card = slots.Find(obj =>
        {
            return obj.is_same(determine_slot_index);
        });

        //갈 카드 표시하고,
        card.on_determine();

        yield return new WaitForSeconds(1.0f);

        //플레이어가 간다.
        const float duration = 1.0f;
        // The move, the closing of the other cards and the hiding of the timebar run together; the
        // wait below lets the move finish first.
        card.move(player_index, duration);

        //나머진 사라진다.
        foreach (CPlayerOrderingCardSlot slot in slots)
        {
            if (slot.is_same(determine_slot_index)) continue;
            slot.close();
        }

        NGUITools.SetActive(timebar.gameObject, false);
        NGUITools.SetActive(img_bg, false);
        NGUITools.SetActive(label_01, false);
        yield return new WaitForSeconds(duration);

        // Stops any remaining card tweens before the popup is hidden.
        slots.ForEach(obj =>
        {
            iTween.Stop(obj.gameObject);
        });

        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_TURN_CARD, false);

        CSingleton<CPlaydataDispatcher>.Instance.unlock();

    }

    /// <summary>
    /// 플레이어가 자신 턴에는 슬롯을 선택할 수 없도록 하기위하여 테이블의 콜라이더를 담당한다.
    /// </summary>
    public void enable_slots_collider(bool flag)
    {
        slots.ForEach(obj =>
        {
            obj.collider.enabled = flag;     
        });
    }

    /// <summary>
    /// Called by run_timebar on timeout and public so other code can force the same timeout
    /// request.
    /// </summary>
    public void autoselect()
    {
        CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_choice_ordering_timeout_req();
    }

    public void choice_completed()
    {
        // The popup stays visible with its cards shown, so on_result can still animate the chosen
        // card afterwards.
        enable_slots_collider(false);
        StopAllCoroutines();

        NGUITools.SetActive(timebar.gameObject, false);
        NGUITools.SetActive(img_bg, false);
        NGUITools.SetActive(label_01, false);
    }
}
