/// <summary>
/// A byte-sized enum with one member, VIBES, valued 0.
/// </summary>
public enum OPTION_TYPE : byte {
    VIBES = 0,
}
