/// <summary>
/// Byte-backed dice states; FINISH is zero, so it is the default value.
/// </summary>
public enum DICE_STATE : byte {
    FINISH = 0,
    READY = 1,
    ROLLING = 2,
}
