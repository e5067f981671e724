/// <summary>
/// Byte-backed mail sender kinds; FRIEND is zero, the default.
/// </summary>
public enum MAIL_SENDER_TYPE : byte {
    FRIEND = 0,
    FRIEND_FOR_BATTLE = 1,
    GM = 2,
}
