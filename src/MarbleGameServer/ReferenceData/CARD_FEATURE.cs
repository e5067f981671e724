/*
 * Ten byte card features numbered 0 to 9, from tollcost to chancecard; values must stay within
 * byte range.
 */
namespace MarbleGameServer.ReferenceData {
    public enum CARD_FEATURE : byte {
        tollcost = 0,
        starcity = 1,
        discount = 2,
        escape = 3,
        bonusfund = 4,
        travelpass = 5,
        discounttax = 6,
        bonussalary = 7,
        bonusmoney = 8,
        chancecard = 9,
    }
}
