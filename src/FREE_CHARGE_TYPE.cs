/// <summary>
/// Byte-backed ways to charge for free; FREE_CHARGE is zero, the default.
/// </summary>
public enum FREE_CHARGE_TYPE : byte {
    FREE_CHARGE = 0,
    SOCIAL_FACEBOOK = 1,
    SOCIAL_GOOGLE_PLUS = 2,
}
