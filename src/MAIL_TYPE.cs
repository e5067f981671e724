/// <summary>
/// Byte-backed mail kinds; CHARACTER_COUPON is zero, the default.
/// </summary>
public enum MAIL_TYPE : byte {
    CHARACTER_COUPON = 0,
    CURRENCY = 1,
    HEART = 2,
    ITEM = 3,
    JEWEL_COUPON = 4,
    REQUIRE_ITEM = 5,
}
