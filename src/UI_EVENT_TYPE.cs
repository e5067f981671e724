/// <summary>
/// Byte UI event types start at 1, so 0 has no name.
/// </summary>
public enum UI_EVENT_TYPE : byte {
    SKIP_ROLL_DICE = 1,
    NOTICE_BOARD_STUN = 2,
}
