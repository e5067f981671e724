/// <summary>
/// Byte-sized cheat codes; the one member is ROLL_FIXED_DICE_REQ at 0.
/// </summary>
public enum CHEAT_COMMAND_TYPE : byte {
    ROLL_FIXED_DICE_REQ = 0,
}
