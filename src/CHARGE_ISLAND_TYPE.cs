/// <summary>
/// Two byte-sized values: CHARGE at 0 and NO_CHARGE at 1.
/// </summary>
public enum CHARGE_ISLAND_TYPE : byte {
    CHARGE = 0,
    NO_CHARGE = 1,
}
