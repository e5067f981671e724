/// <summary>
/// Four byte-sized statuses a battle player can carry, one value each.
/// </summary>
public enum BATTLE_PLAYER_STATUS : byte {
    INTO_BLACKHOLE = 0,
    ONE_DICE = 1,
    OVERCHARGE = 2,
    STUN = 3,
}
