/*
 * Purchase state as int: 0 allows purchase, 1 blocks it.
 */
namespace MarbleGameServer.ReferenceData {
    public enum PURCHASE_STATE : int {
        AVAILABLE_PURCHASE = 0,
        CANNOT_PURCHASE = 1,
    }
}
