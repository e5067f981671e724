/// <summary>
/// Byte-sized enum with SMALL as its one value, 0.
/// </summary>
public enum CHARACTER_RESOURCE_TYPE : byte {
    SMALL = 0,
}
