/*
 * Receives in-battle server messages and applies them to the battle UI, the game board, the player
 * list and the owner's account. Each handler is a callback registered against a protocol code in
 * initialize. It wraps the incoming dictionary in a packet parser, pops values in the exact order
 * the sender wrote them, acts on them and destroys the parser. The bulk of the traffic arrives as
 * PLAY_DATA, which on_playdata splits on a leading type byte into a large switch. That switch
 * drives play_ui and the board, camera and popup singletons. The static helpers
 * check_posting_count and goto_main end the post-battle flow by either asking for a social posting
 * count or returning to the main menu.
 */
using ROOM_MODE = MarbleGameServer.Enums.SELECTABLES.ROOM_MODE;
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.BattlePlay.Prize;

/// <summary>
/// Message listener for a battle session. Some protocol codes are answered here, and others are
/// forwarded to static handlers on other listeners so the same reply is processed the same way in
/// and out of battle.
/// </summary>
public class CBattlePlayListener : CMsgListener
{
    /// <summary>
    /// Battle UI that most play-data handlers report to. It is assigned in initialize, so handlers
    /// that use it depend on initialize having run.
    /// </summary>
    CBattlePlayUI play_ui;

    /// <summary>
    /// The constructor does no setup. Handlers are only bound, and play_ui only set, once
    /// initialize is called.
    /// </summary>
    public CBattlePlayListener() { }
    /// <summary>
    /// Binds each protocol code to its handler through register_function, then stores the UI
    /// reference the handlers use. Three codes go to static handlers owned by the main menu,
    /// character and item shop listeners rather than to methods of this class.
    /// </summary>
    public void initialize(CBattlePlayUI play_ui)
    {
        register_function(PROTOCOL.PLAY_DATA, new RecvFunc(on_playdata));
        register_function(PROTOCOL.REMOVE_ROOM_PLAYER, new RecvFunc(on_remove_roomplayer));
        register_function(PROTOCOL.ITEM_EXPIRED_ACK, new RecvFunc(CMainMenuListener.on_item_expired_ack));
        register_function(PROTOCOL.ADD_NEW_MAIL, new RecvFunc(on_add_new_mail));
        register_function(PROTOCOL.UPDATE_GAME_MONEY, new RecvFunc(on_update_game_money));
        register_function(PROTOCOL.GAME_RESULT_PRIZE_OPEN_ACK, new RecvFunc(on_gameresult_prize_open_ack));
        register_function(PROTOCOL.GAME_RESULT_PRIZE_EXIT_ACK, new RecvFunc(on_gameresult_prize_exit_ack));
        register_function(PROTOCOL.EXIT_WAITINGROOM_ACK, new RecvFunc(exit_waitingroom_ack));
        register_function(PROTOCOL.CHARACTER_CARD_BEHAVIOUR_ACK, new RecvFunc(CCharacterMsgListener.on_character_card_behaviour_ack));
        register_function(PROTOCOL.DICE_JEWEL_BEHAVIOUR_ACK, new RecvFunc(on_dice_jewel_behaviour_ack));
        register_function(PROTOCOL.SOCIAL_BEHAVIOUR_ACK, new RecvFunc(CMainMenuListener.on_social_behaviour_ack));
        

        this.play_ui = play_ui;
    }
    /// <summary>
    /// Registered so an exit-waiting-room acknowledgement arriving during battle is consumed with
    /// no effect.
    /// </summary>
    void exit_waitingroom_ack(Dictionary<byte, object> data) { }
    /// <summary>
    /// Reads only the leading behaviour byte to decide whether the message concerns jewel crafting.
    /// The probe parser is destroyed before forwarding, and the raw dictionary (not the parser) is
    /// what the item shop handler receives.
    /// </summary>
    void on_dice_jewel_behaviour_ack(Dictionary<byte, object> data)
    {
        var parser = CPacketParser.create(data);
        var type = (DICE_JEWEL_BEHAVIOUR)(byte)parser.pop();
        parser.destroy();
        // Any behaviour other than MAKE_JEWEL is dropped here without reaching the item shop
        // handler.
        if (type != DICE_JEWEL_BEHAVIOUR.MAKE_JEWEL) return;
        CItemShopListener.on_dice_jewel_behaviour_ack(data);
    }
    /// <summary>
    /// Runs when the prize screen is left. The payload is not read. The decision depends only on
    /// state kept by the game result popup.
    /// </summary>
    void on_gameresult_prize_exit_ack(Dictionary<byte, object> data)
    {
        CGameResultUI ui = CUIManager
            .get_uimanager().get_object(UISTATE.POPUP_INGAME_RESULT)
            .GetComponent<CGameResultUI>();

        // A pending level-up takes priority. The account level-up popup is shown and animated from
        // the previous to the current experience, and the posting check is not run on this path.
        if (ui.is_levelup_now)
        {
            CUIManager.get_uimanager().set_visible(UISTATE.LEVELUP_ACCOUNT, true);
            CUIManager.get_uimanager().get_object(UISTATE.LEVELUP_ACCOUNT)
                .GetComponent<CLevelupPopupUI>()
                .refresh_account_level(ui.prev_account_exp, ui.current_account_exp);
        }
        else
        {
            // Without a level-up, control passes to check_posting_count, which either requests a
            // social message count or returns to the main menu.
            check_posting_count();
        }

        
    }
    /// <summary>
    /// Handles the reply to opening a prize box. The error code is read as an int before narrowing
    /// to the enum. Only OK carries a payload. Any other code just releases the parser, with no UI
    /// update.
    /// </summary>
    void on_gameresult_prize_open_ack(Dictionary<byte, object> data)
    {
        var parser = CPacketParser.create(data);
        var err = (ERROR_CODE)(int)parser.pop();
        switch (err)
        {
            case ERROR_CODE.OK:
                // Payload order on success: used type (short), used count (byte), currency type
                // (byte), new currency value (long), remaining choice count (byte), then the prize
                // slot, which CBattlePrizeSlot.generate reads from the rest of the parser.
                short used_type = (short)parser.pop();
                byte used_count = (byte)parser.pop();
                var currency_type = (CURRENCY_TYPE)(byte)parser.pop();
                long currency_value = (long)parser.pop();
                byte my_choice_rest_count = (byte)parser.pop();
                CBattlePrizeSlot obtained_prize = CBattlePrizeSlot.generate(parser);
                // The parser is released right after generate has consumed the prize data.
                // Everything after this point uses the already extracted locals.
                parser.destroy();

                // The currency value is handed to the owner's matching update call. A currency
                // type outside STAR, GAME_MONEY and HEART updates nothing, but the prize UI below
                // is still refreshed.
                switch (currency_type)
                {
                    case CURRENCY_TYPE.STAR:
                        CSingleton<CUserManager>.Instance.Owner.update_starmoney(currency_value);
                        break;
                    case CURRENCY_TYPE.GAME_MONEY:
                        CSingleton<CUserManager>.Instance.Owner.update_gamemoney(currency_value);
                        break;
                    case CURRENCY_TYPE.HEART:
                        CSingleton<CUserManager>.Instance.Owner.update_heart(currency_value);
                        break;
                }

                CGameResultPrizeUI ui = CUIManager
                    .get_uimanager().get_object(UISTATE.GAME_RESULT_PRIZE_UI)
                    .GetComponent<CGameResultPrizeUI>();
                // The prize UI gets the obtained prize together with the remaining choices and the
                // usage counters, in a different order than they were read.
                ui.on_prizebox_open_ack(obtained_prize, my_choice_rest_count, used_count, used_type);
                break;
            default:
                parser.destroy();
                break;
        }
    }
    /// <summary>
    /// Delegates the whole payload to the owner's update_user_money, which pops the money fields
    /// itself. The parser is destroyed only after that call returns.
    /// </summary>
    void on_update_game_money(Dictionary<byte, object> data)
    {
        var parser = CPacketParser.create(data);
        CSingleton<CUserManager>.Instance.Owner.update_user_money(parser);
        parser.destroy();
    }
    /// <summary>
    /// The mailbox manager reads the mail record straight from the parser, so the parser must stay
    /// alive until add_from_msg returns.
    /// </summary>
    void on_add_new_mail(Dictionary<byte, object> data)
    {
        var parser = CPacketParser.create(data);
        CSingleton<CUserManager>.Instance.Owner
            .mailbox_manager.add_from_msg(parser);
        parser.destroy();
    }

