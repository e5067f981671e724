/*
 * Timing as int: PRE_START is 0, ARRIVED is 1.
 */
namespace MarbleGameServer.ReferenceData {
    public enum TIMING : int {
        PRE_START = 0,
        ARRIVED = 1,
    }
}
