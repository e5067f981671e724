/*
 * Sets this object's sprite to the team colour of a player and alliance, resized to the sprite's
 * own size.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

// 플레이어 / 팀 색 표시
public class CPlayerTeamColorUI : MonoBehaviour
{
    public void refresh(byte player_index, byte alliance_index)
    {
        UISprite mark = gameObject.GetComponent<UISprite>();
        mark.spriteName = RefTeamColorUI.find_teamcolor_ui(UI_TYPE.TEAM_COLOR_BG, player_index, alliance_index).resource;
        mark.MakePixelPerfect();
    }
}
