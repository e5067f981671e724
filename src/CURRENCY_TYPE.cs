/// <summary>
/// Byte-backed currencies; a charge reply carries one of them as a byte.
/// </summary>
public enum CURRENCY_TYPE : byte {
    CASH = 0,
    GAME_MONEY = 1,
    GAME_POINT = 2,
    GOLD = 3,
    HEART = 4,
    JEWEL = 5,
    MONEY = 6,
    RUBY = 7,
    STAR = 8,
}
