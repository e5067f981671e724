/*
 * Seven game-end parameter keys, Profit through Reason, numbered 0 to 6.
 */
namespace FlurryEvent {
    public enum game_end_param : int {
        Profit = 0,
        PlayTime = 1,
        PlayMode = 2,
        PlayStage = 3,
        Character = 4,
        Dice = 5,
        Reason = 6,
    }
}
