/*
 * Heart shop keys pair each bought thing with its heart cost, numbered 0 to 5.
 */
namespace FlurryEvent {
    public enum purchase_heart_shop_param : int {
        GameMoney = 0,
        HeartForGameMoney = 1,
        DiceName = 2,
        HeartForDice = 3,
        CharacterName = 4,
        HeartForCharacter = 5,
    }
}
