/*
 * Item state as int: 0 is normal, 1 requires expiry.
 */
namespace MarbleGameServer.Item {
    public enum ITEM_STATE : int {
        NORMAL = 0,
        REQUIRED_EXPIRE = 1,
    }
}
