/*
 * Renders one row of a ranking list and lets the player start a friend battle from it. Awake looks
 * up the row's child widgets and attaches photo, flag, heart and lazy-download components; it must
 * run before refresh, which reads those cached references. refresh copies a CRankingSlotData into
 * the widgets and decides which badges and buttons show. The data it stores in slot_data is later
 * read by on_friend_battle and is_same.
 */
using UnityEngine;

public class CRankingSlot : CScrollItemSlot
{
	/// <summary>
	/// Rank is compared as a string, so only the exact text "1" gets the crown; "01" would show as
	/// a plain number.
	/// </summary>
	private static readonly string FIRST_RANKER = "1";
	
	UILabel num_gamemoney;
	UILabel num_grade;
	UILabel user_name;
	CWebImage user_photo;
	UITexture user_texture;
	
	GameObject img_crown;
	CRankingSlotData slot_data;
	
	CUserFlagUI flag_ui;
	UILabel level_ui;

	GameObject img_me;
	GameObject button_vs;

	GameObject img_lv;
	GameObject img_rp;
	GameObject img_rest;

	CLazyWebImageDownloader lazy_downloader;
	
	void Awake()
	{
		num_gamemoney		= CGameUtility.find_in( gameObject, "num_gamemoney" ).GetComponent<UILabel>();
		num_grade			= CGameUtility.find_in( gameObject, "num_grade" ).GetComponent<UILabel>();
		user_name			= CGameUtility.find_in( gameObject, "user_name" ).GetComponent<UILabel>();
		
		// The photo component is added at runtime rather than found in the hierarchy, and is
		// handed to the lazy downloader together with the texture.
		user_photo			= gameObject.AddComponent<CWebImage>();
		user_texture		= CGameUtility.find_in( gameObject, "user_photo001" ).GetComponent<UITexture>();
		
		img_crown			= CGameUtility.find_in( gameObject, "img_crown" );
		
		flag_ui 			= gameObject.AddComponent<CUserFlagUI>();
		
		level_ui 			= CGameUtility.find_in( gameObject, "num_lv" ).GetComponent<UILabel>();
		
		img_lv				= CGameUtility.find_in( gameObject, "img_lv" );
		img_rp				= CGameUtility.find_in( gameObject, "img_rp" );
		img_rest			= CGameUtility.find_in( gameObject, "img_rest" );
		
		// The heart component is attached only when the row has a heart button; refresh,
		// refresh_self and turnon_heart_effect look it up again and skip it when absent.
		GameObject like_button = CGameUtility.find_in( gameObject, "Button_heart" );
		if ( like_button != null )
			gameObject.AddComponent<CHeartInFriendSlotUI>();
			
		button_vs 			= CGameUtility.find_in( gameObject, "Button_vs" );
		// The handler is passed by its name as a string, so renaming on_friend_battle would break
		// the button.
		CGameUtility.add_button_event(button_vs, gameObject, "on_friend_battle");
		
		img_me				= CGameUtility.find_in( gameObject, "img_me" );
		
		lazy_downloader 	= gameObject.AddComponent<CLazyWebImageDownloader>();
	}

	/// <summary>
	/// Reads the user id and name that the last refresh stored.
	/// </summary>
	void on_friend_battle()
	{
		CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_friend_battle_req( slot_data.user_id , slot_data.user_name , REQUEST_FRIEND_BATTLE_SUBTYPE.CHECK_AVAILABLE_PLAY );
	}
	
	public override void refresh( CRankingSlotData rank )
	{
		slot_data				= rank;

		user_name.text			= rank.user_name;

		num_gamemoney.text		= rank.score_int.ToString();
		lazy_downloader.refresh( user_texture, user_photo, rank.profile_image_url );
		
		if( rank.rank == FIRST_RANKER )
		{
			NGUITools.SetActive(img_crown, true);
			NGUITools.SetActive(num_grade.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(img_crown, false);
			NGUITools.SetActive(num_grade.gameObject, true);
		}
		// The number is written even when the crown hides it, so the label is already correct if a
		// later refresh shows it.
		num_grade.text = rank.rank;
		
		CHeartInFriendSlotUI like_button_	= gameObject.GetComponent<CHeartInFriendSlotUI>();
		if( like_button_ != null )
		 	like_button_.refresh( rank );

		flag_ui.refresh			( rank.user_id );
		flag_ui.set_visible		( true );

		level_ui.text			= rank.level.ToString();

		// The owner's own row shows the "me" marker instead of the battle button.
		if( CSingleton<CUserManager>.Instance.Owner.account_id == rank.user_id )
		{
			NGUITools.SetActive( img_me,		true );
			NGUITools.SetActive( button_vs,		false );
		}
		else
		{
			NGUITools.SetActive( img_me,		false );
			NGUITools.SetActive( button_vs,		true );
		}

		// A row with score 0 or less and level 1 or less counts as inactive; for example score 0,
		// level 1 hides level and score and shows img_rest. This block runs after the owner check
		// and decides the final state of button_vs. The else branch repeats the owner rule,
		// because reused rows must undo a previous inactive state.
		if( rank.score_int <= 0 && rank.level <= 1 )
		{
			NGUITools.SetActive( img_lv, false );
			NGUITools.SetActive( img_rp, false );
			NGUITools.SetActive( level_ui.gameObject, false );
			NGUITools.SetActive( num_gamemoney.gameObject, false );

			NGUITools.SetActive( img_rest, true );

			NGUITools.SetActive( button_vs, false );
		}
		else
		{
			NGUITools.SetActive( img_lv, true );
			NGUITools.SetActive( img_rp, true );
			NGUITools.SetActive( level_ui.gameObject, true );
			NGUITools.SetActive( num_gamemoney.gameObject, true );


			NGUITools.SetActive( img_rest, false );

			NGUITools.SetActive( button_vs, CSingleton<CUserManager>.Instance.Owner.account_id != rank.user_id );
		}
	}

	/// <summary>
	/// Only the heart button is redrawn; the row data stays as the last refresh set it.
	/// </summary>
	public override void refresh_self()
	{
		CHeartInFriendSlotUI like_button_	= gameObject.GetComponent<CHeartInFriendSlotUI>();
		if( like_button_ != null )
			like_button_.refresh_action_button();
	}
	
	/// <summary>
	/// Matches against the user id from the most recent refresh.
	/// </summary>
	public bool is_same( string user_key )
	{
		return ( slot_data.user_id == user_key );
	}

	public void turnon_heart_effect()
	{
		CHeartInFriendSlotUI like_button_	= gameObject.GetComponent<CHeartInFriendSlotUI>();
		
		if( like_button_ != null )
			like_button_.turnon_heart_effect();
	}

	/// <summary>
	/// These members are required by the abstract base; ranking rows do nothing on purchase or
	/// initialize.
	/// </summary>
	public override void on_purchase(){}
	public override void initialize(){}

}
