/*
 * Dice control as int; NONE is 2, not 0, so default(DICECONTROL_TYPE) is NORMAL.
 */
namespace MarbleGameServer.ReferenceData {
    public enum DICECONTROL_TYPE : int {
        NORMAL = 0,
        ACCURACY = 1,
        NONE = 2,
    }
}
