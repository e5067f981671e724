/*
 * Shows a dice's level number together with its badge, and shows or hides both at once.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.Dice;

public class CDiceLevelUI : MonoBehaviour
{
    GameObject dice_lv;
    UILabel level_ui;

	public CDiceLevelUI()
	{
	}

    void Awake()
    {
        this.dice_lv = CGameUtility.find_in(gameObject, "dice_lv");
        this.level_ui = CGameUtility.find_in(gameObject, "num_lv").GetComponent<UILabel>();
    }

    public void refresh(CUserDice dice)
    {
        level_ui.text = dice.level.ToString();
    }

    /// <summary>
    /// The label and the "dice_lv" badge are toggled together, so they never show apart.
    /// </summary>
    public void set_visible(bool flag)
    {
        NGUITools.SetActive(this.level_ui.gameObject, flag);
        NGUITools.SetActive(this.dice_lv, flag);
    }
}
