/*
 * Fills the mission popup with the player's nickname and character image, plus the mission text on
 * success or an empty text on cancel.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

// 미션 성공 / 취소 팝업 (POPUP_INGAME_MISSION_SUCCESS, POPUP_INGAME_MISSION_CANCELED)
public class CIngameMissionPopup : MonoBehaviour
{
    private UILabel nickname_ui;
    private UISprite char_img;
    private UILabel mission_ui;

    void Awake()
    {
        nickname_ui = CGameUtility.find_in(gameObject, "slot_user_nickname").GetComponent<UILabel>();
        char_img = CGameUtility.find_in(gameObject, "img_char").GetComponent<UISprite>();
        mission_ui = CGameUtility.find_in(gameObject, "mission_detail").GetComponent<UILabel>();
    }

    public void refresh_on_success(CPlayer player, RefMission refmission)
    {
        refresh_player(player);
        mission_ui.text = refmission.text_mission;
    }

    public void refresh_on_cancel(CPlayer player)
    {
        refresh_player(player);
        mission_ui.text = string.Empty;
    }

    private void refresh_player(CPlayer player)
    {
        nickname_ui.text = player.Nickname;
        // Sprite names follow ms_<resource>_in, so a resource "abc" gives "ms_abc_in";
        // MakePixelPerfect then resizes the image to that sprite's native size.
        char_img.spriteName = string.Format("ms_{0}_in", player.RefChar.resource);
        char_img.MakePixelPerfect();
    }
}
