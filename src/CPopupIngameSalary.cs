/*
 * Shows a salary amount above the board's first Treasure tile, follows that tile's screen position
 * every frame, and hides itself 1.5 seconds after each refresh.
 */
using UnityEngine;
using System.Collections;
using MarbleGameServer.ReferenceData;


public class CPopupIngameSalary : MonoBehaviour
{
	private UILabel money_ui;

	void Awake()
	{
		money_ui = CGameUtility.find_in(gameObject, "num01").GetComponent<UILabel>();
	}

	public void refresh(byte player_index, long money)
	{
		money_ui.text = CGameUtility.convert_to_comma(money);

		// Each refresh stops the previous follow loop and timer, so repeated calls restart the 1.5
		// second countdown.
		StopAllCoroutines();
		StartCoroutine(update_position());

		StartCoroutine(CHelper.waiting_and(1.5f, ()=>{
			NGUITools.SetActive(gameObject, false);
		}));
	}

	private IEnumerator update_position()
	{
		GameObject obj = CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tile_first_index(MarbleGameServer.ReferenceData.LOAD_TYPE.main, FEATURE.Treasure);
		while(true)
		{
			CUIManager.get_uimanager().set_position_on_screen(gameObject, obj.transform.position);
			yield return 0;
		}
	}
}
