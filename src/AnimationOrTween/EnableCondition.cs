/*
 * Enable choice as int: 0 does nothing, 1 enables then plays.
 */
namespace AnimationOrTween {
    public enum EnableCondition : int {
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}
