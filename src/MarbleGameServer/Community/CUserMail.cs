namespace MarbleGameServer.Community
{
    // One mail of the user's mailbox: a friend's heart, item or request, a battle invitation or a present.
    public class CUserMail
    {
        public long mail_idx { get; private set; }
        public MAIL_SENDER_TYPE sender_type { get; private set; }
        public MAIL_TYPE mail_type { get; private set; }
        public string user_name { get; private set; }
        public string profile_image_url { get; private set; }
        public string gift_title { get; private set; }
        public short ref_item_idx { get; private set; }
        public short ref_character_coupon_idx { get; private set; }
        public CURRENCY_TYPE currency_type { get; private set; }
        public long money { get; private set; }

        // Reads: long mail_idx, byte MAIL_SENDER_TYPE, byte MAIL_TYPE, string user_name, string profile_image_url,
        // string gift_title, short ref_item_idx, short ref_character_coupon_idx, byte CURRENCY_TYPE, long money
        // (every value is sent; those the mail type does not use are 0 or "").
        public static CUserMail pop_mailinfo(CPacketParser parser)
        {
            CUserMail mail = new CUserMail();
            mail.mail_idx = (long)parser.pop();
            mail.sender_type = (MAIL_SENDER_TYPE)(byte)parser.pop();
            mail.mail_type = (MAIL_TYPE)(byte)parser.pop();
            mail.user_name = (string)parser.pop();
            mail.profile_image_url = (string)parser.pop();
            mail.gift_title = (string)parser.pop();
            mail.ref_item_idx = (short)parser.pop();
            mail.ref_character_coupon_idx = (short)parser.pop();
            mail.currency_type = (CURRENCY_TYPE)(byte)parser.pop();
            mail.money = (long)parser.pop();
            return mail;
        }
    }
}
