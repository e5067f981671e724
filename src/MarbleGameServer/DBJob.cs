namespace MarbleGameServer
{
    public class DBJob
    {
        // A paid order that the game server verifies (VERIFY_RECEIPT_REQ).
        public class PurchaseInfo
        {
            public string plorderid;
            public int amount;
            public string product_id;
        }
    }
}
