/// <summary>
/// Money update reasons as byte: paying toll 0, taking toll 1, other 2.
/// </summary>
public enum UPDATE_MONEY_REASON : byte {
    PAY_TOLLCOST = 0,
    TAKE_TOLLCOST = 1,
    ELSE = 2,
}
