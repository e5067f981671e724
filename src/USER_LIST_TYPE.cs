/// <summary>
/// User list type as int: FRIEND is 0, INVITATION is 1.
/// </summary>
public enum USER_LIST_TYPE : int {
    FRIEND = 0,
    INVITATION = 1,
}
