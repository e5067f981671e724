/// <summary>
/// Short-backed user states from OFFLINE 0 to NONE 4, so NONE is not the default.
/// </summary>
public enum USER_DB_STATE : short {
    OFFLINE = 0,
    IN_LOGINSERVER = 1,
    IN_GAMESERVER = 2,
    AI_PLAYING = 3,
    NONE = 4,
}
