/*
 * Sends the outgoing requests that other code triggers by method call. Each method creates a
 * CPacket for one PROTOCOL value and pushes its fields in order, and that order is the payload
 * layout. It then sends the packet unless it returns early. No reply is handled here. Several
 * protocols are shared by many requests and carry a sub-type as the first pushed field:
 * CHARACTER_CARD_BEHAVIOUR_REQ, DICE_JEWEL_BEHAVIOUR_REQ, SOCIAL_BEHAVIOUR_REQ, CONTACT_MAIL_REQ
 * and ACCOUNT_DATA_REQ. A few methods also touch local state before sending: they switch the
 * network listener, clear the mailbox, reserve a my-room category, or skip the send while
 * maintenance is flagged.
 */
using BATTLE_STYLE = MarbleGameServer.Enums.SELECTABLES.BATTLE_STYLE;
using UnityEngine;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.Character;
using MarbleGameServer.Dice;

/// <summary>
/// 밖에서 참조해야지만 보낼수 있는 패킷 목록
/// </summary>
public class COutsidePacketSender : CSingletonMonobehaviour<COutsidePacketSender>
{
    public void enter_tutorial_req()
    {
        // The listener is taken from the game mode entrance popup and installed on the network
        // manager before the packet goes out, so it is already in place when the reply can arrive.
        CGameModeSelectListener target_listener = CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_MODE_ENTRANCE)
            .GetComponent<CGameModeEntranceUI>().listener;
        CSingletonMonobehaviour<CNetworkManager>.Instance.change_listener(target_listener);

