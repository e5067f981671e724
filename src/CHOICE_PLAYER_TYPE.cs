/// <summary>
/// Byte-sized codes: CHANGE_EACH_OTHER at 0 and FORCE_MOVE_TO at 1.
/// </summary>
public enum CHOICE_PLAYER_TYPE : byte {
    CHANGE_EACH_OTHER = 0,
    FORCE_MOVE_TO = 1,
}
