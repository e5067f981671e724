// Stand-in for the game server's account store, the social part: the account's mails, its friends
// (stand-in players of the rankings), the hearts it gave and its Band postings. Mails and friends are
// seeded from the reference data (items, stuffs, levels, national flags).
using System;
using System.Collections.Generic;
using System.Linq;
using MarbleGameServer.ReferenceData;

public partial class CAccount
{
    public class CServerMail
    {
        public long idx;
        public MAIL_SENDER_TYPE sender_type;
        public MAIL_TYPE mail_type;
        public string user_name = "";
        public string profile_image_url = "";
        public string gift_title = "";
        public short ref_item_idx;
        public CURRENCY_TYPE currency_type;
        public long money;

        // As CUserMail.pop_mailinfo reads it: no coupons are seeded.
        public void write(List<object> values)
        {
            values.AddRange(new object[] { idx, (byte)sender_type, (byte)mail_type, user_name, profile_image_url, gift_title,
                ref_item_idx, (short)0, (byte)currency_type, money });
        }
    }

    // A player of the rankings: an account, a friend of one, or one of the world's.
    public class CPlayer
    {
        public string user_id;
        public string user_name;
        public int exp;
        public long weekly_gain;     // game money gained this week
        public long best_gain;       // the most gained in one game
        public short national_flag_idx;
        public bool playing;         // in a game now: cannot be challenged

        public string profile_image_url
        {
            get { return "http://profile.example/" + user_id + ".png"; }
        }
    }

    public long weekly_gain;
    public long best_gain;
    public List<CServerMail> mails = new List<CServerMail>();
    public List<CPlayer> friends = new List<CPlayer>();
    public HashSet<string> hearts_given = new HashSet<string>();
    public List<KeyValuePair<SOCIAL_MESSAGE_TYPE, DateTime>> postings = new List<KeyValuePair<SOCIAL_MESSAGE_TYPE, DateTime>>();

    public CPlayer as_player()
    {
        return new CPlayer { user_id = account_id, user_name = nickname, exp = exp, weekly_gain = weekly_gain, best_gain = best_gain, national_flag_idx = national_flag_idx };
    }

    // Five friends, levels 5 down to 1, of three countries, the best winner of them in a game and one resting (no gain, level 1);
    // their hearts, stuffs and challenges, and the GM's presents.
    partial void seed_social()
    {
        CGameReferences refs = CSingletonMonobehaviour<CGameReferences>.Instance;
        string[] names = { "Mina", "Joon", "Sora", "Leo", "Hana" };
        long[] gains = { 52000, 31000, 12000, 8000, 0 };
        long[] best_gains = { 15000, 25000, 9000, 4000, 0 };
        for (int i = 0; i < names.Length; ++i)
        {
            friends.Add(new CPlayer
            {
                user_id = names[i].ToLower(),
                user_name = names[i],
                exp = refs.ref_levels[names.Length - 1 - i].exp,
                weekly_gain = gains[i],
                best_gain = best_gains[i],
                national_flag_idx = refs.ref_national_flags[i % 3].idx,
                playing = i == 1,
            });
        }
        short[] stuffs = refs.ref_stuffs.Select(obj => obj.idx).ToArray();
        add_friend_mail(friends[0], MAIL_SENDER_TYPE.FRIEND, MAIL_TYPE.HEART, 0);
        add_friend_mail(friends[1], MAIL_SENDER_TYPE.FRIEND, MAIL_TYPE.HEART, 0);
        add_friend_mail(friends[2], MAIL_SENDER_TYPE.FRIEND, MAIL_TYPE.ITEM, stuffs[0]);
        add_friend_mail(friends[3], MAIL_SENDER_TYPE.FRIEND, MAIL_TYPE.REQUIRE_ITEM, stuffs[1]);
        // an invitation has no mail type of its own: it asks for a game
        add_friend_mail(friends[0], MAIL_SENDER_TYPE.FRIEND_FOR_BATTLE, MAIL_TYPE.REQUIRE_ITEM, 0);
        add_friend_mail(friends[1], MAIL_SENDER_TYPE.FRIEND_FOR_BATTLE, MAIL_TYPE.REQUIRE_ITEM, 0);
        mails.Add(new CServerMail { idx = new_dbid(), sender_type = MAIL_SENDER_TYPE.GM, mail_type = MAIL_TYPE.CURRENCY,
            gift_title = "Welcome gift", currency_type = CURRENCY_TYPE.STAR, money = 10 });
        mails.Add(new CServerMail { idx = new_dbid(), sender_type = MAIL_SENDER_TYPE.GM, mail_type = MAIL_TYPE.CURRENCY,
            gift_title = "Weekend event", currency_type = CURRENCY_TYPE.GAME_MONEY, money = 5000 });
        mails.Add(new CServerMail { idx = new_dbid(), sender_type = MAIL_SENDER_TYPE.GM, mail_type = MAIL_TYPE.ITEM,
            gift_title = "Launch gift", ref_item_idx = refs.ref_items.Values.First(obj => obj.category == ITEM_CATEGORY.CREDITCARD_PACK).id });
    }

    void add_friend_mail(CPlayer friend, MAIL_SENDER_TYPE sender_type, MAIL_TYPE mail_type, short ref_item_idx)
    {
        mails.Add(new CServerMail { idx = new_dbid(), sender_type = sender_type, mail_type = mail_type, user_name = friend.user_name,
            profile_image_url = friend.profile_image_url, ref_item_idx = ref_item_idx });
    }
}
