/// <summary>
/// Byte codes with two members: NONE is 0, INSOLVENCY is 1.
/// </summary>
public enum PLAYER_BATTLE_STATE : byte {
    NONE = 0,
    INSOLVENCY = 1,
}
