/*
 * The social ranking screen has three tabs: accumulated gain and best gain, each with a friends
 * list and a world list, and a national ranking panel. Rankings are addressed by index: 0 and 1
 * are the friends and world lists for accumulated gain, and 2 and 3 are the same lists for best
 * gain. Tab buttons set rank_type and request a load from CRankingDataManager. refresh_on_finished
 * and refresh_on_finished_all then fill whichever lists match the current tab, and
 * set_visible_rank_ui switches between the list controls and the national panel.
 */
using MarbleGameServer;
using UnityEngine;
using System.Collections.Generic;

using MarbleGameServer.ReferenceData;

public class CSocialRankUI : MonoBehaviour {
	public enum RANK_TYPE: int {
		ACCUM_RANK = 0,
		BEST_GAIN_RANK,
		NATIONAL_WORLD_RANK
	};

	public RANK_TYPE rank_type { get; private set; }

	private CRankingListUI friends_rank, world_rank;

	private UILabel friend_title_ui, world_title_ui;

	/// <summary>
	/// Holds the objects shown only on the accumulated and best-gain tabs and hidden on the
	/// national tab. The list is filled in initialize.
	/// </summary>
	List<GameObject> only_show_social_rank_type;
	CNationalRankUI national_rank_ui;
	CScrollListCommon band_list;

	private void Awake() {
		var back_command = gameObject.AddComponent<CHomeButtonHandler>();

		UIButtonMessage msg = null;
		// Each UIButtonMessage sends the named method to this GameObject when its child button is
		// clicked. The private handlers below are found by name, so they must keep these names.
		msg = CGameUtility.find_in(gameObject, "Button_weekly").AddComponent<UIButtonMessage>();
		msg.target = gameObject;
		msg.functionName = "on_accum_gain_ranking";

		msg = CGameUtility.find_in(gameObject, "Button_total").AddComponent<UIButtonMessage>();
		msg.target = gameObject;
		msg.functionName = "on_best_gain_ranking";

		msg = CGameUtility.find_in(gameObject, "Button_world").AddComponent<UIButtonMessage>();
		msg.target = gameObject;
		msg.functionName = "on_button_national";

		msg = CGameUtility.find_in(gameObject, "button_friend_invite_left").AddComponent<UIButtonMessage>();
		msg.target = gameObject;
		msg.functionName = "on_friend_prev";

		msg = CGameUtility.find_in(gameObject, "button_friend_invite_right").AddComponent<UIButtonMessage>();
		msg.target = gameObject;
		msg.functionName = "on_friend_next";

		msg = CGameUtility.find_in(gameObject, "button_world_leaderboard_left").AddComponent<UIButtonMessage>();
		msg.target = gameObject;
		msg.functionName = "on_world_prev";

		msg = CGameUtility.find_in(gameObject, "button_world_leaderboard_right").AddComponent<UIButtonMessage>();
		msg.target = gameObject;
		msg.functionName = "on_world_next";

		msg = CGameUtility.find_in(gameObject, "button_world_leaderboard").AddComponent<UIButtonMessage>();
		msg.target = gameObject;
		msg.functionName = "on_leaderboard";

		// Two CRankingListUI components live on the same GameObject; they differ only in the panel
		// names passed to initialize.
		friends_rank = gameObject.AddComponent<CRankingListUI>();
		world_rank = gameObject.AddComponent<CRankingListUI>();

		friends_rank.initialize<CRankingSlot>("panel_friend_list", "Panel_scroll_area_friend_list", "button_user_", "button_friend_me" );
		world_rank.initialize<CRankingSlot>("panel_world_list", "Panel_scroll_area_world_list", "button_user_", "button_world_me" );

		friend_title_ui = CGameUtility.find_in(gameObject, "Label_friend").GetComponent<UILabel>();
		world_title_ui = CGameUtility.find_in(gameObject, "Label_world").GetComponent<UILabel>();

		national_rank_ui = gameObject.AddComponent<CNationalRankUI>();

		// the owner's bands, each opening its members; the members' band slot opens the invitation list, and back
		band_list = gameObject.AddComponent<CScrollListCommon>();
		band_list.initialize<CBandRankSlotUI>("panel_band_list", "Panel_scroll_area_band_list", 1, "button_band_");
		CBandUserListUI band_users = CUIManager.get_uimanager().get_object(UISTATE.BAND_USER_LIST_UI).GetComponent<CBandUserListUI>();
		band_users.initialize_band_slot<CBandSlotInInviteUI>();
		band_users.initialize_user_slot<CRankingSlot>();
		CBandUserListUI band_invitees = CUIManager.get_uimanager().get_object(UISTATE.BAND_INVITE_USER_LIST_UI).GetComponent<CBandUserListUI>();
		band_invitees.initialize_band_slot<CBandRankSlotUI>();
		band_invitees.initialize_user_slot<CRankingSlot>();

		// initialize fills only_show_social_rank_type, which set_visible_rank_ui depends on.
		initialize();
	}

