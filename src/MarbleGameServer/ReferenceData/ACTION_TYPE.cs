/*
 * Four int action kinds numbered 0 to 3, with Destroy first.
 */
namespace MarbleGameServer.ReferenceData {
    public enum ACTION_TYPE : int {
        Destroy = 0,
        Stamp = 1,
        Follow = 2,
        Throw = 3,
    }
}
