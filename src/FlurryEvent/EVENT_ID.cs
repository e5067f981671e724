/*
 * Event identifiers as ints; none is 0 and the eight named events take 1 through 8.
 */
namespace FlurryEvent {
    public enum EVENT_ID : int {
        none = 0,
        game_end = 1,
        buy_character = 2,
        buy_dice = 3,
        buy_star_card = 4,
        purchase_star = 5,
        purchase_money = 6,
        purchase_heart_shop = 7,
        upgrade_starcard = 8,
    }
}