	public void enter_ui() {
		CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_MAIN_BAR).GetComponent<CUserinfoBarUI>().show();

		// Both lists stay hidden until a load finishes. The screen opens on the national tab,
		// whose title text is empty because refresh_ranking_title has no case for it.
		set_visible_slots(false);
		national_rank_ui.hide();
		rank_type  = RANK_TYPE.NATIONAL_WORLD_RANK;
		refresh_ranking_title(rank_type);
		// Requests ranking index 0 and the first national page. on_recv_national_rank later
		// applies the national tab's visibility.
		CSingletonMonobehaviour<CRankingDataManager>.Instance.load_one_ranking(0);
		CSingleton<CNationalRankManager>.Instance.first_rank_list_req();
		List<CBand> bands = CSingletonMonobehaviour<CBandManager>.Instance.bands;
		// Fills the band list with one item per band from CBandManager, passing bands[i] to the
		// page for each index i.
		CSalesDeskMaker.make_common(band_list.scrolllist, bands.Count, 1, (page, i) => page.add_item(bands[i]));
	}

	private void refresh_ranking_title(RANK_TYPE type) {
		// Starts empty, so on the national tab both titles are cleared.
		string title_str = string.Empty;
		switch(type) {
		case RANK_TYPE.ACCUM_RANK:
			title_str = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["RANK_MONEYGAIN_TEXT"].text_format;
			break;
		case RANK_TYPE.BEST_GAIN_RANK:
			title_str = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["RANK_BESTWINNING_TEXT"].text_format;
			break;
		}
		friend_title_ui.text = title_str;
		world_title_ui.text = title_str;
	}

	private void set_visible_slots(bool flag) {
		friends_rank.set_visible(flag);
		world_rank.set_visible(flag);
	}

	private void refresh_friend_slots(byte rank_index) {
		friends_rank.refresh<CRankingSlot>(CSingletonMonobehaviour<CRankingDataManager>.Instance.get_current_page_rankings(rank_index), CSingletonMonobehaviour<CRankingDataManager>.Instance.rankings_me[rank_index], true);
	}

	private void refresh_world_slots(byte rank_index) {
		world_rank.refresh<CRankingSlot>(CSingletonMonobehaviour<CRankingDataManager>.Instance.get_current_page_rankings(rank_index), CSingletonMonobehaviour<CRankingDataManager>.Instance.rankings_me[rank_index], true);
	}


	public void refresh_on_finished(byte rank_index) {
		// Results that arrive while the screen is inactive are dropped.
		if(!gameObject.activeSelf) { return; }

		// A result is shown only if its index belongs to the current tab. For example, index 2
		// arriving while the accumulated tab is open changes nothing, and no result is shown on
		// the national tab.
		switch(rank_type) {
		case RANK_TYPE.ACCUM_RANK:
			if(rank_index == 0) {
				friends_rank.set_visible(true);
				refresh_friend_slots(rank_index);
			} else if(rank_index == 1) {
				world_rank.set_visible(true);
				refresh_world_slots(rank_index);
			}
			break;
		case RANK_TYPE.BEST_GAIN_RANK:
			if(rank_index == 2) {
				friends_rank.set_visible(true);
				refresh_friend_slots(rank_index);
			} else if(rank_index == 3) {
				world_rank.set_visible(true);
				refresh_world_slots(rank_index);
			}
			break;
		}
	}

	public void refresh_user() {
		friends_rank.refresh_user_slots();
		world_rank.refresh_user_slots();
	}

	public void refresh_on_finished_all() {
		if(!gameObject.activeSelf) { return; };

		// On the national tab, both lists are switched on here and then hidden again by
		// set_visible_rank_ui below.
		set_visible_slots(true);
		switch(rank_type) {
		case RANK_TYPE.ACCUM_RANK:
			refresh_friend_slots(0);
			refresh_world_slots(1);
			break;
		case RANK_TYPE.BEST_GAIN_RANK:
			refresh_friend_slots(2);
			refresh_world_slots(3);
			break;
		}
		set_visible_rank_ui(rank_type);
	}

	private void on_accum_gain_ranking() {
		rank_type = RANK_TYPE.ACCUM_RANK;
		refresh_ranking_title(rank_type);
		// Only index 0 is requested here; the world list (index 1) is filled when
		// refresh_on_finished or refresh_on_finished_all is called for it.
		CSingletonMonobehaviour<CRankingDataManager>.Instance.load_one_ranking(0);
	}
	private void on_best_gain_ranking() {
		rank_type = RANK_TYPE.BEST_GAIN_RANK;
		refresh_ranking_title(rank_type);
		CSingletonMonobehaviour<CRankingDataManager>.Instance.load_one_ranking(2);
	}

	private void on_button_national() {
		// No load is requested here, because the national data comes from the request made in
		// enter_ui; the list controls are hidden at once.
		rank_type  = RANK_TYPE.NATIONAL_WORLD_RANK;
		set_visible_rank_ui(rank_type);
	}

	public void on_recv_national_rank() {
		set_visible_rank_ui(rank_type);
	}

	private void show_rank(RANK_TYPE type) {
		// The title changes even when the loading check or the same-tab check below returns early.
		refresh_ranking_title(type);

		if(CSingletonMonobehaviour<CRankingDataManager>.Instance.ranking_state == CRankingDataManager.RANKING_STATE.LOADING) { return; }

		if(rank_type == type) { return ;}		// 같은 버튼 중복 입력 방지.
		rank_type = type;
		refresh_on_finished_all();
	}

	private void on_friend_prev() {
		// Paging uses the ranking index for the current tab and side. On the national tab,
		// get_ranking_index yields 0.
		CSingletonMonobehaviour<CRankingDataManager>.Instance.load_more_rankings(get_ranking_index(true), RANKING_PAGE_DIRECTION.PREV);
	}

	private void on_friend_next() {
		CSingletonMonobehaviour<CRankingDataManager>.Instance.load_more_rankings(get_ranking_index(true), RANKING_PAGE_DIRECTION.NEXT);
	}

	private void on_world_prev() {
		CSingletonMonobehaviour<CRankingDataManager>.Instance.load_more_rankings(get_ranking_index(false), RANKING_PAGE_DIRECTION.PREV);
	}

	private void on_world_next() {
		CSingletonMonobehaviour<CRankingDataManager>.Instance.load_more_rankings(get_ranking_index(false), RANKING_PAGE_DIRECTION.NEXT);
	}

	private void on_leaderboard() {
		switch(rank_type) {
		case RANK_TYPE.ACCUM_RANK:
			break;
		case RANK_TYPE.BEST_GAIN_RANK:
			break;
		}
	}

	/// <summary>
	/// Any tab other than the two gain tabs, including the national tab, falls through to index 0.
	/// </summary>
	private byte get_ranking_index(bool is_friend) {
		switch(rank_type) {
		case RANK_TYPE.ACCUM_RANK:
			return is_friend ? (byte)0 : (byte)1;
		case RANK_TYPE.BEST_GAIN_RANK:
			return is_friend ? (byte)2 : (byte)3;
		}

		return 0;
	}

	public void on_backbutton() {
		CUIManager.get_uimanager().goto_main();
	}

	private void initialize() {
		only_show_social_rank_type = new List<GameObject>();
		only_show_social_rank_type.Add(CGameUtility.find_in(gameObject, "button_friend_invite"));
		// Adding CSocialInviteButton here makes that component wire its own Button_heart child to
		// on_invite.
		only_show_social_rank_type[0].AddComponent<CSocialInviteButton>();
		only_show_social_rank_type.Add(CGameUtility.find_in(gameObject, "button_friend_invite_left"));
		only_show_social_rank_type.Add(CGameUtility.find_in(gameObject, "button_friend_invite_right"));

		only_show_social_rank_type.Add(CGameUtility.find_in(gameObject, "button_world_leaderboard"));
		only_show_social_rank_type.Add(CGameUtility.find_in(gameObject, "button_world_leaderboard_left"));
		only_show_social_rank_type.Add(CGameUtility.find_in(gameObject, "button_world_leaderboard_right"));

		only_show_social_rank_type.Add(CGameUtility.find_in(gameObject, "Label_friend"));
		only_show_social_rank_type.Add(CGameUtility.find_in(gameObject, "Label_world"));

		only_show_social_rank_type.Add(CGameUtility.find_in(gameObject, "type1"));
		only_show_social_rank_type.Add(CGameUtility.find_in(gameObject, "type2"));

		 
	}



	/// <summary>
	/// The parameter hides the rank_type property, so the value passed in is used, not the stored
	/// one.
	/// </summary>
	public void set_visible_rank_ui(RANK_TYPE rank_type) {
		switch(rank_type) {
		case RANK_TYPE.NATIONAL_WORLD_RANK:
			only_show_social_rank_type.ForEach((GameObject obj)=>		NGUITools.SetActive(obj, false));
			friends_rank.set_visible(false);
			world_rank.set_visible(false);
			national_rank_ui.refresh(true);
			break;

		default:
			// The default case does not show the friends and world lists again;
			// refresh_on_finished_all or refresh_on_finished does that.
			only_show_social_rank_type.ForEach((GameObject obj)=>		NGUITools.SetActive(obj, true));
			national_rank_ui.hide();
			break;
		}
		
	}
}
