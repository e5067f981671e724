/// <summary>
/// Byte codes with two members: TOLLCOST is 0, WORTHCOST_FOR_SALE is 1.
/// </summary>
public enum PRICE_TYPE : byte {
    TOLLCOST = 0,
    WORTHCOST_FOR_SALE = 1,
}
