/// <summary>
/// Byte-backed kinds of gacha result opening; JEWEL_GACHA is zero, the default.
/// </summary>
public enum GACHA_RESULT_OPENNING_TYPE : byte {
    JEWEL_GACHA = 0,
    MAIL_BOX_COUPON = 1,
}
