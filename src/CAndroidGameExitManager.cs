/*
 * Routes the Android back key (KeyCode.Escape in Unity) through UI states, so each press either
 * closes a back-capable screen or opens the exit prompt. initialize builds the two state lists
 * once, and it must run before any press because backbutton_touched indexes them directly. Update
 * polls the key every frame. backbutton_touched then checks, in order, the blocking overlays, the
 * most recently opened UI, any active back-list UI and finally the exit-list screens, and stops at
 * the first that applies.
 */
using UnityEngine;
using System.Collections.Generic;

public class CAndroidGameExitManager : CSingletonMonobehaviour<CAndroidGameExitManager> {
	enum BEHAVIOUR_TYPE
	{
		BACK,
		EXIT,
	}

	/// <summary>
	/// Maps each behaviour to its UI states: BACK states get a close message and EXIT states open
	/// the exit popup. List order is the priority order in the fallback scan.
	/// </summary>
	private Dictionary<BEHAVIOUR_TYPE, List<UISTATE>> behaviours;
	private List<UISTATE> ignored_back_button;

	public void initialize()
	{
		// The null check makes repeat calls do nothing, so the lists are never filled twice.
		if (behaviours != null) return;

		behaviours = new Dictionary<BEHAVIOUR_TYPE, List<UISTATE>>();
		behaviours.Add(BEHAVIOUR_TYPE.EXIT, new List<UISTATE>());
		behaviours[BEHAVIOUR_TYPE.EXIT].Add(UISTATE.MAIN_MENU);
		behaviours[BEHAVIOUR_TYPE.EXIT].Add(UISTATE.LOGIN);
		behaviours[BEHAVIOUR_TYPE.EXIT].Add(UISTATE.POPUP_MAKE_CHARACTER);

		behaviours.Add(BEHAVIOUR_TYPE.BACK, new List<UISTATE>());
		List<UISTATE> back_lists = behaviours[BEHAVIOUR_TYPE.BACK];
		back_lists.Add(UISTATE.POINT_MARKET_PAGE);
		back_lists.Add(UISTATE.POPUP_CHARGE_GAMEMONEY);
		back_lists.Add(UISTATE.POPUP_STAR_CHARGE_01);
		back_lists.Add(UISTATE.POPUP_MAILBOX);
		back_lists.Add(UISTATE.SOCIAL_RANK_PAGE);
		back_lists.Add(UISTATE.SOCIAL_FREE_CHARGE);
		back_lists.Add(UISTATE.POPUP_INSHOP_CHAR_PURCHASE);
		back_lists.Add(UISTATE.POPUP_INSHOP_DICE_PURCHASE);
		back_lists.Add(UISTATE.POPUP_INSHOP_EMOTICON_PURCHASE);
		back_lists.Add(UISTATE.POPUP_GAME_MODE_ENTRANCE);
		back_lists.Add(UISTATE.MYROOM_MAIN);
		back_lists.Add(UISTATE.SHOP_MAIN);
		back_lists.Add(UISTATE.MESSAGEBOX_ONEBUTTON);
		back_lists.Add(UISTATE.MESSAGEBOX_TWOBUTTONS);
		back_lists.Add(UISTATE.POPUP_CASH_PURCHASE);
		back_lists.Add(UISTATE.POPUP_STARCARD_UPGRADE);
		back_lists.Add(UISTATE.POPUP_STARCARD_DISCARD);
		back_lists.Add(UISTATE.POPUP_STARCARD_PURCHASE);
		back_lists.Add(UISTATE.POPUP_GAMEOPTION);
		back_lists.Add(UISTATE.BATTLE_PLAY_ROOM);
		back_lists.Add(UISTATE.POPUP_GAME_EXIT);
		back_lists.Add(UISTATE.POPUP_NOT_ENOUGH_GAME_POINT);
		back_lists.Add(UISTATE.POPUP_DEFAULT_NOTENOUGH_GAMEMONEY);
		back_lists.Add(UISTATE.POPUP_DEFAULT_NOTENOUGH_STAR);
		back_lists.Add(UISTATE.POPUP_GAME_CENTER_GOOGLE);
		back_lists.Add(UISTATE.POPUP_MAKE_CHARACTER_DETAIL);
		back_lists.Add(UISTATE.POPUP_INGAME_RESULT);
		back_lists.Add(UISTATE.POPUP_INSHOP_STARCARD_SELECT);
		back_lists.Add(UISTATE.POPUP_FLAG_SHOP);
		back_lists.Add(UISTATE.POPUP_CHANGE_FLAG);
		back_lists.Add(UISTATE.CHARACTER_LIST);
		back_lists.Add(UISTATE.DICE_ITEM_LIST);
		back_lists.Add(UISTATE.JEWELLIST_IN_MAKE_SHOP);
		back_lists.Add(UISTATE.POPUP_JEWEL_STUFF_GACHA);
		back_lists.Add(UISTATE.SHOP_MAIN_BAR);
		back_lists.Add(UISTATE.POPUP_CHARGE_HEART);
		back_lists.Add(UISTATE.SHOP_EMOTICON_DETAIL);
		back_lists.Add(UISTATE.POPUP_INVITE);
		back_lists.Add(UISTATE.POPUP_GAME_MODE_SELECT);
		back_lists.Add(UISTATE.BATTLE_LOADING);
		back_lists.Add(UISTATE.MAKE_JEWEL_UI);
		back_lists.Add(UISTATE.POPUP_VIP_INFO);
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) { backbutton_touched(); }
	}

	public void backbutton_touched()
	{
		// While a fade, a system popup or the disconnect popup is visible, the press is swallowed
		// entirely and nothing underneath closes.
		if (CUIManager.get_uimanager().get_object(UISTATE.FADE_INOUT_PANEL).activeSelf) { return; }
		if (CUIManager.get_uimanager().get_object(UISTATE.POPUP_SYSTEM_TYPE_01).activeSelf) { return; }
		if (CUIManager.get_uimanager().get_object(UISTATE.POPUP_DISCONNECT_SERVER).activeSelf) { return; }

		// First preference: if the last opened UI is back-capable it receives on_backbutton, so
		// stacked popups close from the top down.
		bool has_back_latest_ui = behaviours[BEHAVIOUR_TYPE.BACK].Exists((obj) => { return obj == CUIManager.get_uimanager().latest_opened_ui; });
		if (has_back_latest_ui)
		{
			Debug.Log(CUIManager.get_uimanager().latest_opened_ui + " selected.");
			CUIManager.get_uimanager().get_object(CUIManager.get_uimanager().latest_opened_ui).SendMessage("on_backbutton");
			return;
		}

		// Fallback: the first state in list order that is both created and active gets the cancel
		// message. For example, with SHOP_MAIN and MESSAGEBOX_ONEBUTTON both active, SHOP_MAIN is
		// hit because it sits earlier. has_created keeps get_object from being called on screens
		// never built.
		foreach (UISTATE state in behaviours[BEHAVIOUR_TYPE.BACK])
		{
			if (!CUIManager.get_uimanager().has_created(state)) continue;

			GameObject obj = CUIManager.get_uimanager().get_object(state);
			if (obj.activeSelf)
			{
				Debug.Log(state + " selected to active object.");
				obj.SendMessage(CUIManager.CANCEL_METHOD_NAME);
				return;
			}
		}

		// Only when no back-capable UI is active does an active MAIN_MENU, LOGIN or
		// POPUP_MAKE_CHARACTER screen open the exit prompt.
		foreach(UISTATE state in behaviours[BEHAVIOUR_TYPE.EXIT])
		{
			if (!CUIManager.get_uimanager().has_created(state)) continue;
			if (CUIManager.get_uimanager().get_object(state).activeSelf)
			{
				show_exit_ui();
				return;
			}
		}
	}

	void show_exit_ui()
	{
		// Disables the colliders under the main menu so touches cannot reach it behind the exit
		// popup.
		CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.MAIN_MENU), false);
		CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_EXIT).GetComponent<CPopupGameExitUI>().show();
	}
}
