/// <summary>
/// Byte-based enum with no members, so any value cast to it has no name.
/// </summary>
public enum CITY_CHANGE_STEP : byte {
}
