/*
 * Five int effect types; None is 0 and the rest run 1 to 4.
 */
namespace MarbleGameServer.ReferenceData {
    public enum EFFECT_TYPE : int {
        None = 0,
        PlusNo = 1,
        AddDice = 2,
        PassBomb = 3,
        Protect = 4,
    }
}
