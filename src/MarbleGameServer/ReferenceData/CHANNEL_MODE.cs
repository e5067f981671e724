/*
 * Channel mode as int: 0 is single, 1 is multi.
 */
namespace MarbleGameServer.ReferenceData {
    public enum CHANNEL_MODE : int {
        SINGLE = 0,
        MULTI = 1,
    }
}
