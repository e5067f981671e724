/// <summary>
/// Two byte-sized kinds of battle participant: a common user or a friend.
/// </summary>
public enum BATTLE_PEOPLE_TYPE : byte {
    COMMON_USER = 0,
    FRIEND = 1,
}
