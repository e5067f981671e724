/*
 * Runs a coin animation: Awake gathers the children coin_01 to coin_05 and their start positions,
 * fall puts each coin back at its start and shows it, and move sends each coin toward a player,
 * then hides this effect's UI state after MOVE_DURATION seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 통행료 연출: 낸 사람 위로 동전이 떨어지고(fall), 받는 사람의 슬롯으로 날아간다(move).
public class CIngameMoneyEffectUI : MonoBehaviour
{
    private readonly int COIN_COUNT = 5;
    private readonly float MOVE_DURATION = 0.7f;

    private List<CMoneyEffectElement> coins;
    private List<Vector3> initial_positions;

    void Awake()
    {
        coins = new List<CMoneyEffectElement>();
        initial_positions = new List<Vector3>();
        for (int i = 0; i < COIN_COUNT; ++i)
        {
            GameObject coin = CGameUtility.find_in(gameObject, string.Format("coin_{0:D2}", i + 1));
            coins.Add(coin.GetComponent<CMoneyEffectElement>());
            initial_positions.Add(coin.transform.localPosition);
        }
    }

    public void fall()
    {
        // Cancels a hide still pending from an earlier move, so a new fall isn't hidden 0.7 s
        // later by the old timer.
        StopAllCoroutines();
        for (int i = 0; i < coins.Count; ++i)
        {
            coins[i].transform.localPosition = initial_positions[i];
            NGUITools.SetActive(coins[i].gameObject, true);
        }
    }

    public void move(CPlayer target)
    {
        coins.ForEach((coin) =>
        {
            NGUITools.SetActive(coin.gameObject, true);
            coin.move(target);
        });
        StartCoroutine(CHelper.waiting_and(MOVE_DURATION, () =>
        {
            CUIManager.get_uimanager().set_visible(UISTATE.INGAME_MONEY_EFFECT, false);
        }));
    }
}
