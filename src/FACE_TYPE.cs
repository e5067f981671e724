/// <summary>
/// Byte-backed face types; happy is zero, so it is the default value.
/// </summary>
public enum FACE_TYPE : byte {
    happy = 0,
    normal = 1,
}