    /// <summary>
    /// Reads the single player index byte and releases the parser before notifying the UI. The UI
    /// call does not need the parser.
    /// </summary>
    void on_remove_roomplayer(Dictionary<byte, object> data)
    {
        var parser = CPacketParser.create(data);
        var player_index = (byte)parser.pop();
        parser.destroy();

        play_ui.on_remove_player(player_index);
    }

    /// <summary>
    /// Entry point for all PLAY_DATA traffic. Every path that passes the dispatcher check ends at
    /// the shared destroy and sniff calls below the switch, including types that have no case and
    /// the ones whose case does nothing.
    /// </summary>
    public void on_playdata(Dictionary<byte, object> data)
    {
        // The play-data dispatcher gets first refusal. When run returns true the message counts as
        // handled and this method returns at once, so no parser is created, no timebar is stopped
        // and the packet is not passed to the sniffer.
        if (CSingleton<CPlaydataDispatcher>.Instance.run(data)) return;

        var parser = CPacketParser.create(data);
        // The first byte of every PLAY_DATA payload is the sub-type. Each case then pops its own
        // fields in wire order, and popping in a different order would shift every following
        // value.
        var data_type = (PLAY_DATA_TYPE)(byte)parser.pop();
        Debug.Log("recv playdata " + data_type);

        // Stops the decision timebar keyed by this data type before any case runs. This reaches
        // the UI through the board manager rather than the play_ui field.
        CSingletonMonobehaviour<CGameBoardManager>
            .Instance
            .get_playui()
            .TimeoutRunner
            .stop_timebar(data_type);

        switch (data_type)
        {
            case PLAY_DATA_TYPE.BEGIN_PLAYER_INFO_ACK:
                play_ui.on_playerinfo_ack(parser);
                break;
            // The UI is told the battle started first, and only then are all players snapped to
            // their current board positions.
            case PLAY_DATA_TYPE.BATTLE_START:
                {
                    play_ui.on_battlestart();
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.set_players_to_current_position();
                }
                break;
            case PLAY_DATA_TYPE.MOVING:
                {
                    // Wire order is player, steps, needed time, load type, position, tile. The
                    // move call takes steps and needed time last, so the order read and the
                    // argument order differ on purpose.
                    var player_index = (byte)parser.pop();
                    var steps = (byte)parser.pop();
                    var need_time = (short)parser.pop();
                    var type = (LOAD_TYPE)(byte)parser.pop();
                    var position_index = (short)parser.pop();
                    var tile_index = (short)parser.pop();

                    CSingletonMonobehaviour<CGameBoardManager>.Instance.move(
                            player_index, type, position_index, tile_index,
                            steps, need_time
                        );
                }
                break;
            case PLAY_DATA_TYPE.SKILL_MOVING:
                {
                    // Same layout as MOVING, with a leading skill type and the skill owner in
                    // place of the moving player. The status message is hidden before the move
                    // starts, and the camera zooms in after it.
                    short skill_type = (short)parser.pop();
                    var skill_owner_index = (byte)parser.pop();
                    var steps = (byte)parser.pop();
                    var need_time = (short)parser.pop();
                    var type = (LOAD_TYPE)(byte)parser.pop();
                    var position_index = (short)parser.pop();
                    var tile_index = (short)parser.pop();
                    play_ui.hide_gamestatus_msg();
                    CSingletonMonobehaviour<CGameBoardManager>.Instance
                        .skill_move(skill_type, skill_owner_index, type, position_index, tile_index, steps, need_time);
                    CSingletonMonobehaviour<CCameraUtil>.Instance.zoom_in();
                }
                break;
            case PLAY_DATA_TYPE.ALLOWED_ROLL_DICE:
                {
                    // A normal dice grant and an escape-dice grant (case below) go through the
                    // same show_dice path. The UI reads any remaining fields from the parser.
                    play_ui.show_dice(parser);
                }
                break;
            case PLAY_DATA_TYPE.PHASE_BEGIN:
                {
                    // One byte selects the notice shown when a phase begins.
                    byte notice_type = (byte)parser.pop();
                    play_ui.on_phase_begin(notice_type);
                }
                break;
            case PLAY_DATA_TYPE.ROLL_DICE_NOTIFY:
                {
                    play_ui.roll_dice(parser);
                }
                break;
            case PLAY_DATA_TYPE.ALLOWED_ESCAPEDICE:
                {
                    play_ui.show_dice(parser);
                }
                break;
            case PLAY_DATA_TYPE.JUMP:
                {
                    // A jump carries no step count or timing, only the target load type and
                    // position.
                    var player_index = (byte)parser.pop();
                    var type = (LOAD_TYPE)(byte)parser.pop();
                    var position_index = (short)parser.pop();
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.jump(player_index, type, position_index);
                }
                break;
            case PLAY_DATA_TYPE.OPEN_SPELL_CARD:
                {
                    // The card id drives both the info popup and the board's reaction for the
                    // drawing player.
                    var player_index = (byte)parser.pop();
                    var chance_card_id = (short)parser.pop();
                    play_ui.show_spellcard_info(chance_card_id);
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.on_open_spellcard(player_index, chance_card_id);
                 }
                break;
            case PLAY_DATA_TYPE.CHOICE_ONE_PLAYER_FOR_CHANGE_POSITION:
                {
                    // Both choice-player cases share on_choice_player and differ only in the
                    // CHOICE_PLAYER_TYPE they pass.
                    play_ui.on_choice_player(parser, CHOICE_PLAYER_TYPE.CHANGE_EACH_OTHER);
                }
                break;
            case PLAY_DATA_TYPE.CHOICE_ONE_PLAYER_FOR_MOVING:
                {
                    play_ui.on_choice_player(parser,CHOICE_PLAYER_TYPE.FORCE_MOVE_TO);
                }
                break;
            case PLAY_DATA_TYPE.ADD_MAINTENANCE:
                {
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.add_maintenance(parser);
                }
                break;
            case PLAY_DATA_TYPE.PRE_GAME_RESULT:
                {
                    play_ui.on_pre_game_result(parser);
                }
                break;
            // Switches the scene from play to the result view. Autoplay, chat and mission notices
            // are shut down first. City raycasts are disabled and the board is cleared before the
            // camera is set to follow and zoom.
            case PLAY_DATA_TYPE.GAME_RESULT:
                {
                    CSingletonMonobehaviour<CAutoplayUIManager>.Instance.stop();
                    play_ui.chat_ui.hide();

                    CSingletonMonobehaviour<CGameVibeManager>.Instance.vibe(VIBE_CODES.vibe_gameresult);

                    CSingletonMonobehaviour<CGameBoardManager>.Instance.enable_city_raycast(false);
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.clear_when_battle_finish();

                    CUIManager.get_uimanager().
                        set_visible(UISTATE.POPUP_INGAME_MISSION_NOTICE, false);
                    CSingletonMonobehaviour<CCameraUtil>.Instance.change_camera_type(CCameraUtil.CAMERA_TYPE.FOLLOW);
                    CSingletonMonobehaviour<CCameraUtil>.Instance.zoom_in();

                    // The local player is re-activated and moved onto tile 0 of the main load, so
                    // the result camera locks on a visible object even if the player was hidden or
                    // removed earlier in the battle.
                    var player_me = CSingleton<CPlayerManager>.Instance.get_player(play_ui.player_me_index);
                    player_me.gameObject.SetActive(true);
                    GameObject start_tile = CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tile(LOAD_TYPE.main, 0);
                    CPlayerMover mover = player_me.GetComponent<CPlayerMover>();
                    mover.set_position(start_tile.transform.position);
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.BattleCamera.lockon_game_result(player_me.transform);
                    // Every player is set to idle, and every player except the local one is
                    // hidden, so only the local player remains on screen for the result.
                    CSingleton<CPlayerManager>.Instance.get_players().ForEach(player =>
                    {
                        player.play_animation(ANIMATION_TYPE.IDLE);
                        if (player.PlayerIndex != player_me.PlayerIndex)
                        {
                            player.set_visible(false);
                        }
                    });

                    // The result UI reads the rest of the payload, so this call comes after all
                    // other setup and before the shared parser destroy.
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.show_game_result_ui(parser);
 		        }
                break;
            case PLAY_DATA_TYPE.ARRIVED_EMPTY_CITY:
                {
                    play_ui.on_arrived_emptycity(parser);
                }
                break;
            case PLAY_DATA_TYPE.BUY_CITY_ACK:
                {
                    play_ui.on_buycity_ack(parser);
                }
                break;
            case PLAY_DATA_TYPE.BOUGHT_CITY:
                {
                    // Payload is player, city number, block count and then one byte per block. For
                    // example, a count of 3 followed by 1,0,1 gives a three-entry list [1,0,1]
                    // handed unchanged to generate_city.
                    var player_index = (byte)parser.pop();
                    var city_number = (short)parser.pop();
                    var block_count = (byte)parser.pop();
                    List<byte> build_complete_list = new List<byte>();

                    for (byte i = 0; i < block_count; i++)
                    {
                        build_complete_list.Add( (byte)parser.pop());
                    }

                    play_ui.on_bought_city(player_index, city_number);
                    // The alliance index is not part of the message. It is looked up from the
                    // buying player's current record.
                    byte alliance_index = CSingleton<CPlayerManager>.Instance.get_player(player_index).AllianceIndex;
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.generate_city(player_index, alliance_index, city_number, build_complete_list);
                }
                break;
            case PLAY_DATA_TYPE.ARRIVED_OTHERPLAYER_CITY:
                {
                    play_ui.on_arrived_otherplayer_city(parser);
                }
                break;
            case PLAY_DATA_TYPE.UPDATE_PLAYER_MONEYINFO:
                {
                    // Order is reason, player, cost, current money, visibility flag. The money
                    // effect and the board's money data are updated no matter what the flag holds.
                    var update_reason = (UPDATE_MONEY_REASON)(byte)parser.pop();
                    var player_index = (byte)parser.pop();
                    var cost = (long)parser.pop();
                    var current_money = (long)parser.pop();
                    var is_ui_visible = (byte)parser.pop();

                    play_ui.money_effect_manager.play(update_reason, player_index, cost);
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.on_update_playermoneyinfo(player_index, cost, current_money);

                    // Only a flag of exactly 0x01 refreshes the player's money panel. Any other
                    // value leaves the panel unchanged.
                    if (is_ui_visible == 0x01)
                    {
                        // Toll payments refresh the panel after a 0.5 second delay. Every other
                        // reason uses the UI method's default timing.
                        if (update_reason == UPDATE_MONEY_REASON.TAKE_TOLLCOST)
                        {
                            float tollcost_delay = 0.5f;
                            play_ui.on_update_playermoneyinfo(player_index, tollcost_delay);
                        }
                        else
                        {
                            play_ui.on_update_playermoneyinfo(player_index);
                        }
                    }
                }
                break;
            case PLAY_DATA_TYPE.GIVE_BONUS_MONEY_ON_TREASURE:
                {
                    play_ui.on_treasure_bonus_money(parser);
                }
                break;
            case PLAY_DATA_TYPE.PLAYER_INSOLVENCY:
                {
                    // The first field is popped and discarded so the count that follows is read at
                    // the right position.
                    parser.pop();
                    var poor_player_count = (byte)parser.pop();
                    // Each listed player is marked insolvent on its player object, announced in
                    // the UI and then stripped from the board. With a count of 0 nothing changes.
                    for (byte i = 0; i< poor_player_count; ++i)
                    {
                        var poor_player_index = (byte)parser.pop();
                        CSingleton<CPlayerManager>.Instance.get_player(poor_player_index).insolvency();
                        play_ui.on_insolvency(poor_player_index);

                        //성 제거 퇴장
                        CSingletonMonobehaviour<CGameBoardManager>.Instance.remove_all_cities(poor_player_index);
                        CSingletonMonobehaviour<CGameBoardManager>.Instance.remove_player(poor_player_index);
                    }
                }
                break;
            case PLAY_DATA_TYPE.NOT_ENOUGH_MONEY_TO_BUY_CITY:
                {
                    play_ui.show_line_msg("NOT_ENOUGH_MONEY");
                }
                break;
            case PLAY_DATA_TYPE.BUILD_MORE_OBJECTS:
                {
                    // The break sits inside the braces, which ends the switch the same way as the
                    // other cases.
                    play_ui.on_build_moreobjects(parser);
                    break;
                }
            case PLAY_DATA_TYPE.UPDATE_PLAYER_CITIES_TO_REMOVE:
                {
                    CSingletonMonobehaviour<CCityScenarioManager>.Instance.on_remove_player_cities(parser);
                }
                break;
            // Rebuilds one player's cities from scratch. check_building_data runs both before and
            // after the rebuild around the board state.
            case PLAY_DATA_TYPE.UPDATE_PLAYER_CITIES:
                {
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.check_building_data();

                    byte player_index = (byte)parser.pop();
                    byte city_length = (byte)parser.pop();


                    // All of the player's cities are removed before re-adding, so the message must
                    // list every city the player still owns. A city left out of the list is gone
                    // afterwards.
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.remove_all_cities(player_index);

                    CCityManager citymanager = CSingletonMonobehaviour<CGameBoardManager>.Instance.Citymanager;

                    CPlayer player = CSingleton<CPlayerManager>.Instance.get_player(player_index);

                    // Each city record is a city number, a block count, then one completion byte
                    // per block. The loop index i is the object slot, so flags 1,0,1 add objects
                    // at slots 0 and 2 and skip slot 1.
                    for (byte n = 0; n < city_length; n++)
                    {
                        short number = (short)parser.pop();

                        // The city takes the strongbox and alliance of the owning player, looked
                        // up locally and not sent in the message.
                        citymanager.add(number, player.StrongboxIndex, player.AllianceIndex);
                        CCity city = citymanager.get_cityinfo(number);

                        byte block_count = (byte)parser.pop();
                        for (byte i = 0; i < block_count; i++)
                        {
                            byte is_complete = (byte)parser.pop();
                            if (is_complete == 1)
                            {
                                citymanager.add_object(city, i);
                            }
                        }
                    }
                    // Object visuals are refreshed for this player only, once all records are
                    // applied.
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.CityobjectManager.refresh(player);
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.check_building_data();
                }
                break;
            case PLAY_DATA_TYPE.REMOVE_CITY_STATUS:
                {
                    // A city number and a status type byte identify which status to clear.
                    short number = (short)parser.pop();
                    STATUS_TYPE status_type =  (STATUS_TYPE)(byte)parser.pop();
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.remove_city_status(number, status_type);
                }
                break;
            // Same record layout as UPDATE_PLAYER_CITIES, except that each city also carries its
            // own alliance and strongbox indices and all cities on the board are replaced.
            case PLAY_DATA_TYPE.UPDATE_ALL_CITIES:
                {
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.check_building_data();
                    byte city_length = (byte)parser.pop();

                    CSingletonMonobehaviour<CGameBoardManager>.Instance.remove_all_cities();

                    CCityManager citymanager = CSingletonMonobehaviour<CGameBoardManager>.Instance.Citymanager;

                    for (byte m = 0; m < city_length; m++)
                    {
                        short number = (short)parser.pop();
                        // Alliance is read before strongbox, but citymanager.add takes strongbox
                        // first, so the two are passed in swapped order compared with how they
                        // were read.
                        byte alliance_index = (byte)parser.pop();
                        byte strongbox_index = (byte)parser.pop();

                        citymanager.add(number, strongbox_index, alliance_index);
                        CCity city = citymanager.get_cityinfo(number);

                        byte block_count = (byte)parser.pop();
                        for (byte i = 0; i < block_count; i++)
                        {
                            byte is_complete = (byte)parser.pop();
                            if (is_complete == 1)
                            {
                                citymanager.add_object(city, i);
                            }
                        }
                    }
                    // Every player's city objects are refreshed, since the whole board was
                    // rebuilt.
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.CityobjectManager.refresh_all();
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.check_building_data();
                }
                break;

            // Arrival on a block has no client action, but it still stops the timebar and reaches
            // the shared cleanup.
            case PLAY_DATA_TYPE.ARRIVED_ON_BLOCK:
                break;
            case PLAY_DATA_TYPE.CHOICE_CITY:
                {
                    // A second byte tells why a city must be chosen. Each sub-case either reads
                    // its own extra fields here or hands the parser to the UI.
                    var type = (CHOICE_CITY_TYPE)(byte)parser.pop();
                    switch (type)
                    {
                        case CHOICE_CITY_TYPE.FOR_TOLLCOST:
                            play_ui.on_sell_yourcities(parser);
                            break;
                        case CHOICE_CITY_TYPE.FOR_CHANCECARD:
                            play_ui.on_choicecity_for_gamecard(type, parser);
                            break;
                        case CHOICE_CITY_TYPE.FOR_TAX:
                            // For tax, the alliance, assets and rate are popped here. The parser,
                            // positioned after them, is still passed so the UI can read the rest.
                            byte my_alliance_index = (byte)parser.pop();
                            long assets = (long)parser.pop();
                            float tax_rate = (float)parser.pop();
                            play_ui.on_choicecity_for_tax(my_alliance_index, assets, tax_rate, parser);
                            break;
                        case CHOICE_CITY_TYPE.FOR_TRAVEL:
                            // A travel choice carries no payload, so the parser is not passed.
                            play_ui.on_choicecity_for_travel();
                            break;
                        case CHOICE_CITY_TYPE.FOR_SKILL_MOVE_RANGE:
                            // The skill move range arrives as two shorts forming a direction
                            // vector.
                            short vector_x = (short)parser.pop();
                            short vector_y = (short)parser.pop();
                            play_ui.on_choicecity_for_skillmove(vector_x, vector_y);
                            break;
                        case CHOICE_CITY_TYPE.FOR_SKILL_TOLLCOST:
                        // Toll-cost and change-building skills share one UI entry and receive the
                        // resolved block list plus the sub-type, so the UI can tell them apart.
                        case CHOICE_CITY_TYPE.FOR_SKILL_CHANGE_BUILDING:
                            {
                                var blocks = parse_blocks_msg(parser);
                                play_ui.on_choicecity_for_skilltollcost(blocks,type);
                            }
                            break;
                        case CHOICE_CITY_TYPE.FOR_CANNON:
                            {
                                play_ui.on_choicecity_for_cannon(parser);
                            }
                            break;
                        // Typhoon, building and gate-destroy skills share a second UI entry with
                        // the same block-list input.
                        case CHOICE_CITY_TYPE.FOR_SKILL_TYPHOON:
                        case CHOICE_CITY_TYPE.FOR_SKILL_BUILDING:
                        case CHOICE_CITY_TYPE.FOR_SKILL_GATEDESTROY:
                            {
                                var blocks = parse_blocks_msg(parser);
                                play_ui.on_choicecity_for_skills(blocks,type);
                            }
                            break;
                        // Any sub-type without its own case falls to the common chooser, which
                        // receives both the parser and the type.
                        default:
                            play_ui.on_choicecity_for_common(parser, type);
                            break;
                    }

                }
                break;
            case PLAY_DATA_TYPE.ADD_TO_SPECIAL_CITY:
                {
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.addto_special_city(parser);
                }
                break;
            case PLAY_DATA_TYPE.UPDATE_SPECIAL_CITY:
                {
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.update_specialcities(parser);
                }
                break;
            case PLAY_DATA_TYPE.UPDATE_TURN_INFO:
                {
                    // The turn arrives as a short and the phase as a byte.
                    short battle_turn = (short)parser.pop();
                    byte battle_phase = (byte)parser.pop();
                    play_ui.on_update_turninfo(battle_turn, battle_phase);
                }
                break;

            case PLAY_DATA_TYPE.UPDATE_CARDLIST:
                {
                    play_ui.on_update_cardinfo(parser);
                }
                break;
            case PLAY_DATA_TYPE.KEEP_YOUR_CARD:
                {
                    // The single short is the card the player is asked to keep.
                    play_ui.on_ask_keepingcard((short)parser.pop());
                }
                break;
            case PLAY_DATA_TYPE.WANTTO_USE_YOUR_KEEPING_CARD:
                {
                    // Order is card id, required money, option count.
                    var chance_card_id = (short)parser.pop();
                    var requirement_money = (long)parser.pop();
                    var option_count = (short)parser.pop();
                    play_ui.on_ask_usekeepingcard(chance_card_id, requirement_money, option_count);
                }
                break;

            case PLAY_DATA_TYPE.UPDATE_FUND_MONEY:
                {
                    // The new fund total goes to a static helper rather than to the UI.
                    var fund = (long)parser.pop();
                    CHelper.update_fundmoney(fund);
                }
                break;
            case PLAY_DATA_TYPE.PAY_TAX:
                {
                    // Order is player, cost, alliance cost, fund flag. All four are passed through
                    // unchanged.
                    byte player_index = (byte)parser.pop();
                    long cost = (long)parser.pop();
                    byte alliance_cost = (byte)parser.pop();
                    byte is_fund = (byte)parser.pop();
                    play_ui.on_pay_tax(player_index, cost, alliance_cost, is_fund);
                }
                break;
            case PLAY_DATA_TYPE.CHOICE_PLAYER_SKILL:
                {
                    // Player index and skill type are popped only to advance to the item index.
                    // The UI receives just the item index and the skill list.
                    byte player_index = (byte)parser.pop();
                    var skill_type = (SKILL_TYPE)(byte)parser.pop();
                    short skill_item_index = (short)parser.pop();

                    List<short> skill_list = new List<short>();
                    // The skill list is a byte count followed by that many shorts. A count of 0
                    // yields an empty list.
                    byte skill_count = (byte)parser.pop();
                    for (byte n = 0; n < skill_count; n++)
                    {
                        skill_list.Add((short)parser.pop());
                    }
                    play_ui.on_choice_playerskill(skill_item_index, skill_list);
                }
                break;
            case PLAY_DATA_TYPE.USE_ACTIVE_SKILL_ACK:
                {
                    // The result code is read as an int and cast to the enum, the same way as
                    // elsewhere in this class.
                    var result = (ERROR_CODE)(int)parser.pop();
                    play_ui.on_use_activeskill_ack(result);
                }
                break;
            case PLAY_DATA_TYPE.DESTROY_BATTLEROOM:
                {
                    // Destroying the battle room ends the application outright.
                    Application.Quit();
                }
                break;
            case PLAY_DATA_TYPE.RUN_ACTIVESKILL:
                {
                    var player_index = (byte)parser.pop();
                    var skill_type = (SKILL_TYPE)(byte)parser.pop();

                    CSingletonMonobehaviour<CGameBoardManager>.Instance.run_skilleffect(player_index, skill_type);
                }
                break;
            case PLAY_DATA_TYPE.UPDATE_SKILLCOOLTIME:
                {
                    // A byte count of item/cooltime byte pairs follows. Each pair updates one slot
                    // in order.
                    byte update_count = (byte)parser.pop();
                    for (byte n = 0; n < update_count; n++)
                    {
                        byte item_index = (byte)parser.pop();
                        byte cooltime = (byte)parser.pop();
                        play_ui.update_skillcooltime(item_index, cooltime);
                    }
                }
                break;
            case PLAY_DATA_TYPE.SHOW_GAME_STATUS_MSG:
                {
                    play_ui.on_show_gamestatus_msg(parser);
                }
                break;
            // Leaves the battle. Animations, mission coroutines and in-game sounds are stopped,
            // the owner's game money and then star money are updated, board resources are cleared
            // and all UI is hidden before the next screen is chosen.
            case PLAY_DATA_TYPE.BACK_TO_OUTSIDE_AFTER_FINISH_BATTLE:
                {
                    CSingleton<CPlayerManager>.Instance.get_players().ForEach(player =>
                    {
                        player.play_animation(ANIMATION_TYPE.IDLE);
                    });
                    CSingletonMonobehaviour<CMissionProcess>.Instance.StopAllCoroutines();
                    CGameUtility.stop_all_ingame_sounds();
                    long update_game_money = (long)parser.pop();
                    CSingleton<CUserManager>.Instance.Owner.update_gamemoney(update_game_money);
                    long update_star_money = (long)parser.pop();
                    CSingleton<CUserManager>.Instance.Owner.update_starmoney(update_star_money);
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.clear_game_resources();
                    CUIManager.get_uimanager().set_visible_all(false);
                    // The option byte is read after both money values. The prize-page branch then
                    // refreshes the prize UI from whatever remains in the parser.
                    var option = (BATTLE_RESULT_OPTION)(byte)parser.pop();
                    switch (option)
                    {
                        // Returning to the main screen and playing again both end at goto_main
                        // here.
                        case BATTLE_RESULT_OPTION.BACKTO_MAIN:
                        case BATTLE_RESULT_OPTION.PLAY_MORE:
                            goto_main();
                            break;
                        case BATTLE_RESULT_OPTION.MOVETO_PRIZE_PAGE:
                            CUIManager.get_uimanager().set_visible(UISTATE.GAME_RESULT_PRIZE_UI, true);
                            CUIManager
                                .get_uimanager().get_object(UISTATE.GAME_RESULT_PRIZE_UI)
                                .GetComponent<CGameResultPrizeUI>()
                                .refresh(parser);
                            break;
                        case BATTLE_RESULT_OPTION.INSOLVENCY_AND_BACKTO_MAIN:
                            break;
                    }
                }
                break;
            case PLAY_DATA_TYPE.GIVE_BATTLE_GIFT_REQ:
                {
                    play_ui.on_give_battle_gift(parser);
                }
                break;
            case PLAY_DATA_TYPE.PRINT_EMOTICON:
                {
                    var player_index = (byte)parser.pop();
                    var emoticon_item_id = (short)parser.pop();
                    play_ui.on_print_emoticon(player_index, emoticon_item_id);
                }
                break;
            case PLAY_DATA_TYPE.CHANCECARD_RESULT:
                {
                    play_ui.on_result_chancecard(parser);
                }
                break;
            case PLAY_DATA_TYPE.SKILL_RESULT:
                {
                    // Order is owner, target, skill type, then a byte count of completed block
                    // numbers. The parser is also passed so the board can read the remaining skill
                    // data.
                    byte skill_owner_index = (byte)parser.pop();
                    byte skill_target_index = (byte)parser.pop();
                    short skill_type = (short)parser.pop();
                    byte complete_block_size = (byte)parser.pop();
                    List<short> complete_block_list = new List<short>();
                    for(byte n=0;n< complete_block_size;n++)
                    {
                        complete_block_list.Add((short)parser.pop());
                    }
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.on_skill_result(
                        skill_owner_index, skill_target_index, skill_type, complete_block_list, parser);
                }
                break;
            case PLAY_DATA_TYPE.SKILL_FLYING:
                {
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.on_skill_flying(parser);
                }
                break;
            case PLAY_DATA_TYPE.CHANGE_PLAYER_FEELING:
                {
                    // Order is player, change type, feeling, tick time. The UI call takes the
                    // feeling before the tick time and the change type last.
                    byte player_index = (byte)parser.pop();
                    PLAYER_FACE_CHANGE_TYPE change_type = (PLAYER_FACE_CHANGE_TYPE)(byte)parser.pop();
                    FEELING feeling = (FEELING)(byte)parser.pop();
                    byte ticktime = (byte)parser.pop();

                    play_ui.change_playerfeeling(player_index, feeling, ticktime, change_type);
                }
                break;

            case PLAY_DATA_TYPE.CHOICE_ACTIONCARD:
                {
                    // Payload is the spent time as a float followed by a byte count of prices. The
                    // first two prices are stored globally, so at least two entries are expected,
                    // and with fewer the list index throws.
                    float spent_time = (float)parser.pop();
                    byte size = (byte)parser.pop();
                    List<long> price_datas = new List<long>();
                    for(byte n=0;n<size;n++)
                    {
                        price_datas.Add((long)parser.pop());
                    }
                    CExtraDatas.set_actioncard_price(price_datas[0], price_datas[1]);
                    play_ui.on_choice_actioncard(spent_time, price_datas);
                }
                break;
            case PLAY_DATA_TYPE.ACTIONCARD_RESULT:
                {
                    play_ui.on_actioncard_choice_result(parser);
                }
                break;
            case PLAY_DATA_TYPE.ASK_USE_ACTIONCARD:
                {
                    short actioncard_id = (short)parser.pop();
                    // The item type and money follow only when the option byte is exactly 0x01.
                    // Otherwise both stay 0 and nothing more is read.
                    byte requirement_option = (byte)parser.pop();
                    short option_item_type = 0;
                    long requirement_money = 0;

                    if (requirement_option == 0x01)
                    {
                        option_item_type = (short)parser.pop();
                        requirement_money = (long)parser.pop();
                    }
                    play_ui.on_ask_actioncard(actioncard_id, requirement_option, option_item_type, requirement_money);
                }
                break;
            case PLAY_DATA_TYPE.BUY_ACTIONCARD_ACK:
                {
                    play_ui.on_buyactioncard_ack(parser);
                }
                break;
            case PLAY_DATA_TYPE.BUY_DICESKILL_ACK:
                {
                    play_ui.on_buy_diceskill_ack(parser);
                }
                break;
            case PLAY_DATA_TYPE.UPDATE_PLAYER_ACTIONCARD:
                {
                    play_ui.on_remove_player_actioncard(parser);
                }
                break;
            case PLAY_DATA_TYPE.SHOW_NOTIFY_POPUP:
                {
                    play_ui.on_show_notify_popup(parser);
                }
                break;
            case PLAY_DATA_TYPE.WAITING_CLIENT_REPLY:
                {
                    // The wait length arrives as a float in seconds and is handed to the board's
                    // delay_finish.
                    float wait_seconds = (float)parser.pop();
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.delay_finish(wait_seconds);
                }
                break;
            case PLAY_DATA_TYPE.REFRESH_PLAYER_ACTIONCARD_LIST:
                {
                    play_ui.refresh_player_actioncards(parser);
                }
                break;
            // No client action for waiting-user notices, beyond the shared timebar stop and
            // cleanup.
            case PLAY_DATA_TYPE.NOTIFY_ENTER_WAITING_USERS:
                break;
            case PLAY_DATA_TYPE.UPDATE_PLAYERS_POSITION:
                {
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.on_update_players_position(parser);
                }
                break;
            case PLAY_DATA_TYPE.REFRESH_PLAYERS_MONEY:
                {
                    // A byte count of player/money/assets triples follows. Each one updates the
                    // board data and then that player's money panel.
                    byte count = (byte)parser.pop();
                    for(byte n = 0; n < count; n++)
                    {
                        byte player_index = (byte)parser.pop();
                        long money = (long)parser.pop();
                        long assets = (long)parser.pop();
                        CSingletonMonobehaviour<CGameBoardManager>.Instance.on_update_playermoneyinfo(player_index, money, assets);
                        play_ui.refresh_player_money(player_index);
                    }
                }
                break;
            case PLAY_DATA_TYPE.NOTIFY_PLAYER_STATUS:
                {
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.on_notify_player_status(parser);
                }
                break;
            case PLAY_DATA_TYPE.LOADING_COMPLETED_OF_DISCONNECT_PLAYERS:
                {
                    // Once disconnected players finish loading, the battle loading screen and the
                    // main background are both hidden.
                    CUIManager.get_uimanager().set_visible(UISTATE.BATTLE_LOADING, false);
                    CUIManager.get_uimanager().set_visible(UISTATE.MAIN_BG, false);
                }
                break;
            case PLAY_DATA_TYPE.MISSION_NOTIFY:
                {
                    CSingletonMonobehaviour<CMissionProcess>.Instance.on_mission_notify(parser);
                    break;
                }
            // Both line-monopoly types go to the same process, which branches on the data type it
            // receives.
            case PLAY_DATA_TYPE.LINE_MONOPOLY:
            case PLAY_DATA_TYPE.LINE_MONOPOLY_ALERT:
                {
                    CSingletonMonobehaviour<CLineMonopolyProcess>.Instance.on_recv(data_type, parser);
                }
                break;
            case PLAY_DATA_TYPE.TUTORIAL_CLEAR:
                {
                    // Only 0x01 sets the tutorial flag, and every other value clears it.
                    byte is_clear = (byte)parser.pop();
                    if (is_clear == 0x01)
                    {
                        CUIManager.get_uimanager().get_object(UISTATE.MAIN_MENU).GetComponent<CMainMenuUI>().set_tutorial_clear_flag(true);
                    }
                    else
                    {
                        CUIManager.get_uimanager().get_object(UISTATE.MAIN_MENU).GetComponent<CMainMenuUI>().set_tutorial_clear_flag(false);
                    }
                    // C# evaluates arguments left to right, so the reward popup gets a byte and
                    // then an int in wire order. The tutorial is then marked finished and the game
                    // result is sent, in that order.
                    CUIManager.get_uimanager().get_object(UISTATE.POPUP_TUTORIAL_REWARD).GetComponent<CTutorialRewardUI>().refresh((byte)parser.pop(), (int)parser.pop());
                    CSingletonMonobehaviour<CTutorialManager>.Instance.on_tutorial_finished();
                    CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_game_result();
                }
                break;
            case PLAY_DATA_TYPE.CHOICE_ESCAPE_ISLAND_NOTIFY:
                {
                    // The escape price fills the popup, and a decision timeout is started for it
                    // that is tied to the escape-dice data type.
                    long price = (long)parser.pop();
                    CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_ESCAPE_ISLAND, true);
                    CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_ESCAPE_ISLAND)
                        .GetComponent<CPopupIngameEscapeIsland>()
                        .refresh(price);
                    play_ui.run_decision_timeout(UISTATE.POPUP_INGAME_ESCAPE_ISLAND, PLAY_DATA_TYPE.ALLOWED_ESCAPEDICE);
                }
                break;
            case PLAY_DATA_TYPE.JUST_NOTICE:
                {
                    JUST_NOTICE_TYPE type = (JUST_NOTICE_TYPE)(byte)parser.pop();
                    JUST_NOTICE_SUB_TYPE sub_type = (JUST_NOTICE_SUB_TYPE)(byte)parser.pop();
                    byte param = (byte)parser.pop();
                    CPopupIngameNotice.show(sub_type, type, param);
                }
                break;
            case PLAY_DATA_TYPE.VIBRATE:
                {
                    CSingletonMonobehaviour<CGameVibeManager>.Instance.vibe_for_chance_card();
                }
                break;
            case PLAY_DATA_TYPE.USE_ACTIONCARD_NOTIFY:
                {
                    // The card feature byte and gift amount feed a static popup helper.
                    CARD_FEATURE type = (CARD_FEATURE)(byte)parser.pop();
                    long giftmoney = (long)parser.pop();
                    CPopupingameGiftMoney.show(type, giftmoney);
                }
                break;
            case PLAY_DATA_TYPE.AUTOPLAY_NOTICE:
                {
                    // The notice type is passed to the autoplay manager as is.
                    AUTOPLAY_NOTICE_TYPE type = (AUTOPLAY_NOTICE_TYPE)(byte)parser.pop();
                    CSingletonMonobehaviour<CAutoplayUIManager>.Instance.on_recv(type);
                }
                break;
            case PLAY_DATA_TYPE.MANUAL_UI_EVENT:
                {
                    // The event type and a single byte parameter go to the UI event manager.
                    UI_EVENT_TYPE type = (UI_EVENT_TYPE)(byte)parser.pop();
                    byte param = (byte)parser.pop();
                    CSingletonMonobehaviour<CUIEventManager>.Instance.show_ui_event(type, param);
                }
                break;
            case PLAY_DATA_TYPE.WANTTO_UPGRADE_TO_STARCITY:
                {
                    // The buy-city popup is made visible before it reads the star-city upgrade
                    // data from the parser.
                    CUIManager.get_uimanager().set_visible(UISTATE.POPUP_BUY_CITY, true);
                    CUIManager.get_uimanager().get_object(UISTATE.POPUP_BUY_CITY)
                        .GetComponent<CPopupBuyCity>()
                        .show_building_starcity(parser);
                }
                break;
            case PLAY_DATA_TYPE.DICE_GAME_BEGAN:
                {
                    // The hero index is popped first, and the dice game manager then overwrites
                    // its state from the rest of the payload before the lucky-game UI begins.
                    byte hero_player_index = (byte)parser.pop();
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.dicegame_manager.overwrite(parser);

                    CUIManager.get_uimanager().get_object(UISTATE.INGAME_LUCKY_GAME)
                        .GetComponent<CIngameLuckyGame>()
                        .begin(hero_player_index);
                }
                break;
            case PLAY_DATA_TYPE.DICE_GAME_ROLL_NOTIFY:
                {
                    // Locks the play-data dispatcher before any roll fields are handled. The dice
                    // game manager and the lucky-game UI are then told the roll count.
                    CSingleton<CPlaydataDispatcher>.Instance.lock_on();
                    byte hero_player_index = (byte)parser.pop();
                    byte roll_count = (byte)parser.pop();
                    byte square = (byte)parser.pop();

                    CSingletonMonobehaviour<CGameBoardManager>.Instance.dicegame_manager.on_roll_notify(roll_count);

                    CUIManager.get_uimanager().get_object(UISTATE.INGAME_LUCKY_GAME)
                        .GetComponent<CIngameLuckyGame>()
                        .on_roll_notify(hero_player_index, roll_count);
                }
                break;
            case PLAY_DATA_TYPE.WANTTO_CHARGE_ISLAND:
                {
                    // The charge-island popup reads its own data, and a decision timeout is
                    // started that names run_autoselect and is tied to the turn-info data type.
                    CPopupIngameChargeIsland.show_charge_island_popup(parser);
                    play_ui.run_decision_timeout(UISTATE.CHARGE_ISLAND, PLAY_DATA_TYPE.UPDATE_TURN_INFO, "run_autoselect");
                }
                break;
            case PLAY_DATA_TYPE.ISLAND_OWNER_CHANGED:
                {
                    // A single byte names the alliance that now holds the island monopoly.
                    byte island_monopoly_alliance_index = (byte)parser.pop();
                    CSingletonMonobehaviour<CChargeIslandManager>.Instance.on_island_owner_changed(island_monopoly_alliance_index);
                }
                break;
            // Island monopoly notices have no client action, beyond the shared timebar stop and
            // cleanup.
            case PLAY_DATA_TYPE.ISLAND_MONOPOLY_NOTIFY:
                break;
            case PLAY_DATA_TYPE.RUN_SPECIAL_SKILL:
                {
                    // This special-skill result goes to the UI reached through the board manager
                    // rather than through the play_ui field.
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.specialskill_ui_manager.on_recv_skill_result(parser);
                }
                break;
            case PLAY_DATA_TYPE.UPDATE_MINIGAME_INFO:
                {
                    CUIManager.get_uimanager().get_object(UISTATE.INGAME_LUCKY_GAME)
                            .GetComponent<CIngameLuckyGame>()
                            .update_gameinfo(parser);
                }
                break;
            case PLAY_DATA_TYPE.CHOICE_PLAYER_ORDERING_CARD:
                {
                    play_ui.on_choice_player_ordering_card(parser);
                }
                break;
            case PLAY_DATA_TYPE.PLAYER_ORDERING_NOTIFY:
                {
                    play_ui.on_player_ordering_notify(parser);
                }
                break;
            case PLAY_DATA_TYPE.UPDATE_MOVING_BLOCK_INFO:
                {
                    CSingletonMonobehaviour<CGameBoardManager>.Instance.update_moving_block_info(parser);
                }
                break;
            // Same field order as MOVING, but it starts automatic movement instead of a normal
            // move.
            case PLAY_DATA_TYPE.RUN_AUTO_MOVING:
                {
                    byte player_index = (byte)parser.pop();
                    byte steps = (byte)parser.pop();
                    short need_time = (short)parser.pop();
                    var type = (LOAD_TYPE)(byte)parser.pop();
                    var position_index = (short)parser.pop();
                    var tile_index = (short)parser.pop();

                    CSingletonMonobehaviour<CGameBoardManager>.Instance.start_automoving(player_index, type, position_index, tile_index,
                            steps, need_time);
                }
                break;
        }


        // Releases the parser for every handled or unhandled type, then passes the raw dictionary
        // to the packet sniffer.
        parser.destroy();
        CSingletonMonobehaviour<CPacketSniffer>.Instance.sniff(data);
    }
    /// <summary>
    /// Decides what follows leaving the prize screen. Only a non-empty band manager, multiplay room
    /// mode and a common-user or friend battle lead to a social message count request. Every other
    /// combination goes straight to the main menu.
    /// </summary>
    public static void check_posting_count()
    {
        var room_mode = CSingletonMonobehaviour<CGameBoardManager>.Instance.RoomMode;
        var people_type = CSingletonMonobehaviour<CGameBoardManager>.Instance.battle_people_type;
        if (CSingletonMonobehaviour<CBandManager>.Instance.is_empty())
        {
            goto_main();
            return;
        }
        if (room_mode != ROOM_MODE.MULTIPLAY_MODE)
        {
            goto_main();
            return;
        }

        // The initial value is a placeholder, since each switch branch either reassigns it or
        // returns.
        var social_mode = SOCIAL_MESSAGE_TYPE.POSTING_MULTIPLAY;
        switch (people_type)
        {
            // Common-user battles map to the multiplay posting type, and friend battles to the
            // friend-battle posting type.
            case BATTLE_PEOPLE_TYPE.COMMON_USER:
                social_mode = SOCIAL_MESSAGE_TYPE.POSTING_MULTIPLAY;
                break;
            case BATTLE_PEOPLE_TYPE.FRIEND:
                social_mode = SOCIAL_MESSAGE_TYPE.POSTING_FRIEND_BATTLE;
                break;
            // Any other people type skips the request and returns to the main menu.
            default:
                goto_main();
                return;
        }
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_get_social_message_count_req(social_mode);
    }

    /// <summary>
    /// 게임의 모든 게임에서 메인으로 돌아가기 행위는 이 함수로 집중
    /// </summary>
    public static void goto_main()
    {
        // Every UI is hidden first so that only the main menu is visible when it is shown next.
        CUIManager.get_uimanager().set_visible_all(false);
        CUIManager.get_uimanager().set_visible(UISTATE.MAIN_MENU, true);
        var main_menu_ui = CUIManager.get_uimanager().get_object(UISTATE.MAIN_MENU).GetComponent<CMainMenuUI>();

        // The market review event is checked before the main menu runs enter_ui.
        CSingleton<CGameEventManager>.Instance.check_market_review_event();
        main_menu_ui.enter_ui();

        // The money effect on the main bar animates from the owner's previous money to the current
        // money.
        var bar = CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_MAIN_BAR).GetComponent< CUserinfoBarUI>();
        bar.GetComponent<CGameMoneyEffectUI>().refresh(
            CSingleton<CUserManager>.Instance.Owner.prev_money,
            CSingleton<CUserManager>.Instance.Owner.money
            );
    }

    /// <summary>
    /// Reads a block list message: a block type short, a byte count, then that many block numbers.
    /// Each number is resolved to a reference block on the main load, and a count of 0 returns an
    /// empty list.
    /// </summary>
    List<MarbleGameServer.ReferenceData.RefBlock> parse_blocks_msg(CPacketParser parser)
    {
        // Popped to keep the read position aligned, and not used in building the list.
        short block_type = (short)parser.pop();
        byte size = (byte)parser.pop();

        List<RefBlock> ref_blocks = new List<RefBlock>();

        for (byte i = 0; i < size; i++)
        {
            short block_number = (short)parser.pop();
            RefBlock block = CSingletonMonobehaviour<CGameBoardManager>
                .Instance.find_block(LOAD_TYPE.main, block_number);
            ref_blocks.Add(block);
        }
        return ref_blocks;
    }
}
