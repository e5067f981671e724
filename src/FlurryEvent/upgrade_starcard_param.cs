/*
 * Single int key for starcard upgrades: CardGrade, numbered 0.
 */
namespace FlurryEvent {
    public enum upgrade_starcard_param : int {
        CardGrade = 0,
    }
}
