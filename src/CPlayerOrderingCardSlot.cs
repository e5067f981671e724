/*
 * Drives one selectable card in the player-ordering popup. Awake caches the card's child widgets,
 * its start animation clip and its starting local position. A touch is accepted only in the START
 * state: it calls the popup's enable_slots_collider with false and sends this slot's index as the
 * player's choice. The slot is then filled in by selected, marked by on_determine, and slid toward
 * a player's board slot by move. play(START) undoes all of that for the next round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CPlayerOrderingCardSlot : MonoBehaviour
{
	public enum STATE : int
	{
		START = 0,
		SELECTED,
		DETERMINE,
	};

	UISlicedSprite bg;
	UISprite determine_icon;
	GameObject determine_effect;
	/// <summary>
	/// Set from outside by refresh_slot_index; on_touch sends it and is_same compares against it.
	/// </summary>
	byte slot_index;

	Animation card_animation;
	/// <summary>
	/// Maps each state to a clip name, but only the START clip is ever played here.
	/// </summary>
	Dictionary<STATE, string> state_animations;
	STATE current_state;
	/// <summary>
	/// Captured once in Awake so that play(START) can put the card back after move has tweened it
	/// away.
	/// </summary>
	Vector3 initial_position;
	GameObject card_parent;
	UISprite bg_back;
	UISprite img_bg;
	UISprite img_char;
	UILabel nickname;

	void Awake( )
	{
		card_parent = CGameUtility.find_in( gameObject, "card" );
		card_animation = card_parent.animation;
		state_animations = new Dictionary<STATE, string>( );
		state_animations.Add( STATE.START, "t_card_ani01" );
		state_animations.Add( STATE.SELECTED, "t_card_ani02" );
		state_animations.Add( STATE.DETERMINE, "t_card_ani03" );
		bg = CGameUtility.find_in( card_parent, "bg01" ).GetComponent<UISlicedSprite>( );
		determine_icon = CGameUtility.find_in( card_parent, "img_03" ).GetComponent<UISprite>( );
		determine_effect = CGameUtility.find_in( card_parent, "img_03_ef" );
		CGameUtility.add_button_event( gameObject, gameObject, "on_touch" );

		current_state = STATE.START;
		initial_position = gameObject.transform.localPosition;

		img_bg = CGameUtility.find_in( card_parent, "img_bg" ).GetComponent<UISprite>( );
		img_char = CGameUtility.find_in( card_parent, "img_char" ).GetComponent<UISprite>( );
		nickname = CGameUtility.find_in( card_parent, "slot_user_nickname" ).GetComponent<UILabel>( );
		// bg_back is looked up under the parent rather than under the card, so the parent must
		// already contain it when Awake runs.
		bg_back = CGameUtility.find_in( transform.parent.gameObject, "bg_back" ).GetComponent<UISprite>( );
	}

	void on_touch( )
	{
		// play sets current_state, so after play(DETERMINE) this slot ignores further touches
		// until play(START).
		if ( current_state != STATE.START )
			return;

		CPopupIngameTurnCard popup = CUIManager.get_uimanager( ).get_object( UISTATE.POPUP_INGAME_TURN_CARD ).GetComponent<CPopupIngameTurnCard>( );
		// Colliders are turned off before the choice is sent, so a second tap cannot send another
		// pick.
		popup.enable_slots_collider( false );

		CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_choice_ordering_player_card( slot_index );
	}

	public void refresh_slot_index( byte slot_index )
	{
		this.slot_index = slot_index;
	}

	void reset( )
	{
		bg.spriteName = "ms_button_red";
		bg.MakePixelPerfect( );

		img_bg.spriteName = "ms_pointer_gray";
		img_bg.MakePixelPerfect( );

		NGUITools.SetActive( img_char.gameObject, false );
		NGUITools.SetActive( nickname.gameObject, false );
	}

	public void play( STATE state )
	{
		// The state is stored even for SELECTED and DETERMINE, which do nothing else here;
		// on_touch reads it.
		current_state = state;
		switch ( state )
		{
		case STATE.START:
			NGUITools.SetActive( gameObject, true );	// closed or moved in the last battle
			gameObject.transform.localPosition = initial_position;
			// Passing true includes inactive children, so widgets hidden by move or on_determine
			// come back before reset hides the character image and nickname again.
			Transform[] transforms = card_parent.transform.GetComponentsInChildren<Transform>( true );
			foreach ( Transform t in transforms )
			{
				NGUITools.SetActive( t.gameObject, true );
			}
			reset( );
			// Restores full alpha after the fade that move applies.
			Color col = bg_back.color;
			col.a = 1.0f;
			bg_back.color = col;

			NGUITools.SetActive( determine_icon.gameObject, false );
			NGUITools.SetActive( determine_effect, false );
			// Stop first so the start clip replays from its beginning.
			card_animation.Stop( );
			card_animation.Play( state_animations[ state ] );
			break;
		case STATE.SELECTED:
			break;
		case STATE.DETERMINE:
			break;
		}
	}
	public void selected( byte player_index )
	{
		bg.spriteName = "ms_button_gray";
		NGUITools.SetActive( img_char.gameObject, true );
		NGUITools.SetActive( nickname.gameObject, true );

		CPlayer player = CSingleton<CPlayerManager>.Instance.get_player( player_index ); ;
		img_char.spriteName = string.Format( "ms_{0}_in", player.RefChar.resource );
		img_char.MakePixelPerfect( );
		nickname.text = player.Nickname;

		// The pointer is red for the local player and gold for everyone else.
		bool is_me = CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.is_me( player_index );
		if ( is_me )
		{
			img_bg.spriteName = "ms_pointer_red";
			img_bg.MakePixelPerfect( );
		}
		else
		{
			img_bg.spriteName = "ms_pointer_gold";
			img_bg.MakePixelPerfect( );
		}

		bg.MakePixelPerfect( );
	}

	public void on_determine( )
	{
		NGUITools.SetActive( determine_icon.gameObject, true );
		NGUITools.SetActive( determine_effect, true );
		NGUITools.SetActive( bg.gameObject, false );
		play( STATE.DETERMINE );
	}

	public void move( byte target_player_index, float duration )
	{
		NGUITools.SetActive( bg.gameObject, false );
		NGUITools.SetActive( nickname.gameObject, false );
		NGUITools.SetActive( img_char.gameObject, false );
		NGUITools.SetActive( img_bg.gameObject, false );

		CPlayer player = CSingleton<CPlayerManager>.Instance.get_player( target_player_index );
		// The target is the parent of the board slot at the player's ui_slot_index, not the slot
		// itself.
		CBattlePlayerSlot slot = CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.player_slots[ player.ui_slot_index ];

		Vector3 start_position = gameObject.transform.localPosition;
		Vector3 to_position = slot.transform.parent.localPosition;

		gameObject.transform.localPosition = start_position;
		Hashtable param = new Hashtable( );
		param.Add( "from", start_position );
		param.Add( "to", to_position );
		param.Add( "easetype", iTween.EaseType.easeOutExpo );
		param.Add( "onupdate", "itween_update" );
		param.Add( "time", duration );

		// Both tweens share the same duration and easing. iTween calls the onupdate methods by
		// name, so itween_update and itween_update_fade must keep those names.
		iTween.ValueTo( gameObject, param );

		Hashtable fade_param = new Hashtable( );
		fade_param.Add( "from", 1.0f );
		fade_param.Add( "to", 0f );
		fade_param.Add( "easetype", iTween.EaseType.easeOutExpo );
		fade_param.Add( "onupdate", "itween_update_fade" );
		fade_param.Add( "time", duration );

		iTween.ValueTo( gameObject, fade_param );
	}

	void itween_update( Vector3 pos )
	{
		gameObject.transform.localPosition = pos;
	}

	void itween_update_fade( float val )
	{
		Color col = bg_back.color;
		col.a = val;
		// Applies the fade value from the tween, which runs from 1 to 0.
		bg_back.color = col;
	}

	public void close( )
	{
		// Only deactivates the card; play(START) activates it again.
		NGUITools.SetActive( gameObject, false );
	}

	public bool is_same( byte slot_index )
	{
		return this.slot_index == slot_index;
	}
}
