/*
 * Fifteen byte skill types, MOVE_RANGE at 0 through PAYDAY at 14, followed by END at 15, the
 * highest value.
 */
namespace MarbleGameServer.ReferenceData {
    public enum SKILL_TYPE : byte {
        MOVE_RANGE = 0,
        DOWNGRADE = 1,
        DESTROY = 2,
        TOLLCOST = 3,
        ROBERRY = 4,
        GANG = 5,
        EXPLORE = 6,
        CHANGE = 7,
        UPPERCUT = 8,
        TYPHOON = 9,
        HOLYPLACE = 10,
        DESTROY_NOW = 11,
        GATEDESTROY = 12,
        SUMMONWIND = 13,
        PAYDAY = 14,
        END = 15,
    }
}
