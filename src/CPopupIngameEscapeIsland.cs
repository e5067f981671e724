/*
 * Island escape popup that shows the fee and offers two choices: pay game money or roll for a
 * double. Either choice closes the popup before the result goes to the battle data sender.
 */
using UnityEngine;


public class CPopupIngameEscapeIsland : MonoBehaviour
{
	private UILabel escape_money_ui;

	void Awake()
	{
		CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_cash"), gameObject, "on_cash");
		escape_money_ui = CGameUtility.find_in(gameObject, "num_01").GetComponent<UILabel>();
		CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_roll"), gameObject, "on_roll");
	}

	public void refresh(long escape_money)
	{
		escape_money_ui.text = CGameUtility.convert_to_comma(escape_money);
	}

	// [event]
	private void on_cash()
	{
		close();
		CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.choice_escape_island_result(NetData.ESCAPE_TYPE.PAY_GAME_MONEY);
	}

	private void on_roll()
	{
		close();
		CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.choice_escape_island_result(NetData.ESCAPE_TYPE.DICE_DOUBLE);
	}

	private void close()
	{
		CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_ESCAPE_ISLAND, false);
	}

	// [call by other]
	public void autoselect()
	{
		on_roll();
	}
}
