/*
 * Mission popup that shows the mission text, the reward and each player's progress. A touch
 * switches between appeared and hidden by playing the open or close clip. Touches do nothing in
 * the NOTICE state, which initialize restores. begin and show_with_no_animation enter the hidden
 * state without animating. A progress update that raises a player's count plays that player's
 * highlight.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;
using System.Collections.Generic;
using NetData;


// 미션 완료 시 미션 상세 정보 팝업
// 01
// 미션아이콘, 미션내용, 보상금액, 진행유저 표시
public class CPopupIngameMissionNotice : MonoBehaviour
{
	private CMissionText text_ui;
	private CMissionPlayers players_ui;

	private Animation ani;
	private List<string> animation_names;

	private enum MISSION_BEGIN_STATE
	{
		NOTICE = 0,
		HIDDEN,
		APPEAR,
	}
	/// <summary>
	/// In NOTICE, touches are ignored. In APPEAR, the next touch closes. In HIDDEN, the next touch
	/// opens.
	/// </summary>
	private MISSION_BEGIN_STATE visible_state;
	private CMissionPlayerEffect player_effect_ui;

	void Awake()
	{
		GameObject ingame_mission = CGameUtility.find_in(gameObject, "ingame_mission");
		text_ui = ingame_mission.AddComponent<CMissionText>();
		players_ui = ingame_mission.AddComponent<CMissionPlayers>();
		player_effect_ui = CGameUtility.find_in(ingame_mission, "mission_effect").AddComponent<CMissionPlayerEffect>();

		ani = ingame_mission.gameObject.GetComponent<Animation>();
		animation_names = new List<string>();
		// Index 0 is the opening clip and index 1 the closing clip; open and close rely on this
		// order.
		animation_names.Add("popup_ingame_mission_ani02");
		animation_names.Add("popup_ingame_mission_ani03");

		UIButtonMessage btn = ingame_mission.AddComponent<UIButtonMessage>();
		btn.target = gameObject;
		btn.functionName = "on_touch";

		visible_state = MISSION_BEGIN_STATE.NOTICE;
	}

	public void initialize()
	{
		visible_state = MISSION_BEGIN_STATE.NOTICE;
		players_ui.initialize();
		player_effect_ui.hide_all();
	}

	private void play(string name)
	{
		if(!ani.enabled)
		{
			ani.enabled = true;
		}

		ani.Play(name);
	}

	public void change_visible_state_to_appear()
	{
		visible_state = MISSION_BEGIN_STATE.APPEAR;
	}

	public void open()
	{
		ani.enabled = true;
		visible_state = MISSION_BEGIN_STATE.APPEAR;
		play(animation_names[0]);
	}

	public void close()
	{
		ani.enabled = true;
		visible_state = MISSION_BEGIN_STATE.HIDDEN;
		play(animation_names[1]);
	}

	public void begin()
	{
		visible_state = MISSION_BEGIN_STATE.HIDDEN;
	}

	public void show_with_no_animation()
	{
		// play enables the component again before the next clip, so a later touch still animates.
		ani.enabled = false;
		begin();
	}

	public void hide()
	{
		NGUITools.SetActive(gameObject, false);
	}

	// [called_event] 클릭 시 show/hide
	private void on_touch()
	{
		if(visible_state == MISSION_BEGIN_STATE.NOTICE)
			return;

		if(visible_state == MISSION_BEGIN_STATE.APPEAR)
		{
			close();
		}
		else
		{
			open();
		}
	}

	public void refresh(RefMission refmission, long reward_money)
	{
		text_ui.refresh(refmission, reward_money);

		// All rows are hidden first, then only the rows of players returned by the player manager
		// are shown.
		for(byte index = 0; index < CPlayerManager.MAX_PLAYER; ++ index)
			players_ui.set_visible(index, false);

		// The goal is the mission's data2 short cast to a byte, so values above 255 wrap.
		byte goal = (byte)refmission.data2.data_short;
		CSingleton<CPlayerManager>.Instance.get_players().ForEach((player)=>{
			players_ui.set_visible(player.PlayerIndex, true);
			// A count of zero is never above the stored value, so this only resets rows and plays
			// no effect.
			refresh_players(player.PlayerIndex, 0, goal);
		});
	}

	public void refresh_players(byte player_index, byte current_times, byte goal)
	{
		if(players_ui.refresh(player_index, current_times, goal))
		{
			player_effect_ui.play(player_index);
		}
	}
}
