/*
 * Shows the player's account level, looked up from their account experience with
 * RefLevel.find_level each time refresh is called.
 */
using UnityEngine;

public class CLevelUI : MonoBehaviour
{
    UILabel level_ui;

    void Awake()
    {
        level_ui = CGameUtility.find_in(this.gameObject, "num_lv").GetComponent<UILabel>();
    }

    public void refresh()
    {
        var ref_level = MarbleGameServer.ReferenceData.RefLevel.find_level(CSingleton<CUserManager>.Instance.Owner.account_exp);
        level_ui.text = ref_level.level.ToString();
    }
}