        CPacket msg = CPacket.create(PROTOCOL.ENTER_TUTORIAL_MODE_REQ);
        msg.send();
    }

    //튜토리얼 응답으로 왔을 시 다시 반환해주는 패킷
    public void send_donot_enter_tutorial_req()
    {
        CPacket msg = CPacket.create(PROTOCOL.DONOT_ENTER_TUTORIAL_REQ);
        msg.send();
    }

    public void send_contact_mail_req(long mail_idx)
    {
        CPacket msg = CPacket.create(PROTOCOL.CONTACT_MAIL_REQ);
        // Contact and remove share CONTACT_MAIL_REQ and are told apart only by this sub-type; the
        // single-mail forms add the mail index, while the contact-all form sends none.
        msg.push(CONTACT_MAIL_SUB_TYPE.CONTACT_SINGLE);
        msg.push(mail_idx);
        msg.send();
    }

    public void send_remove_mail_req(long mail_idx)
    {
        CPacket msg = CPacket.create(PROTOCOL.CONTACT_MAIL_REQ);
        msg.push(CONTACT_MAIL_SUB_TYPE.REMOVE_SINGLE);
        msg.push(mail_idx);
        msg.send();
    }

    public void send_contact_all_mail_req()
    {
        CPacket msg = CPacket.create(PROTOCOL.CONTACT_MAIL_REQ);
        msg.push(CONTACT_MAIL_SUB_TYPE.CONTACT_ALL);
        msg.send();
    }

    public void send_buyitem_req(RefItem refitem, CURRENCY_TYPE currency_type)
    {
        // The quantity is fixed at one, so this method cannot request several of the same item in
        // one packet.
        int item_count = 1;
        CPacket msg = CPacket.create(PROTOCOL.BUY_ITEM_REQ);
        msg.push(refitem.id);
        msg.push(item_count);
        msg.push(currency_type);
        msg.send();
    }

    public void send_mail_list_req(REQ_TYPE req_type)
    {
        //클라이언트가 갖고있는 메일리스트를 전부다 지우며 받아옴
        CSingleton<CUserManager>.Instance.Owner.mailbox_manager.clear();
        
        CPacket msg = CPacket.create(PROTOCOL.MAIL_LIST_REQ);
        msg.push(req_type);
        msg.send();
    }

    public void send_free_charge_req(FREE_CHARGE_TYPE charge_type)
    {
        CPacket msg = CPacket.create(PROTOCOL.FREE_CHARGE_REQ);
        msg.push(charge_type);
        msg.send();
    }

    public void enter_itemshop_req()
    {
        CPacket msg = CPacket.create(PROTOCOL.ENTER_ITEMSHOP_REQ);
        msg.send();
    }

    //결제후 구입 성공에 대한 여부를 검증하는 패킷
    public void verify_receipt_req(MarbleGameServer.DBJob.PurchaseInfo purchase)
    {
        CPacket msg = CPacket.create(PROTOCOL.VERIFY_RECEIPT_REQ);

        msg.push(purchase.plorderid);
        msg.push(purchase.amount);
        msg.push(purchase.product_id);

        msg.send();
    }

    public void move_to_myroom_req(ITEM_CATEGORY category)
    {
        // The target category is recorded on CMyroomUI before the enter request is sent, ahead of
        // any reply.
        CMyroomUI.reserve_to_enter(category);

        CPacket msg = CPacket.create(PROTOCOL.ENTER_MYROOM_REQ);
        msg.send();
    }

    public void heart_reset_time_req()
    {
        CPacket packet = CPacket.create(PROTOCOL.HEART_RESET_ESTIMATED_TIME_REQ);
        packet.send();
    }

    public void send_event_benefit_req(GAME_EVENT_TYPE event_type)
    {
        CPacket packet = CPacket.create(PROTOCOL.EVENT_BENEFIT_REQ);
        packet.push(event_type);
        packet.send();
    }

    public void send_daily_event_req()
    {
        CPacket packet = CPacket.create(PROTOCOL.DAILY_EVENT_DATA_REQ);
        packet.send();
    }

    public void send_daily_event_benefit_req()
    {
        CPacket packet = CPacket.create(PROTOCOL.DAILY_EVENT_BENEFIT_REQ);
        packet.send();
    }

    public void send_device_id(OS_TYPE os_type, string device_id, string language_code)
    {
        CPacket packet = CPacket.create(PROTOCOL.REGISTER_DEVICE_ID);
        packet.push(os_type);
        packet.push(device_id);
        packet.push(language_code);
        packet.send();
    }

    public void send_server_maintenance_info_req()
    {
        // 서버 점검 중일 때는 처리하지 않음.
        if (CSingletonMonobehaviour<CNetworkManager>.Instance.server_maintenance_flag == 1)
        {
            // A flag value of exactly 1 stops the request from being sent at all; any other value
            // lets it through.
            return;
        }

        CPacket packet = CPacket.create(PROTOCOL.SERVER_MAINTENANCE_INFO_REQ);
        packet.send();
    }

    public void send_finished_heart_charging_time()
    {
        // Heart-charging completion goes through the general ACCOUNT_DATA_REQ with its own
        // sub-type, as the dice and jewel data requests below do.
        CPacket packet = CPacket.create(PROTOCOL.ACCOUNT_DATA_REQ);
        packet.push(ACCOUNT_DATA_TYPE.HEART_CHARGING_FINISHED_REQ);
        packet.send();
    }

    public void send_character_levelup(long item_idx, List<CCharacter> stuff_characters)
    {
        CPacket msg = CPacket.create(PROTOCOL.CHARACTER_CARD_BEHAVIOUR_REQ);
        msg.push(CHARACTER_CARD_BEHAVIOUR_TYPE.LEVELUP);
        msg.push(item_idx);
        // The count is sent as one byte, so the list must hold at most 255 characters for it to
        // match the ids that follow; an empty list sends a count of 0 and no ids.
        msg.push((byte)stuff_characters.Count);
        stuff_characters.ForEach((CCharacter character) =>
        {
            msg.push(character.char_idx);
        });

        msg.send();
    }

    // item_idx : 직업 idx
    public void send_exit_myroom_req(long item_idx)
    {
        CPacket msg = CPacket.create(PROTOCOL.EXIT_MYROOM_REQ);
        msg.push(item_idx);
        msg.send();
    }

    public void send_character_classup(List<long> stuffs, CHARACTER_CARD_BEHAVIOUR_TYPE sub_type)
    {
        CPacket msg = CPacket.create(PROTOCOL.CHARACTER_CARD_BEHAVIOUR_REQ);
        // Unlike the level-up request, the caller chooses the sub-type and no item index is sent;
        // only the stuff ids follow, under the same one-byte count limit.
        msg.push(sub_type);
        msg.push((byte)stuffs.Count);
        stuffs.ForEach(obj => msg.push(obj));
        msg.send();
    }

    public void send_character_gacha(short ref_gacha_idx)
    {
        CPacket msg = CPacket.create(PROTOCOL.CHARACTER_CARD_BEHAVIOUR_REQ);
        msg.push(CHARACTER_CARD_BEHAVIOUR_TYPE.GACHA);
        // Gacha sends only the reference gacha index after its sub-type, with no character list.
        msg.push(ref_gacha_idx);
        msg.send();
    }

    public void send_sell_character_req(long char_idx)
    {
        CPacket msg = CPacket.create(PROTOCOL.CHARACTER_CARD_BEHAVIOUR_REQ);
        msg.push(CHARACTER_CARD_BEHAVIOUR_TYPE.SELL);
        msg.push(char_idx);
        msg.send();
    }

    public void send_exit_itemshop_req()
    {
        CPacket msg = CPacket.create(PROTOCOL.EXIT_ITEMSHOP_REQ);
        msg.send();
    }

    public void send_character_data_req()
    {
        CPacket msg = CPacket.create(PROTOCOL.CHARACTER_INFO_REQ);
        msg.send();
    }

    public void send_dice_data_req()
    {
        CPacket msg = CPacket.create(PROTOCOL.ACCOUNT_DATA_REQ);
        msg.push(ACCOUNT_DATA_TYPE.DICE_DATA_LARGE);
        msg.send();
    }

    public void send_jewel_inventory_data_req()
    {
        CPacket msg = CPacket.create(PROTOCOL.ACCOUNT_DATA_REQ);
        msg.push(ACCOUNT_DATA_TYPE.JEWEL_INVENTORY_DATA_LARGE);
        msg.send();
    }

    public void send_jewel_data_req()
    {
        CPacket msg = CPacket.create(PROTOCOL.ACCOUNT_DATA_REQ);
        msg.push(ACCOUNT_DATA_TYPE.JEWEL_DATA_LARGE);
        msg.send();
    }

    public void send_save_dice_jewel_slots(long dice_idx, List<CJewelSlot> slots)
    {
        CPacket msg = CPacket.create(PROTOCOL.DICE_JEWEL_BEHAVIOUR_REQ);
        msg.push(DICE_JEWEL_BEHAVIOUR.SAVE_JEWEL_SLOTS);
        msg.push(dice_idx);
        // Each slot adds a slot number and then a jewel index, so the receiver reads count pairs;
        // the one-byte count again limits the list to 255 slots.
        msg.push((byte)slots.Count);
        slots.ForEach(obj =>
        {
            msg.push(obj.slot_number);
            msg.push(obj.jewel_idx);
        });
        msg.send();
    }

    public void send_delete_jewel_in_slot(long dice_idx, long jewel_idx)
    {
        CPacket msg = CPacket.create(PROTOCOL.DICE_JEWEL_BEHAVIOUR_REQ);
        msg.push(DICE_JEWEL_BEHAVIOUR.DELETE_JEWEL_IN_SLOT);
        msg.push(dice_idx);
        msg.push(jewel_idx);
        msg.send();
    }

    public void send_move_jewel_to_inven(long dice_idx, long jewel_idx)
    {
        CPacket msg = CPacket.create(PROTOCOL.DICE_JEWEL_BEHAVIOUR_REQ);
        msg.push(DICE_JEWEL_BEHAVIOUR.MOVE_JEWEL_TO_INVEN);
        msg.push(dice_idx);
        msg.push(jewel_idx);
        msg.send();
    }

    public void send_gacha_jewel_stuffs()
    {
        CPacket msg = CPacket.create(PROTOCOL.DICE_JEWEL_BEHAVIOUR_REQ);
        msg.push(DICE_JEWEL_BEHAVIOUR.GACHA_JEWEL_STUFFS);
        // Only the sub-type is sent; this request carries no arguments.
        msg.send();
    }

    public void send_make_jewel(short gacha_idx)
    {
        CPacket msg = CPacket.create(PROTOCOL.DICE_JEWEL_BEHAVIOUR_REQ);
        msg.push(DICE_JEWEL_BEHAVIOUR.MAKE_JEWEL);
        msg.push(gacha_idx);
        msg.send();
    }

    public void send_make_jewelstuff(short recipe_idx)
    {
        CPacket msg = CPacket.create(PROTOCOL.DICE_JEWEL_BEHAVIOUR_REQ);
        msg.push(DICE_JEWEL_BEHAVIOUR.MAKE_STUFF);
        msg.push(recipe_idx);
        msg.send();
    }

    public void send_breakdown_jewel_req(long jewel_idx)
    {
        CPacket msg = CPacket.create(PROTOCOL.DICE_JEWEL_BEHAVIOUR_REQ);
        msg.push(DICE_JEWEL_BEHAVIOUR.BREAKDOWN_JEWEL);
        msg.push(jewel_idx);
        msg.send();
    }

    public void send_sell_jewel_req(long jewel_idx, short quantity)
    {
        CPacket msg = CPacket.create(PROTOCOL.DICE_JEWEL_BEHAVIOUR_REQ);
        msg.push(DICE_JEWEL_BEHAVIOUR.SELL_JEWEL);
        msg.push(jewel_idx);
        msg.push(quantity);
        msg.send();
    }

    public void send_dice_levelup_req(short refitem_id)
    {
        CPacket msg = CPacket.create(PROTOCOL.DICE_JEWEL_BEHAVIOUR_REQ);
        msg.push(DICE_JEWEL_BEHAVIOUR.DICE_LEVELUP);
        msg.push(refitem_id);
        msg.send();
    }

    public void send_user_mail_count_req()
    {
        CPacket msg = CPacket.create(PROTOCOL.MAIL_COUNT_REQ);
        msg.send();
    }

    public void send_enter_singlemode(byte grade_id)
    {
        CPacket msg = CPacket.create(PROTOCOL.ENTER_STAGEMODE_REQ);
        msg.push(grade_id);
        msg.send();
    }

    public void send_open_game_prizebox_req(byte client_box_index)
    {
        CPacket msg = CPacket.create(PROTOCOL.GAME_RESULT_PRIZE_OPEN_REQ);
        msg.push(client_box_index);
        msg.send();
    }

    public void send_gameresult_prize_exit_req()
    {
        CPacket msg = CPacket.create(PROTOCOL.GAME_RESULT_PRIZE_EXIT_REQ);
        msg.send();
    }

    public void send_inventory_extension_req(ITEM_CATEGORY category)
    {
        CPacket msg = CPacket.create(PROTOCOL.INVENTORY_EXTENSION_REQ);
        msg.push(category);
        msg.send();
    }

    public void send_get_social_message_count_req(SOCIAL_MESSAGE_TYPE message_type)
    {
        CPacket msg = CPacket.create(PROTOCOL.SOCIAL_BEHAVIOUR_REQ);
        msg.push(SOCIAL_BEHAVIOUR_TYPE.MESSAGE_COUNT);
        msg.push(message_type);

        msg.send();
    }

    public void send_invite_req(string target_user_key)
    {
        CPacket msg = CPacket.create(PROTOCOL.SOCIAL_BEHAVIOUR_REQ);
        // Invitation, heart and stuff requests each put a behaviour type and then its matching
        // message type ahead of the target user key.
        msg.push(SOCIAL_BEHAVIOUR_TYPE.INVITATION_REQ);
        msg.push(SOCIAL_MESSAGE_TYPE.INVITATION);
        msg.push(target_user_key);
        msg.send();
    }

    public void send_give_heart_req(string target_user_key)
    {
        CPacket msg = CPacket.create(PROTOCOL.SOCIAL_BEHAVIOUR_REQ);
        msg.push(SOCIAL_BEHAVIOUR_TYPE.GIVE_HEART);
        msg.push(SOCIAL_MESSAGE_TYPE.HEART);
        msg.push(target_user_key);
        msg.send();
    }

    public void send_require_stuff_item(string target_user_key, short refitem_idx)
    {
        CPacket msg = CPacket.create(PROTOCOL.SOCIAL_BEHAVIOUR_REQ);
        msg.push(SOCIAL_BEHAVIOUR_TYPE.STUFF_ITEM);
        msg.push(SOCIAL_MESSAGE_TYPE.STUFF);
        msg.push(target_user_key);
        msg.push(refitem_idx);
        msg.send();
    }

    public void send_friend_rankingpoint_req(List<CRankingSlotData> friend_users, int current_page, int max_page, int count_per_page)
    {
        CPacket msg = CPacket.create(PROTOCOL.GET_FRIENDS_RANKING_POINT_REQ);
        msg.push(current_page);
        msg.push(max_page);

        // Pages start at 1. With current_page 2, count_per_page 10 and 15 friends, start is 10 and
        // last is 19, clamped to 14, so 5 ids (entries 10 to 14) are sent. On page 1 with no
        // friends, last becomes -1 and the count is 0.
        int start_index = (current_page - 1) * count_per_page;
        int last_index = start_index + count_per_page - 1;
        if (last_index >= friend_users.Count)
            last_index = friend_users.Count - 1;

        // For this byte count to be right, the page must start inside the list and hold at most
        // 255 entries.
        byte friend_count = (byte)(last_index - start_index + 1);
        msg.push(friend_count);

        for (int i = start_index; i <= last_index; ++i)
        {
            msg.push(friend_users[i].user_id);
        }

        msg.send();
    }

    public void send_charge_ticket_req(short refticket_id)
    {
        CPacket msg = CPacket.create(PROTOCOL.CHARGE_TICKET_REQ);
        msg.push(refticket_id);
        msg.send();
    }

    public void send_post_to_band_req(short refposting_rule_idx, string band_key)
    {
        CPacket msg = CPacket.create(PROTOCOL.POST_TO_BAND_REQ);
        msg.push(refposting_rule_idx);
        msg.push(band_key);
        msg.send();
    }

    public void enter_multiplaymode_req(BATTLE_STYLE style, byte grade_id)
    {
        CPacket msg = CPacket.create(PROTOCOL.ENTER_MULTIPLAYMODE_REQ);
        msg.push(style);
        msg.push(grade_id);
        // Every multiplayer entry sent from here is marked as a common user; only style and grade
        // vary.
        msg.push(BATTLE_PEOPLE_TYPE.COMMON_USER);
        msg.send();
    }

    public void send_playwith_anyone_req()
    {
        CPacket msg = CPacket.create(PROTOCOL.PLAY_WITH_ANYONE_REQ);
        msg.send();
    }

    public void send_recv_gift_through_posting(long posting_idx, string posting_owner_id)
    {
        // Returns without sending for a non-positive posting index or an empty owner id; a null
        // owner id throws on the Length check.
        if (posting_idx <= 0) return;
        if (posting_owner_id.Length <= 0) return;

        CPacket msg = CPacket.create(PROTOCOL.SOCIAL_BEHAVIOUR_REQ);
        msg.push(SOCIAL_BEHAVIOUR_TYPE.RECV_GIFT_FOR_BAND_POSTING);
        msg.push(posting_idx);
        msg.push(posting_owner_id);
        msg.send();
    }

    public void send_friend_battle_req(string target_user_id, string target_user_nickname, REQUEST_FRIEND_BATTLE_SUBTYPE subtype)
    {
        CPacket msg = CPacket.create(PROTOCOL.SOCIAL_BEHAVIOUR_REQ);
        msg.push(SOCIAL_BEHAVIOUR_TYPE.REQUEST_FRIEND_BATTLE);
        // Here the subtype goes right after the behaviour type and before both target fields,
        // unlike the other social requests that put a message type there.
        msg.push(subtype);
        msg.push(target_user_id);
        msg.push(target_user_nickname);
        msg.send();
    }

    public void send_attendance_check_req()
    {
        CPacket msg = CPacket.create(PROTOCOL.ATTENDANCE_CHECK_REQ);
        msg.send();
    }

    public void send_cooking_jewel_req(short recipe_idx)
    {
        CPacket msg = CPacket.create(PROTOCOL.DICE_JEWEL_BEHAVIOUR_REQ);
        msg.push(DICE_JEWEL_BEHAVIOUR.COOKING_JEWEL);
        msg.push(recipe_idx);
        msg.send();
    }

    public void send_get_shop_cooltime_info_req(ITEM_CATEGORY category)
    {
        CPacket msg = CPacket.create(PROTOCOL.SHOP_COOLTIME_INFO_REQ);
        msg.push(category);
        msg.send();
    }

    public void send_not_consume_itemlist_req(PURCHASE_LIST_REQ_TYPE req_type)
    {
        CPacket msg = CPacket.create(PROTOCOL.NOT_CONSUME_ITEMLIST_REQ);
        msg.push(req_type);
        msg.send();
    }

    public void send_period_event_data_req()
    {
        CPacket msg = CPacket.create(PROTOCOL.PERIOD_EVENT_DATA_REQ);
        msg.send();
    }
}
