/// <summary>
/// Byte dice states, from NOT_EXIST at 0 through MAX_LEVEL at 3.
/// </summary>
public enum USER_DICE_STATE : byte {
    NOT_EXIST = 0,
    NOT_ENOUGH_MONEY_TO_LEVELUP = 1,
    LEVELUP_NOW = 2,
    MAX_LEVEL = 3,
}
