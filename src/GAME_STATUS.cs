/// <summary>
/// Byte-backed game status; BLACKHOLE, the only member, is zero and the default.
/// </summary>
public enum GAME_STATUS : byte {
    BLACKHOLE = 0,
}
