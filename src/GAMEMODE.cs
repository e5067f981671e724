/// <summary>
/// Byte-backed game modes; MULTI is zero, so it is the default.
/// </summary>
public enum GAMEMODE : byte {
    MULTI = 0,
    SINGLE = 1,
}
