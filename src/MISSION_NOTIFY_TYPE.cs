/// <summary>
/// Byte-backed mission notification kinds; CANCELED is zero, the default.
/// </summary>
public enum MISSION_NOTIFY_TYPE : byte {
    CANCELED = 0,
    NOTICE = 1,
    REFRESH_PLAYER_STATE = 2,
    SUCCEEDED = 3,
}
