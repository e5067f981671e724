/*
 * Byte-backed effect kinds; RefEffect parses its type text into one.
 */
namespace MarbleGameServer {
    public enum EFFECT_TYPE : byte {
        ONE_TIME = 0,
    }
}
