/*
 * Byte status types: NONE is 0, then fifteen statuses 1 to 15; the SKILL_ entries (6, 9, 13, 14,
 * 15) are interleaved with the others.
 */
namespace MarbleGameServer.ReferenceData {
    public enum STATUS_TYPE : byte {
        NONE = 0,
        STARCITY = 1,
        FESTIVAL = 2,
        DISEASE = 3,
        BLACKOUT = 4,
        INCREASE_COST = 5,
        SKILL_INCREASE_COST = 6,
        CHAIN_CITY = 7,
        THEMAPARK = 8,
        SKILL_INCREASE_AND_DEFENSE = 9,
        ISLAND_MONOPOLY = 10,
        CANNON = 11,
        OLYMPIC = 12,
        SKILL_DC_COST_ONE = 13,
        SKILL_DC_COST_ALL = 14,
        SKILL_INCREASE_COST_ONE = 15,
    }
}
