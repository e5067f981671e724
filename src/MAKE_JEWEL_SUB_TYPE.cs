/// <summary>
/// Byte-backed jewel-making subtypes; COOKING is zero, the default.
/// </summary>
public enum MAKE_JEWEL_SUB_TYPE : byte {
    COOKING = 0,
    GACHA = 1,
    GAME_RESULT_PRIZE_TO_MAILBOX = 2,
}
