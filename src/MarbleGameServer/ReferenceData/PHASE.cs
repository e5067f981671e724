/*
 * Phases as int in order: BEGIN 0, MOVE 1, END 2.
 */
namespace MarbleGameServer.ReferenceData {
    public enum PHASE : int {
        BEGIN = 0,
        MOVE = 1,
        END = 2,
    }
}
