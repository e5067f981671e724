/// <summary>
/// Byte-backed feeling with the single member HAPPY, which is also the default.
/// </summary>
public enum FEELING : byte {
    HAPPY = 0,
}
