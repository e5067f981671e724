/// <summary>
/// A byte-backed enum with no members; only casts give it values.
/// </summary>
public enum PLAYER_SLOT_STATE : byte {
}
