/// <summary>
/// Byte-backed event kinds with no named members; any value is produced only by a cast.
/// </summary>
public enum GAME_EVENT_TYPE : byte {
}
