/*
 * Byte city target choice: NONE 0, RANDOM 1, CURRENT_POSITION 2.
 */
namespace MarbleGameServer.ReferenceData {
    public enum CITY_TARGET : byte {
        NONE = 0,
        RANDOM = 1,
        CURRENT_POSITION = 2,
    }
}
