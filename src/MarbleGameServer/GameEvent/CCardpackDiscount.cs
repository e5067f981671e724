namespace MarbleGameServer.GameEvent
{
    // A period event: a card pack (shop gacha) sold at a discount.
    public class CCardpackDiscount
    {
        public short cardpack_idx { get; private set; }
        byte percentage;

        public CCardpackDiscount(short cardpack_idx, byte percentage)
        {
            this.cardpack_idx = cardpack_idx;
            this.percentage = percentage;
        }

        // percent off the price
        public byte get_percentage()
        {
            return percentage;
        }
    }
}
