/*
 * Money purchase keys as int: GameMoney at 0 and Star at 1.
 */
namespace FlurryEvent {
    public enum purchase_money_param : int {
        GameMoney = 0,
        Star = 1,
    }
}
