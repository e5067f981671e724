/*
 * Byte load types: NONE 0, main 1, then letters a to k, skipping i, as 2 to 11.
 */
namespace MarbleGameServer.ReferenceData {
    public enum LOAD_TYPE : byte {
        NONE = 0,
        main = 1,
        a = 2,
        b = 3,
        c = 4,
        d = 5,
        e = 6,
        f = 7,
        g = 8,
        h = 9,
        j = 10,
        k = 11,
    }
}
