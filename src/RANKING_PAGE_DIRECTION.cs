/// <summary>
/// Byte codes with two members: NEXT is 0, PREV is 1.
/// </summary>
public enum RANKING_PAGE_DIRECTION : byte {
    NEXT = 0,
    PREV = 1,
}
