/*
 * Drives one player's in-game info panel. Awake finds child widgets by name and attaches helper
 * components to them, and later calls switch those widgets for the default view, the current-turn
 * marker, the skill icon and the status text. Battle statuses are cached per status in
 * applied_status (remaining turns) and extra_data_by_status (a ratio). apply_battle_status keeps
 * those two caches in step, and show_current_applied_status replays them onto the widgets, so the
 * panel can be rebuilt after show_default_ui hides everything. player_index, set by initialize, is
 * used to find the owning player when a stun ends.
 */
using UnityEngine;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;


public class CIngamePlayerInfoUI : MonoBehaviour
{
	private CSingleDiceInfoUI diceinfo_ui;
	private GameObject overcharge_ui = null;
	private UILabel overcharge_ratio;
	private CIngamePlayerStateUI state_info_ui;
	private CPlayerTeamColorUI team_mark;
	private CPlayerTeamColorUI team_mark_current_turn;
	private CSkillIconUI skill_icon;
	
	// temporary data for UI recovery
	private byte player_index = 0;
	private List<short> has_action_cards = null;
	/// <summary>
	/// Both dictionaries are keyed by the same statuses, and every add or remove in
	/// apply_battle_status touches both together.
	/// </summary>
	private Dictionary<BATTLE_PLAYER_STATUS, byte> applied_status = null;
	private Dictionary<BATTLE_PLAYER_STATUS, float> extra_data_by_status = null;


	void Awake()
	{
		diceinfo_ui = CGameUtility.find_in( this.gameObject, "char_dice_turn" ).AddComponent<CSingleDiceInfoUI>();
		overcharge_ui = CGameUtility.find_in( this.gameObject, "char_toll" );
		overcharge_ratio = CGameUtility.find_in( overcharge_ui, "char_overcharge_num" ).GetComponent<UILabel>();
		state_info_ui = CGameUtility.find_in( this.gameObject, "char_condition" ).AddComponent<CIngamePlayerStateUI>();
		team_mark = CGameUtility.find_in( this.gameObject, "char_position" ).AddComponent<CPlayerTeamColorUI>();
		team_mark_current_turn = CGameUtility.find_in( this.gameObject, "char_position_me" ).AddComponent<CPlayerTeamColorUI>();
		skill_icon = this.gameObject.AddComponent<CSkillIconUI>();

		has_action_cards = new List<short>();
		applied_status = new Dictionary<BATTLE_PLAYER_STATUS, byte>();
		extra_data_by_status = new Dictionary<BATTLE_PLAYER_STATUS, float>();
	}


	/// <summary>
	/// Clears the status caches so a reused panel shows no statuses left over from earlier; the
	/// action card list is left as it is.
	/// </summary>
	public void initialize( byte player_index, byte alliance_index )
	{
		this.player_index = player_index;
		applied_status.Clear();
		extra_data_by_status.Clear();
	}


	/// <summary>
	/// Hides every status widget and shows the plain team mark, then replays the cached statuses,
	/// so only those still held in applied_status come back on.
	/// </summary>
	public void show_default_ui( CPlayer player )
	{
		NGUITools.SetActive( overcharge_ui, false );
		NGUITools.SetActive( overcharge_ratio.gameObject, false );
		NGUITools.SetActive( state_info_ui.gameObject, false );
		diceinfo_ui.set_visible( false );
		skill_icon.set_visible( false );
		NGUITools.SetActive( team_mark_current_turn.gameObject, false );
		NGUITools.SetActive( team_mark.gameObject, true );
		team_mark.refresh( player.PlayerIndex, player.AllianceIndex );

		refresh_actioncard_slots();
		show_current_applied_status();
	}


	// ingame state
	public void refresh_current_turn( CPlayer player )
	{
		// Swaps the plain team mark for the current-turn mark; show_default_ui swaps them back.
		NGUITools.SetActive( team_mark_current_turn.gameObject, true );
		team_mark_current_turn.refresh( player.PlayerIndex, player.AllianceIndex );
		NGUITools.SetActive( team_mark.gameObject, false );
	}


	public void show_skill( CPlayer player )
	{
		skill_icon.set_visible( true );
		skill_icon.refresh( player.RefChar.skill, player );
	}


	public void hide_skill()
	{
		skill_icon.set_visible( false );
	}


