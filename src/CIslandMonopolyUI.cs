/*
 * Popup that names a player on a team-colored background. The static show makes the popup visible,
 * looks up the player's nickname by index and refreshes the popup's own component with it.
 */
using UnityEngine;
using MarbleGameServer;
using MarbleGameServer.ReferenceData;


public class CIslandMonopolyUI : MonoBehaviour
{
	private UILabel nickname_ui;
	private UISprite img_bg;


	void Awake()
	{
		GameObject board_obj = CGameUtility.find_in( this.gameObject, "GameObject" );

		nickname_ui = CGameUtility.find_in( board_obj, "slot_user_nickname" ).GetComponent<UILabel>();
		img_bg = CGameUtility.find_in( board_obj, "bg01" ).GetComponent<UISprite>();
	}


	public void refresh( string nickname, byte player_index, byte alliance_index )
	{
		// The background sprite is picked per player and alliance from the team color table, and
		// MakePixelPerfect then resizes the sprite to the new image.
		img_bg.spriteName = RefTeamColorUI.find_teamcolor_ui( UI_TYPE.PLAYER_INFO_BG, player_index, alliance_index ).resource;
		img_bg.MakePixelPerfect();
		nickname_ui.text = nickname;
	}


	public static void show( byte player_index, byte alliance_index )
	{
		CUIManager.get_uimanager().set_visible( UISTATE.POPUP_ISLAND_MONOPOLY, true );
		string nickname = CSingleton<CPlayerManager>.Instance.get_player(player_index).Nickname;
		CUIManager.get_uimanager().get_object( UISTATE.POPUP_ISLAND_MONOPOLY ).GetComponent<CIslandMonopolyUI>().refresh( nickname, player_index, alliance_index );
	}
}
