/*
 * Two int parameter keys for buy data: Name at 0 and Star at 1.
 */
namespace FlurryEvent {
    public enum buy_common_param : int {
        Name = 0,
        Star = 1,
    }
}
