/*
 * Five byte mission types numbered 0 to 4, with CHANCE_CARD first.
 */
namespace MarbleGameServer.ReferenceData {
    public enum MISSION_TYPE : byte {
        CHANCE_CARD = 0,
        DICE_DOUBLE = 1,
        VISIT = 2,
        MISSION_CITY = 3,
        BUILD_CITY = 4,
    }
}
