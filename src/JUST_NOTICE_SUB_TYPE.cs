/// <summary>
/// Byte-backed notice subtypes; PLAYER is zero, the default.
/// </summary>
public enum JUST_NOTICE_SUB_TYPE : byte {
    PLAYER = 0,
    PLAYER_INFO = 1,
}
