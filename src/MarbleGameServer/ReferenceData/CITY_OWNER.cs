/*
 * Byte city owner values: ALL 0, MINE 1, OTHER 2.
 */
namespace MarbleGameServer.ReferenceData {
    public enum CITY_OWNER : byte {
        ALL = 0,
        MINE = 1,
        OTHER = 2,
    }
}
