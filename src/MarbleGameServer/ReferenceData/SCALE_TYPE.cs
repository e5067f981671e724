/*
 * Scale mode as int: Fixed is 0, Parent is 1.
 */
namespace MarbleGameServer.ReferenceData {
    public enum SCALE_TYPE : int {
        Fixed = 0,
        Parent = 1,
    }
}