	public void show_status( RefSystemMsg refsystem_msg )
	{
		// An empty text code hides the state widget instead of looking up a text entry.
		if( refsystem_msg.status_text_code.Length <= 0 )
		{
			NGUITools.SetActive( state_info_ui.gameObject, false );
			return;
		}

		NGUITools.SetActive( state_info_ui.gameObject, true );
		state_info_ui.set_status( refsystem_msg );
	}


	public void hide_status()
	{
		NGUITools.SetActive( state_info_ui.gameObject, false );
	}


	/// <summary>
	/// A remain_turn of zero drops the status from both caches and undoes its effect, while any
	/// other value adds or overwrites it. No widget is updated here; the change appears on the next
	/// show_current_applied_status or show_default_ui.
	/// </summary>
	public void apply_battle_status( BATTLE_PLAYER_STATUS status, byte remain_turn, float ratio )
	{
		if( remain_turn <= 0 )
		{
			applied_status.Remove( status );
			extra_data_by_status.Remove( status );
			hide_applied_status( status );
			return;
		}

		// For a new status the values are added and then assigned again with the same values. For
		// an existing one only the indexer runs, so a second call such as (OVERCHARGE, 3, 1.5f)
		// replaces the earlier turn count and ratio.
		if( applied_status.ContainsKey(status) == false )
		{
			applied_status.Add( status, remain_turn );
			extra_data_by_status.Add( status, ratio );
		}

		applied_status[ status ] = remain_turn;
		extra_data_by_status[ status ] = ratio;
	}


	private void hide_applied_status( BATTLE_PLAYER_STATUS status )
	{
		switch( status )
		{
		case BATTLE_PLAYER_STATUS.STUN:
			{
				// Only a stun has an effect to undo here: the owning player's stun effect stops,
				// its animations are unlocked and it returns to idle.
				CPlayer owner = CSingleton<CPlayerManager>.Instance.get_player( player_index );
				owner.stop_animation_effect( ANIMATION_TYPE.SKILL_HIT_STUN );
				owner.unlock_available_animations();
				owner.play_animation( ANIMATION_TYPE.IDLE );
			}
			break;
		}
	}


	public void show_current_applied_status()
	{
		foreach( var state in applied_status )
		{
			switch( state.Key )
			{
			case BATTLE_PLAYER_STATUS.OVERCHARGE:
				NGUITools.SetActive( overcharge_ui, true );
				NGUITools.SetActive( overcharge_ratio.gameObject, true );

				if( extra_data_by_status.ContainsKey(state.Key) )
				{
					float ratio = extra_data_by_status[state.Key];
					// When has_dec_point reports a fractional part, the ratio is shown with one
					// decimal, such as "x1.5"; otherwise the default formatting is used, such as
					// "x2".
					if( CMirotraHelper.has_dec_point(ratio) )
					{
						overcharge_ratio.text = string.Format( "x{0:F1}", ratio );
					}
					else
					{
						overcharge_ratio.text = string.Format( "x{0}", ratio );
					}
				}
				break;

			case BATTLE_PLAYER_STATUS.ONE_DICE:
				// For ONE_DICE the cached byte is the remaining-turn count shown on the dice
				// widget.
				diceinfo_ui.set_turn_number( state.Value );
				diceinfo_ui.set_visible( true );
				break;

			case BATTLE_PLAYER_STATUS.INTO_BLACKHOLE:
				NGUITools.SetActive( state_info_ui.gameObject, true );
				// The blackhole system message supplies the text format that set_remain_turn fills
				// with the remaining turns.
				state_info_ui.set_remain_turn( CSingletonMonobehaviour<CGameReferences>.Instance.ref_system_msg[GAME_STATUS.BLACKHOLE], state.Value );
				break;
			}
		}
	}


	private void refresh_actioncard_slots()
	{

	}


	public void set_actioncards( List<short> cards )
	{
		// Copies the caller's list element by element, so later changes to the caller's list don't
		// reach has_action_cards.
		has_action_cards.Clear();
		cards.ForEach( (obj) =>
			{
				has_action_cards.Add( obj );
			});
	}


	public void show_actioncard_choice_result( List<short> cards )
	{

	}


	public void remove_actioncard( short card_id )
	{

	}
}
