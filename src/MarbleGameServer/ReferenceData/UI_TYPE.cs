/*
 * Sixteen int UI types numbered 0 to 15, mixing backgrounds and materials; NONE is 15, not 0, so
 * default(UI_TYPE) is PLAYER_INFO_BG.
 */
namespace MarbleGameServer.ReferenceData {
    public enum UI_TYPE : int {
        PLAYER_INFO_BG = 0,
        SKILL_CUTIN_BG = 1,
        CHAIN_CITY_MATERIAL = 2,
        PLAYER_POINT_BG = 3,
        MISSION_BG = 4,
        SKILL_EFFECT_PYRAMID = 5,
        PLAYER_POINT_STATUS_BG = 6,
        BUILDING_MATERIAL = 7,
        CHAR_CARD_GRADE_BG = 8,
        CHAR_FACE_BG = 9,
        RANK_BG = 10,
        SKILL_BG = 11,
        SKILL_BG_SMALL = 12,
        MONEY_FLUCTUATE_BG = 13,
        TEAM_COLOR_BG = 14,
        NONE = 15,
    }
}
