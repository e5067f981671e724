/*
 * Byte apply points: NONE is 0, then after begin phase, before and after the dice roll.
 */
namespace MarbleGameServer.ReferenceData {
    public enum APPLY_POINT_TYPE : byte {
        NONE = 0,
        AFTER_BEGIN_PHASE = 1,
        BEFORE_ROLL_DICE = 2,
        AFTER_ROLL_DICE = 3,
    }
}
