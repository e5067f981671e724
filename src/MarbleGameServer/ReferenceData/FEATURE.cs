/*
 * Nineteen byte board feature codes numbered 0 to 18; names mix cases (normal, goal, FORTUNE), and
 * Enum.Parse without ignoreCase needs the exact casing.
 */
namespace MarbleGameServer.ReferenceData {
    public enum FEATURE : byte {
        Start = 0,
        City = 1,
        Island = 2,
        Spell = 3,
        Throne = 4,
        Jail = 5,
        Portal = 6,
        normal = 7,
        goal = 8,
        Tax = 9,
        Fund = 10,
        Storm = 11,
        Cannon = 12,
        ThemaPark = 13,
        GameCenter = 14,
        Treasure = 15,
        Resort = 16,
        Move = 17,
        FORTUNE = 18,
    }
}
