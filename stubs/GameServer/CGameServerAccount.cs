// Stand-in for the game server's account requests: charges bought with stars, the editor's star
// charge, free charges, inventory extension, attendance and the account's data, each answered
// from the account and the reference data.
using System;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;
using UnityEngine;

public partial class CGameServer
{
    public const int INVENTORY_EXTENSION_STARS = 5;   // the price the extra datas tell the client
    const short INVENTORY_EXTENSION_SLOTS = 5;
    const short INVENTORY_SLOTS_MAX = 100;
    const long FREE_CHARGE_MONEY = 50000;             // what the social charge buttons show
    const short HEARTS_AFTER_RESET = 5;
    const float SOCIAL_CHARGE_COOLTIME = 24 * 3600;

    // The editor's star charge pays only when a test's own call sets this.
    public bool test_charge_paid;

    partial void register_account_handlers()
    {
        handlers[PROTOCOL.CHARGE_TICKET_REQ] = on_charge_ticket_req;
        handlers[PROTOCOL.TEST_CHARGE_STAR_REQ] = on_test_charge_star_req;
        handlers[PROTOCOL.FREE_CHARGE_REQ] = on_free_charge_req;
        handlers[PROTOCOL.INVENTORY_EXTENSION_REQ] = on_inventory_extension_req;
        handlers[PROTOCOL.ATTENDANCE_CHECK_REQ] = on_attendance_check_req;
        handlers[PROTOCOL.ACCOUNT_DATA_REQ] = on_account_data_req;
        // the billing stand-in never pays, so no purchase waits to be handed out
        handlers[PROTOCOL.NOT_CONSUME_ITEMLIST_REQ] = (session, request) => send(session, PROTOCOL.NOT_CONSUME_ITEMLIST_ACK, 0);
    }

    static RefTicket find_ticket(short id)
    {
        return CSingletonMonobehaviour<CGameReferences>.Instance.ref_ticket.Find(obj => obj.id == id);
    }

    // The account's values, as CMainMenuUI.pop_account_data reads them.
    static void send_account_data(CSession session)
    {
        List<object> values = new List<object>();
        session.account.write_account_data(values);
        push(session, PROTOCOL.UPDATE_ACCOUNT_DATA, values.ToArray());
    }

    // pops: short ticket id; hearts or game money for stars, plus the VIP level's charge bonus
    void on_charge_ticket_req(CSession session, CPacketParser request)
    {
        RefTicket ticket = find_ticket((short)request.pop());
        CAccount account = session.account;
        if (ticket == null || ticket.type == TICKET_TYPE.STAR)
        {
            send(session, PROTOCOL.CHARGE_TICKET_ACK, ERROR_CODE.SHOPERR_INVALID_ITEM);
            return;
        }
        if (account.star < ticket.buy_star)
        {
            send(session, PROTOCOL.CHARGE_TICKET_ACK, ERROR_CODE.NOT_ENOUGH_STAR);
            return;
        }
        CURRENCY_TYPE currency = ticket.type == TICKET_TYPE.HEART ? CURRENCY_TYPE.HEART : CURRENCY_TYPE.GAME_MONEY;
        RefVipData.VIP_BENEFIT_CODE bonus = ticket.type == TICKET_TYPE.HEART ? RefVipData.VIP_BENEFIT_CODE.BONUS_CHARGE_HEART : RefVipData.VIP_BENEFIT_CODE.BONUS_CHARGE_COIN;
        account.star -= ticket.buy_star;
        long total = account.add_money(currency, ticket.quantity * (100 + RefVipData.get_vip_option(account.vip_point, bonus)) / 100);
        send(session, PROTOCOL.CHARGE_TICKET_ACK, ERROR_CODE.SUCCESS, account.star, currency, total);
    }

