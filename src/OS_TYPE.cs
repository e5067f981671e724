/// <summary>
/// Byte codes with two members: NONE is 0, ANDROID is 1.
/// </summary>
public enum OS_TYPE : byte {
    NONE = 0,
    ANDROID = 1,
}
