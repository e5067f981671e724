/*
 * Byte-backed building state; NOT_BUILD, the only member, is zero and the default.
 */
namespace MarbleGame {
    public enum BUILD_STATE : byte {
        NOT_BUILD = 0,
    }
}
