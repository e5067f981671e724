/*
 * Eight byte grade codes, 0 to 7; FRIEND is 0 and thus the default value.
 */
namespace MarbleGameServer.ReferenceData {
    public enum GRADE_CODE : byte {
        FRIEND = 0,
        SINGLE = 1,
        NORMAL = 2,
        PRO = 3,
        ALLSTAR = 4,
        ROOKIE = 5,
        EXPERT = 6,
        MASTER = 7,
    }
}
