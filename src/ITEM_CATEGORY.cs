/// <summary>
/// Byte-backed item categories; CREDIT_CARD is a second name for CREDITCARD, so both equal 2.
/// </summary>
public enum ITEM_CATEGORY : byte {
    NONE = 0,
    CHARACTER = 1,
    CREDITCARD = 2,
    CREDITCARD_PACK = 3,
    CREDIT_CARD = CREDITCARD,
    DICE = 4,
    EMOTICON = 5,
    GAME_MONEY = 6,
    JEWEL = 7,
}