    // pops: short ticket id; the editor's star purchase: no payment is made on that path, so it is
    // answered unpaid unless a test has set test_charge_paid; a paid one is answered as a verified
    // receipt: the stars, and a VIP point a cent of its price (cur_grade 0 when the VIP level stays)
    void on_test_charge_star_req(CSession session, CPacketParser request)
    {
        RefTicket ticket = find_ticket((short)request.pop());
        CAccount account = session.account;
        if (ticket == null || ticket.type != TICKET_TYPE.STAR)
        {
            send(session, PROTOCOL.VERIFY_RECIPT_ACK, (int)ERROR_CODE.SHOPERR_INVALID_ITEM);
            return;
        }
        if (!test_charge_paid)
        {
            send(session, PROTOCOL.VERIFY_RECIPT_ACK, (int)ERROR_CODE.SHOPERR_CANNOT_PURCHASE_THIS_ITEM);
            return;
        }
        short prev_grade = RefVipData.find_vip(account.vip_point).level;
        account.star += ticket.quantity;
        account.vip_point += (long)Math.Round(ticket.buy_cash * 100);
        account.purchased_count++;
        short cur_grade = RefVipData.find_vip(account.vip_point).level;
        send(session, PROTOCOL.VERIFY_RECIPT_ACK, 0, ticket.quantity, account.star, (float)account.vip_point, prev_grade,
            cur_grade == prev_grade ? (short)0 : cur_grade, account.vip_point, account.inventory_slots[ITEM_CATEGORY.CHARACTER], account.purchased_count);
    }

    // pops: byte FREE_CHARGE_TYPE; game money once per free charge left today, or once per social
    // cool time; answered with the account's data
    void on_free_charge_req(CSession session, CPacketParser request)
    {
        FREE_CHARGE_TYPE type = (FREE_CHARGE_TYPE)(byte)request.pop();
        CAccount account = session.account;
        float available_at;
        if (type == FREE_CHARGE_TYPE.FREE_CHARGE && account.free_charge_remain > 0)
        {
            account.free_charge_remain--;
            account.money += FREE_CHARGE_MONEY;
        }
        else if (type != FREE_CHARGE_TYPE.FREE_CHARGE
            && (!account.social_charge_available_at.TryGetValue(type, out available_at) || available_at <= Time.time))
        {
            account.social_charge_available_at[type] = Time.time + SOCIAL_CHARGE_COOLTIME;
            account.money += FREE_CHARGE_MONEY;
        }
        send_account_data(session);
    }

    // pops: byte ITEM_CATEGORY; more slots of that category for stars
    void on_inventory_extension_req(CSession session, CPacketParser request)
    {
        ITEM_CATEGORY category = (ITEM_CATEGORY)(byte)request.pop();
        CAccount account = session.account;
        short slots;
        account.inventory_slots.TryGetValue(category, out slots);
        if (slots + INVENTORY_EXTENSION_SLOTS > INVENTORY_SLOTS_MAX)
        {
            send(session, PROTOCOL.INVENTORY_EXTENSION_ACK, ERROR_CODE.OVER_MAX_LIMIT);
            return;
        }
        if (account.star < INVENTORY_EXTENSION_STARS)
        {
            send(session, PROTOCOL.INVENTORY_EXTENSION_ACK, ERROR_CODE.NOT_ENOUGH_STAR);
            return;
        }
        account.star -= INVENTORY_EXTENSION_STARS;
        account.inventory_slots[category] = (short)(slots + INVENTORY_EXTENSION_SLOTS);
        send(session, PROTOCOL.INVENTORY_EXTENSION_ACK, ERROR_CODE.SUCCESS, account.star, category, (byte)1, category, account.inventory_slots[category]);
    }

    // nothing to pop: today's stamp and its day's benefit, once a day; answered with the account's data
    void on_attendance_check_req(CSession session, CPacketParser request)
    {
        CAccount account = session.account;
        if (!account.attended_today)
        {
            List<RefAttendanceBenefit> benefits = CSingletonMonobehaviour<CGameReferences>.Instance.ref_attendance_benefits;
            account.attendance_days = (byte)(account.attendance_days % benefits.Count + 1);
            account.attended_today = true;
            RefAttendanceBenefit benefit = benefits[account.attendance_days - 1];
            account.add_money(benefit.currency_type, benefit.quantity);
        }
        send_account_data(session);
    }

    // pops: byte ACCOUNT_DATA_TYPE; HEART_CHARGING_FINISHED_REQ: the hearts are back to the reset's
    // count once an hour; answered with the account's data
    void on_account_data_req(CSession session, CPacketParser request)
    {
        if ((ACCOUNT_DATA_TYPE)(byte)request.pop() != ACCOUNT_DATA_TYPE.HEART_CHARGING_FINISHED_REQ)
        {
            return;
        }
        CAccount account = session.account;
        DateTime hour = now.Date.AddHours(now.Hour);
        if (account.hearts_reset_at < hour)
        {
            account.hearts_reset_at = hour;
            account.heart = Math.Max(account.heart, HEARTS_AFTER_RESET);
        }
        send_account_data(session);
    }
}
