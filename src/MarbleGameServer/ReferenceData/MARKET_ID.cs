/*
 * Byte market ids: NONE is 0, then five market entries numbered 1 to 5.
 */
namespace MarbleGameServer.ReferenceData {
    public enum MARKET_ID : byte {
        NONE = 0,
        GOOGLE = 1,
        APPLE = 2,
        CHINA_UNION = 3,
        CHINA_ONESDK = 4,
        GOOGLE_EU = 5,
    }
}
