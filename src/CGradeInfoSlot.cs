/*
 * Shows a battle grade's minimum game money with its icon, or hides both when the grade needs
 * none.
 */
using UnityEngine;

public class CGradeInfoSlot : MonoBehaviour {

    UILabel minimum_money_ui;
    GameObject money_icon;

	void Awake ()
    {
        minimum_money_ui = CGameUtility.find_in(gameObject, "num_05").GetComponent<UILabel>();
        money_icon = CGameUtility.find_in(gameObject, "img08");
	}
	
    public void refresh(MarbleGameServer.ReferenceData.RefBattleGrade refgrade)
    {
        // Zero or negative amounts hide both; e.g. 5000 shows the label, formatted by
        // convert_to_comma, and the icon.
        if (refgrade.need_gamemoney <= 0)
        {
            NGUITools.SetActive(minimum_money_ui.gameObject, false);
            NGUITools.SetActive(money_icon, false);
        }
        else
        {
            NGUITools.SetActive(minimum_money_ui.gameObject, true);      
            minimum_money_ui.text = CGameUtility.convert_to_comma(refgrade.need_gamemoney);
            NGUITools.SetActive(money_icon, true);      
        }
    }
}
