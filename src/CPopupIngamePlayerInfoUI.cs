/*
 * Per-player detail popups, one UI state per slot, showing skill, win count, name, team-coloured
 * background, stats and dice special skills. The static refresh toggles a slot's popup. An active
 * popup plays its close clip and hides after the clip's length. An inactive one is shown, filled
 * and opened, and any other open slot popups are closed. initialize must run before open or close,
 * because it binds the Animation and the slot's clip names.
 */
using UnityEngine;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;
using NetData;
using System.Collections; 

public class CPopupIngamePlayerInfoUI : MonoBehaviour
{
	private CCharacterSkillInfoUI skill_ui;
	private UILabel wincount_ui;

	private Animation ani;
	private List<string> animation_names;
	private UISprite char_bg;
	private UILabel user_name_ui;
	private byte player_index;
	private CCharacterStatUI stat_ui;
	private CJewelSpecialSkillInfoUI specialskill_ui;

	void Awake()
	{
		GameObject ingame_player_info = CGameUtility.find_in(gameObject, "ingame_common_type27_player01");
		skill_ui = CGameUtility.find_in(ingame_player_info, "char_skill_panel").AddComponent<CCharacterSkillInfoUI>();
		wincount_ui = CGameUtility.find_in(ingame_player_info, "user_num_win").GetComponent<UILabel>();
		UIButtonMessage btn = ingame_player_info.AddComponent<UIButtonMessage>();
		btn.target = gameObject;
		// The button calls close_and_hide by name, so renaming that method breaks touch-to-close.
		btn.functionName = "close_and_hide"; 
		char_bg = CGameUtility.find_in(ingame_player_info, "char_bg").GetComponent<UISprite>();
		user_name_ui = CGameUtility.find_in(ingame_player_info, "user_name").GetComponent<UILabel>();
		stat_ui = CGameUtility.find_in(ingame_player_info, "char_option").AddComponent<CCharacterStatUI>();
		stat_ui.initialize(true);
		specialskill_ui = CGameUtility.find_in(ingame_player_info, "dice_option").AddComponent<CJewelSpecialSkillInfoUI>();
	}

	/// <summary>
	/// Clip names come from the one-based slot, so slot 0 opens with "..._01_ani01" and closes with
	/// "..._01_ani02".
	/// </summary>
	public void initialize(byte slot_index)
	{
		GameObject ingame_player_info = CGameUtility.find_in(gameObject, "ingame_common_type27_player01");

		ani = ingame_player_info.gameObject.GetComponent<Animation>();
		animation_names = new List<string>();
		animation_names.Add(string.Format("popup_ingame_common_type27_{0:D2}_ani01", (slot_index + 1)));
		animation_names.Add(string.Format("popup_ingame_common_type27_{0:D2}_ani02", (slot_index + 1)));
	}

	public static void refresh(CPlayer player)
	{
		// Detail popup states are consecutive from the first slot's value, so adding the slot
		// index picks that slot's state; slot 2 gives the third popup.
		UISTATE state = (UISTATE)((int)UISTATE.POPUP_INGAME_PLAYER_DETAIL_INFO_01 + player.ui_slot_index);
		// UISTATE가 비활성화된 경우는 show하지 않는다.
		if(CUIManager.get_uimanager().is_ignore_list_activated(state))
			return;

		CPopupIngamePlayerInfoUI inst = CUIManager.get_uimanager().get_object(state).GetComponent<CPopupIngamePlayerInfoUI>();

		// A second click on an open popup closes it instead of refilling it.
		if(CUIManager.get_uimanager().get_object(state).activeSelf)
		{
			inst.close_and_hide();
			return;
		}

		CUIManager.get_uimanager().set_visible(state, true);
		inst.apply_playerinfo(player);

		// Closes every other open detail popup, so at most one stays open.
		for(int i = 0; i < CPlayerManager.MAX_PLAYER; ++ i)
		{
			if(player.ui_slot_index == i)
				continue;

			GameObject gameobj = CUIManager.get_uimanager().get_object((UISTATE)((int)UISTATE.POPUP_INGAME_PLAYER_DETAIL_INFO_01 + i));
			if(gameobj.activeSelf)
			{
				gameobj.GetComponent<CPopupIngamePlayerInfoUI>().close_and_hide();
			}
		}

		inst.open();
	}

	public void apply_playerinfo(CPlayer player)
	{
		player_index = player.PlayerIndex;

		RefSkill refskill = RefSkill.find_skill(player.character);
		// A character without a skill record has its skill panel hidden.
		if(refskill == null)
		{
			NGUITools.SetActive(skill_ui.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(skill_ui.gameObject, true);
			skill_ui.refresh(refskill, true, player);
		}
		wincount_ui.text = player.statistics.win_count.ToString();
		user_name_ui.text = player.Nickname;
		// The background sprite depends on both the player index and the alliance index.
		char_bg.spriteName = RefTeamColorUI.find_teamcolor_ui(UI_TYPE.PLAYER_INFO_BG, player.PlayerIndex, player.AllianceIndex).resource;
		char_bg.MakePixelPerfect();

		stat_ui.refresh(player.character, player.dice);
		specialskill_ui.refresh(player.dice.get_ingame_player_special_skills());
	}

	private IEnumerator close_and_open(CPlayer player)
	{
		close();
		// Waits for the close clip's length before refilling and reopening, so the content changes
		// while the popup is closed.
		yield return new WaitForSeconds(ani.GetClip(animation_names[1]).length);
		apply_playerinfo(player);
		open();
	}

	public void open()
	{
		ani.Play(animation_names[0]);
	}

	public void close()
	{
		ani.Play(animation_names[1]);
	}

	private void close_and_hide()
	{
		close();

		// Deactivation waits until the close clip's length has passed, so the closing animation
		// can play out first.
		StartCoroutine(CHelper.waiting_and(ani.GetClip(animation_names[1]).length, ()=>{
			NGUITools.SetActive(gameObject, false);
		}));
	}

	public static void close_all()
	{
		for(int i = 0; i < CPlayerManager.MAX_PLAYER; ++ i)
		{
			GameObject gameobj = CUIManager.get_uimanager().get_object((UISTATE)((int)UISTATE.POPUP_INGAME_PLAYER_DETAIL_INFO_01 + i));
			if(gameobj.activeSelf)
			{
				gameobj.GetComponent<CPopupIngamePlayerInfoUI>().close_from_other();
			}
		}
	}

	public void close_from_other()
	{
		if(!gameObject.activeSelf)
			return;

		close_and_hide();
	}
}
