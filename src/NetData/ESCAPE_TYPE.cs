/*
 * Byte codes in NetData: PAY_GAME_MONEY is 0, DICE_DOUBLE is 1.
 */
namespace NetData {
    public enum ESCAPE_TYPE : byte {
        PAY_GAME_MONEY = 0,
        DICE_DOUBLE = 1,
    }
}
