/*
 * Drives the in-game mission flow from server mission-notify packets. on_mission_notify reads a
 * command byte and hands off to a handler, which pops the remaining fields in a fixed order. A
 * notice stores the selected mission and the reward and collects the board tiles to mark. It then
 * either plays a locked tile-by-tile sequence or shows the notice popup with every effect placed
 * at once. The success and cancel handlers update the shared success_info, show a result popup,
 * and keep the play data dispatcher locked for two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;
using UnityEngine;

public class CMissionProcess : CSingletonMonobehaviour<CMissionProcess>
{
	private readonly string effect_key = "MISSION001";
	/// <summary>
	/// Null until the first notice arrives; on_succeeded passes it to the success popup, and
	/// is_mission_type returns false while it is null.
	/// </summary>
	public MarbleGameServer.ReferenceData.RefMission selected_mission { get; private set; }
	CMissionSuccessInfo success_info;
	/// <summary>
	/// Reward from the latest notice packet, kept so refresh_mission_popup can redraw the notice
	/// popup.
	/// </summary>
	long reward_money;

	public CMissionProcess()
	{
		selected_mission = null;
		success_info = new CMissionSuccessInfo();
	}

	public bool is_succeeded()
	{
		return success_info.is_succeeded();
	}

	public void on_mission_notify(CPacketParser parser)
	{
		// The switch has no default, so an unrecognised command byte leaves the rest of the packet
		// unread.
		MISSION_NOTIFY_TYPE cmd = (MISSION_NOTIFY_TYPE)(byte)parser.pop();
		switch(cmd)
		{
			case MISSION_NOTIFY_TYPE.NOTICE:
				on_notice(parser);
				break;

			case MISSION_NOTIFY_TYPE.SUCCEEDED:
				on_succeeded(parser, selected_mission);
				break;

			case MISSION_NOTIFY_TYPE.CANCELED:
				on_canceled(parser);
				break;

			case MISSION_NOTIFY_TYPE.REFRESH_PLAYER_STATE:
				on_refresh_player(parser);
				break;
		}
	}

	void on_notice(CPacketParser parser)
	{
		CSingletonMonobehaviour<CGameBoardManager>.Instance.BattleCamera.reset();

		// Stays null for mission types the switch below does not handle. With a null list,
		// run_block_effect skips the tile sequence and run_scenario waits the longer 6.5 seconds.
		List<short> effect_numbers = null;
		reward_money = (long)parser.pop();
		short mission_idx = (short)parser.pop();
		MISSION_TYPE mission_type = (MISSION_TYPE)(byte)parser.pop();
		Debug.Log(string.Format("Mission idx {0},  map code {1}", mission_idx, CSingletonMonobehaviour<CGameBoardManager>.Instance.battle_grade.map_code ));
		// The mission is looked up by index within the reference data set for the current board's
		// map code; Find gives null when no entry matches.
		selected_mission = CSingletonMonobehaviour<CGameReferences>.Instance.dataset_by_mapstyle[CSingletonMonobehaviour<CGameBoardManager>.Instance.battle_grade.map_code].ref_missions.Find(obj => obj.idx == mission_idx);
		switch(mission_type)
		{
		case MISSION_TYPE.MISSION_CITY:
			effect_numbers = new List<short>();
			// A city mission carries its own tile list: a count byte followed by that many tile
			// numbers.
			byte visit_count = (byte)parser.pop();
			for(byte i = 0 ; i < visit_count ; i++)
			{
				short number = (short)parser.pop();
				effect_numbers.Add(number);
			}
			break;
		case MISSION_TYPE.CHANCE_CARD:
			effect_numbers = CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tiles(LOAD_TYPE.main, FEATURE.FORTUNE);
			break;

		case MISSION_TYPE.VISIT:
			effect_numbers = CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tiles(LOAD_TYPE.main, selected_mission.data1.data_str );
			break;
		}
		// These two fields come after the tile list, so the city loop must consume exactly
		// visit_count entries before they are read.
		byte already_applied = (byte)parser.pop();
		short turn_number = (short)parser.pop();
		CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.update_turn(turn_number);

		if( already_applied == 1 ) // 이미 적용 되었다.
		{
			// An applied mission opens the popup with animation and plays the timed sequence.
			// Otherwise the popup appears without animation and the effects are placed on every
			// tile immediately.
			refresh_mission_popup(true);
			StartCoroutine(run_scenario( effect_numbers ));
		}
		else // 아직 적용 전
		{
			refresh_mission_popup(false);
			CPopupIngameMissionNotice ui = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_MISSION_NOTICE).GetComponent<CPopupIngameMissionNotice>();
			ui.change_visible_state_to_appear();
			
			if( effect_numbers != null )
				effect_numbers.ForEach(number =>
		        {
					show_mission_effect(effect_key, number);
		        });
		}
	}

	public void refresh_mission_popup(bool is_animation_now)
	{
		CPopupIngameMissionNotice ui = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_MISSION_NOTICE).GetComponent<CPopupIngameMissionNotice>();
		CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_MISSION_NOTICE, true);
		ui.initialize();
		ui.refresh(selected_mission, reward_money);

		if( is_animation_now )
			ui.open();
		else
			ui.show_with_no_animation();
	}

	// 블록에 등장하는 이펙트
	IEnumerator run_scenario(List<short> blocks)
	{
		// The dispatcher stays locked from here until the popup and the optional UI state have
		// been closed at the end.
		CSingleton<CPlaydataDispatcher>.Instance.lock_on();

		UISTATE state = UISTATE.NONE;
		// A non-empty option_uistate names an extra UI state shown during the sequence; otherwise
		// state stays NONE and nothing is hidden at the end.
		if( selected_mission.option_uistate.Length > 0 )
		{
			state = CUIManager.get_uimanager().find_uistate(selected_mission.option_uistate);
			CUIManager.get_uimanager().set_visible(state, true);
		}

		yield return StartCoroutine(run_block_effect(blocks));
		const float MANUAL_WAITING_DURING = 1.0f;
		// With a tile list, the extra wait after the tile effects is 1.0 s; with a null list, it
		// is 1.0 × 6.5 = 6.5 s.
		float duration = (blocks == null) ? (MANUAL_WAITING_DURING * 6.5f) : MANUAL_WAITING_DURING;
		yield return new WaitForSeconds(duration);

		CPopupIngameMissionNotice ui = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_MISSION_NOTICE).GetComponent<CPopupIngameMissionNotice>();
		ui.close();

		if( state != UISTATE.NONE )
		{
			CUIManager.get_uimanager().set_visible(state, false);
		}
		CSingleton<CPlaydataDispatcher>.Instance.unlock();
	}

	Transform show_mission_effect(string effect_key, short number)
	{
		Transform tr = CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tile(LOAD_TYPE.main, number).transform;
		CEffect block_effect = CSingletonMonobehaviour<CEffectManager>.Instance.play(effect_key, tr.position);
		// Parenting the effect to the tile and zeroing its local position keeps it on the tile and
		// moving with it.
		block_effect.gameObject.transform.parent = tr;
		block_effect.gameObject.transform.localPosition = Vector3.zero;
		return tr;
	}

	IEnumerator run_block_effect(List<short> blocks)
	{
		if( blocks != null )
		{
			CSingletonMonobehaviour<CCameraUtil>.Instance.change_camera_type(CCameraUtil.CAMERA_TYPE.FOLLOW);
			CSingletonMonobehaviour<CCameraUtil>.Instance.zoom_in();

			// Each tile waits for the effect's configured duration before the camera moves on: for
			// example, 3 tiles with 0.5 s each take 1.5 s in total.
			float duration = CSingletonMonobehaviour<CGameReferences>.Instance.refeffects[effect_key].duration;
        	foreach(short number in blocks)
			{
				Transform tr = show_mission_effect(effect_key, number);
				CSingletonMonobehaviour<CGameBoardManager>.Instance.BattleCamera.change_target(tr);
				CSoundUtility.play("MISSON_NOTICE_MARK");
				yield return new WaitForSeconds(duration);
			}
		}
	}


	void on_succeeded(CPacketParser parser, MarbleGameServer.ReferenceData.RefMission refmission)
	{
		byte player_index = (byte)parser.pop();
		// success_info is updated before the popup, so is_succeeded reflects the result as soon as
		// the packet is handled.
		success_info.success(player_index);

		CSingleton<CPlaydataDispatcher>.Instance.lock_on();
		CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_MISSION_SUCCESS, true);

		CSoundUtility.play("MISSON_SUCCESS");

		CPlayer player = CSingleton<CPlayerManager>.Instance.get_player(player_index);
		CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_MISSION_SUCCESS).GetComponent<CIngameMissionPopup>().refresh_on_success(player, refmission);
		
		// After 2 seconds the dispatcher is unlocked and the popup is hidden; on_canceled follows
		// the same pattern.
		StartCoroutine(CHelper.waiting_and(2.0f, ()=>
       	{
			CSingleton<CPlaydataDispatcher>.Instance.unlock();
			CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_MISSION_SUCCESS, false);
       	}));
	}

	void on_canceled(CPacketParser parser)
	{
		byte player_index = (byte)parser.pop();
		success_info.canceled();

		CSingleton<CPlaydataDispatcher>.Instance.lock_on();
		CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_MISSION_CANCELED, true);

		CSoundUtility.play("MISSON_FAIL");

		CPlayer player = CSingleton<CPlayerManager>.Instance.get_player(player_index);
		CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_MISSION_CANCELED).GetComponent<CIngameMissionPopup>().refresh_on_cancel(player);
		
		StartCoroutine(CHelper.waiting_and(2.0f, ()=>
       	{
			CSingleton<CPlaydataDispatcher>.Instance.unlock();
			CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_MISSION_CANCELED, false);
       	}));
	}

	void on_refresh_player(CPacketParser parser)
	{
		byte player_index = (byte)parser.pop();
		// These counts go only to the notice popup; success_info and selected_mission are not
		// changed.
		byte city_count = (byte)parser.pop();
		byte mark_count = (byte)parser.pop();

		CPopupIngameMissionNotice ui = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_MISSION_NOTICE).GetComponent<CPopupIngameMissionNotice>();
		ui.refresh_players(player_index, city_count, mark_count);
	}

	public bool is_mission_type(MISSION_TYPE mission_type)
	{
		if ( selected_mission == null)
		{
			return false;
		}
		return selected_mission.mission_type == mission_type;
	}

}
