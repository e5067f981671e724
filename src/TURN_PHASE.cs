/// <summary>
/// A byte-sized enum with one member, SPELLCARD_READ, valued 0.
/// </summary>
public enum TURN_PHASE : byte {
    SPELLCARD_READ = 0,
}
