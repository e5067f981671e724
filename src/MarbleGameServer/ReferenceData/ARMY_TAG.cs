/*
 * Three byte tags S, A and K, numbered 0 to 2.
 */
namespace MarbleGameServer.ReferenceData {
    public enum ARMY_TAG : byte {
        S = 0,
        A = 1,
        K = 2,
    }
}
