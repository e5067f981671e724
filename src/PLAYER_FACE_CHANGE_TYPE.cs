/// <summary>
/// A byte-backed enum with no members; only casts give it values.
/// </summary>
public enum PLAYER_FACE_CHANGE_TYPE : byte {
}
