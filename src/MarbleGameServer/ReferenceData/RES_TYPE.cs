/*
 * Resource kind as int: Effect is 0, Sound is 1.
 */
namespace MarbleGameServer.ReferenceData {
    public enum RES_TYPE : int {
        Effect = 0,
        Sound = 1,
    }
}
