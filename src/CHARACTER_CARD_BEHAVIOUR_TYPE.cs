/// <summary>
/// Byte-sized codes for actions on a character card, 0 to 4.
/// </summary>
public enum CHARACTER_CARD_BEHAVIOUR_TYPE : byte {
    GACHA = 0,
    LEVELUP = 1,
    SELL = 2,
    CLASSUP = 3,
    MIX = 4,
}
