/*
 * Shows the benefit for each of five prize ranks in labels found by name under this object.
 */
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.BattlePlay.MiniGame;

public class CMiniGamePrizeListUI : MonoBehaviour
{
    Dictionary<CDiceGameManager.PRIZE_TYPE, UILabel> prize_ui;

    void Awake()
    {
        prize_ui = new Dictionary<CDiceGameManager.PRIZE_TYPE, UILabel>();
        // Ranks FIRST through FIFTH map in order to labels num_receive_01 through num_receive_05.
        prize_ui.Add(CDiceGameManager.PRIZE_TYPE.FIRST, CGameUtility.find_in(gameObject, string.Format("num_receive_01")).GetComponent<UILabel>());
        prize_ui.Add(CDiceGameManager.PRIZE_TYPE.SECOND, CGameUtility.find_in(gameObject, string.Format("num_receive_02")).GetComponent<UILabel>());
        prize_ui.Add(CDiceGameManager.PRIZE_TYPE.THIRD, CGameUtility.find_in(gameObject, string.Format("num_receive_03")).GetComponent<UILabel>());
        prize_ui.Add(CDiceGameManager.PRIZE_TYPE.FOURTH, CGameUtility.find_in(gameObject, string.Format("num_receive_04")).GetComponent<UILabel>());
        prize_ui.Add(CDiceGameManager.PRIZE_TYPE.FIFTH, CGameUtility.find_in(gameObject, string.Format("num_receive_05")).GetComponent<UILabel>());
    }

    public void refresh()
    {
        // The loop walks the prize types in the reference table, not this label map. A type in
        // that table with no label here, or with no entry in prize_benefits, throws
        // KeyNotFoundException.
        foreach (KeyValuePair<CDiceGameManager.PRIZE_TYPE, RefDiceGamePrize> obj in CSingletonMonobehaviour<CGameReferences>.Instance.ref_dicegame_prize)
        {
            prize_ui[obj.Key].text = CGameUtility.convert_to_comma(CSingletonMonobehaviour<CGameBoardManager>.Instance.dicegame_manager.prize_benefits[obj.Key]);
        }
    }
}
