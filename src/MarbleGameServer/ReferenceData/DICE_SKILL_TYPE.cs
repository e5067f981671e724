/*
 * Dice skill kinds as int: ODD 0, EVEN 1, RANGE 2.
 */
namespace MarbleGameServer.ReferenceData {
    public enum DICE_SKILL_TYPE : int {
        ODD = 0,
        EVEN = 1,
        RANGE = 2,
    }
}
