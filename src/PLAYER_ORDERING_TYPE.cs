/// <summary>
/// Byte codes: CARD_CHOSEN 0, TIMEOUT_REQ 1, RESULT 2, declared out of value order.
/// </summary>
public enum PLAYER_ORDERING_TYPE : byte {
    CARD_CHOSEN = 0,
    RESULT = 2,
    TIMEOUT_REQ = 1,
}
