/// <summary>
/// Byte codes with two members: MAILBOX is 0, FRIEND_BATTLE_MAILBOX is 1.
/// </summary>
public enum REQ_TYPE : byte {
    MAILBOX = 0,
    FRIEND_BATTLE_MAILBOX = 1,
}
