/*
 * Eight byte-backed character stats numbered 1 to 8; no member is 0, so default(CHARACTER_STAT)
 * matches no name.
 */
namespace MarbleGameServer.Character {
    public enum CHARACTER_STAT : byte {
        DISCOUNT_TAX = 1,
        INCREASE_SALARY = 2,
        DISCOUNT_BUILD_COST = 3,
        DISCOUNT_TOLLCOST = 4,
        INCREASE_TOLLCOST = 5,
        INCREASE_BEGIN_MONEY = 6,
        DICE_CONTROL = 7,
        DICE_ACCURACY = 8,
    }
}
