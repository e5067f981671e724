/*
 * Byte special skills: NONE is 0, then six kinds numbered 1 to 6.
 */
namespace MarbleGameServer.ReferenceData {
    public enum SPECIAL_SKILL_TYPE : byte {
        NONE = 0,
        COOL_DOWN = 1,
        DICE_REGEN = 2,
        ACARD_REGEN = 3,
        START_BOOSTER = 4,
        TOLL_FREE = 5,
        COST_DC = 6,
    }
}
