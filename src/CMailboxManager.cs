using System.Collections.Generic;
using MarbleGameServer.Community;
using MarbleGameServer.Dice;

// The owner's mails: the list the server last sent, plus the mails that arrived since, less those taken.
public class CMailboxManager
{
    List<CUserMail> mails = new List<CUserMail>();

    public int mail_count
    {
        get { return this.mails.Count; }
    }

    public void clear()
    {
        this.mails.Clear();
    }

    // Reads one mail (CUserMail.pop_mailinfo).
    public void add_from_msg(CPacketParser parser)
    {
        this.mails.Add(CUserMail.pop_mailinfo(parser));
    }

    public List<CUserMail> get_mails(MAIL_SENDER_TYPE sender_type)
    {
        return this.mails.FindAll(obj => obj.sender_type == sender_type);
    }

    public List<CUserMail> get_mails(MAIL_SENDER_TYPE sender_type, MAIL_TYPE mail_type)
    {
        return this.mails.FindAll(obj => obj.sender_type == sender_type && obj.mail_type == mail_type);
    }

    // MAIL_LIST_ACK reads: byte REQ_TYPE (as asked), byte count, count x mail (add_from_msg; 25 mails at most,
    // for a packet holds 255 values). Then opens the mailbox that asked.
    public static void on_mail_list_ack(Dictionary<byte, object> data)
    {
        CMailboxManager mailbox = CSingleton<CUserManager>.Instance.Owner.mailbox_manager;
        CPacketParser parser = CPacketParser.create(data);
        REQ_TYPE req_type = (REQ_TYPE)(byte)parser.pop();
        byte count = (byte)parser.pop();
        for (byte i = 0; i < count; ++i)
        {
            mailbox.add_from_msg(parser);
        }
        parser.destroy();

        switch (req_type)
        {
            case REQ_TYPE.MAILBOX:
                CMailBoxUI.show();
                break;
            case REQ_TYPE.FRIEND_BATTLE_MAILBOX:
                CFriendBattleMailBoxUI.show();
                break;
        }
    }

    // CONTACT_MAIL_ACK reads: int ERROR_CODE; on OK: byte count, count x long mail_idx (the mails taken or removed),
    // long star_money, long game_money, long heart (the owner's amounts after them),
    // byte item_count, item_count x item (as Inventory.add_one_item reads it), byte jewel_count, jewel_count x jewel
    // (CJewel.pop_jewelinfo: the stuff's stack in the inventory after it; none left at 0). Then redraws the mailbox of those mails.
    public static void on_contact_mail_ack(Dictionary<byte, object> data)
    {
        CPacketParser parser = CPacketParser.create(data);
        ERROR_CODE err = (ERROR_CODE)(int)parser.pop();
        if (err != ERROR_CODE.OK)
        {
            parser.destroy();
            return;
        }

        var owner = CSingleton<CUserManager>.Instance.Owner;
        List<CUserMail> mails = owner.mailbox_manager.mails;
        MAIL_SENDER_TYPE sender_type = MAIL_SENDER_TYPE.GM;
        byte count = (byte)parser.pop();
        for (byte i = 0; i < count; ++i)
        {
            long mail_idx = (long)parser.pop();
            CUserMail mail = mails.Find(obj => obj.mail_idx == mail_idx);
            if (mail != null)
            {
                sender_type = mail.sender_type;
                mails.Remove(mail);
            }
        }

        owner.update_starmoney((long)parser.pop());
        owner.update_gamemoney((long)parser.pop());
        owner.update_heart((long)parser.pop());

        byte item_count = (byte)parser.pop();
        for (byte i = 0; i < item_count; ++i)
        {
            owner.Inventory.add_one_item(parser);
        }
        byte jewel_count = (byte)parser.pop();
        for (byte i = 0; i < jewel_count; ++i)
        {
            CJewel jewel = CJewel.pop_jewelinfo(parser);
            if (jewel.quantity > 0)
                owner.add_jewel_to_inventory(jewel);
            else
                owner.remove_jewel(0, jewel.jewel_idx);
        }
        parser.destroy();

        CUserinfoBarUI.force_refresh();
        if (sender_type == MAIL_SENDER_TYPE.FRIEND_FOR_BATTLE)
            CUIManager.get_uimanager().get_object(UISTATE.POPUP_FRIEND_BATTLE_MAILBOX).GetComponent<CFriendBattleMailBoxUI>().refresh();
        else
            CUIManager.get_uimanager().get_object(UISTATE.POPUP_MAILBOX).GetComponent<CMailBoxUI>().refresh_by_type(sender_type);
    }
}
