/// <summary>
/// Byte ticket types: HEART 0, STAR 1, GAMEMONEY 2.
/// </summary>
public enum TICKET_TYPE : byte {
    HEART = 0,
    STAR = 1,
    GAMEMONEY = 2,
}
