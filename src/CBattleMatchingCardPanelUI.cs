/*
 * Switches between a ready panel and a waiting panel under this object, attaching their UI
 * components at wake. It also forwards purchase acknowledgements to the ready panel. After either
 * refresh call, exactly one of the two panels is active.
 */
using UnityEngine;

using System.Collections.Generic;


// 스타카드를 제시하는 패널
public class CBattleMatchingCardPanelUI : MonoBehaviour
{
    private CBattleMatchingReadyUI ready_ui;
    private CBattleMatchingWaitingUI waiting_ui;

    private void Awake()
    {
        GameObject gopanel = CGameUtility.find_in(this.gameObject, "ready_01");
        this.ready_ui = gopanel.AddComponent<CBattleMatchingReadyUI>();

        gopanel = CGameUtility.find_in(this.gameObject, "waiting_01");
        this.waiting_ui = gopanel.AddComponent<CBattleMatchingWaitingUI>();
    }

    public void refresh_waiting()
    {
        NGUITools.SetActive(this.ready_ui.gameObject, false);
        NGUITools.SetActive(this.waiting_ui.gameObject, true);

        this.waiting_ui.refresh();
    }

    /// <summary>
    /// Both shop lists are refreshed together each time the ready panel is shown.
    /// </summary>
    public void refresh_ready(float duration, List<long> prices)
    {
        NGUITools.SetActive(this.ready_ui.gameObject, true);
        NGUITools.SetActive(this.waiting_ui.gameObject, false);

        this.ready_ui.refresh_actioncard_list(duration, prices);
        this.ready_ui.refresh_dice_skill_list();
    }

    /// <summary>
    /// Acknowledgements go to ready_ui even while the waiting panel is the one shown.
    /// </summary>
    public void on_buy_actioncard_ack(byte slot_index, short card_id)
    {
        this.ready_ui.on_buy_actioncard_ack(slot_index, card_id);
    }

    public void on_diceskill_bought(short refdice_skill_idx)
    {
        this.ready_ui.on_diceskill_bought(refdice_skill_idx);
    }
}
