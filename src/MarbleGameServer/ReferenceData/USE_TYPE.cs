/*
 * Use type as int: ACTIVE is 0, PASSIVE is 1.
 */
namespace MarbleGameServer.ReferenceData {
    public enum USE_TYPE : int {
        ACTIVE = 0,
        PASSIVE = 1,
    }
}
