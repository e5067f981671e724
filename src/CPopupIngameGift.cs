/*
 * Gift popup that lists the battle gift reference entries in a scroll list of six per page and
 * shows the owner's money. Each refresh records which player receives the gift and unlocks the
 * slots. lock_slots marks them locked, and is_locking exposes that state. begin_money_effect
 * animates the money label between two amounts over a duration.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;


///////////////////////////////////////////////////////////////////////////////////////
//
//  UI가 그 자체로 마켓 역할을 하는 팝업
//
//

public class CPopupIngameGift : MonoBehaviour 
{
	private CScrollListCommon list_common;
	private UILabel num_gamemoney;

	private enum SLOT_STATE
	{
		LOCK = 0,
		UNLOCK = 1,
	}
	private SLOT_STATE state;

	/// <summary>
	/// This value is passed both to the scroll list setup and to the list builder, which keeps the
	/// page size the same in both places.
	/// </summary>
	private readonly int GIFT_COUNT_OF_PAGE = 6;

	public byte player_index_to_give { get; private set; }

	void Awake()
	{
		list_common = gameObject.AddComponent<CScrollListCommon>();
		list_common.initialize<CGiftSlot>("Panel_present_img", "Panel_scroll_area_present", GIFT_COUNT_OF_PAGE, "Button_");
		UIButtonMessage btn = CGameUtility.find_in(gameObject, "Button_close").AddComponent<UIButtonMessage>();
		btn.target = gameObject;
		btn.functionName = "on_close";
		num_gamemoney = CGameUtility.find_in(gameObject, "num_01").GetComponent<UILabel>();

		state = SLOT_STATE.UNLOCK;
	}

	private void on_close()
	{
		close();
	}

	public void lock_slots()
	{
		state = SLOT_STATE.LOCK;
	}

	public bool is_locking()
	{
		return state == SLOT_STATE.LOCK;
	}

	public void close_from_other()
	{
		close();
	}

	// [Close]
	public void close()
	{
		CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_PRESENT, false);
	}

	// [refresh] 
	public void refresh(byte player_index_to_give)
	{
		// Every refresh resets the state to unlocked, so a lock lasts only until the next refresh.
		state = SLOT_STATE.UNLOCK;

		this.player_index_to_give = player_index_to_give;
		CSalesDeskMaker.make_battle_gift_list(list_common.scrolllist, CSingletonMonobehaviour<CGameReferences>.Instance.ref_battle_gift, GIFT_COUNT_OF_PAGE);
		num_gamemoney.text = CGameUtility.convert_to_comma(CSingleton<CUserManager>.Instance.Owner.money);
	}

	public void begin_money_effect(long from, long to, float duration)
	{
		StartCoroutine(CGameMoneyEffectUI.play_effect(from, to, duration, (money)=>{ num_gamemoney.text = CGameUtility.convert_to_comma(money); }));
	}
}
