/*
 * Single int key for star purchases: Price, numbered 0.
 */
namespace FlurryEvent {
    public enum purchase_star_param : int {
        Price = 0,
    }
}
