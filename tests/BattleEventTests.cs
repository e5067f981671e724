/*
 * Plays whole battles through a scripted session and checks the text snapshots it keeps. Each test
 * logs in, walks the menus to a battle with battle or battle_with_character, then chains tap, wait
 * and show steps. The roll and turn helpers expand to several newline-separated steps that roll
 * fixed numbers through the GM cheat popups. Assertions read run.shows in the order of the show
 * steps, and read run.log and run.output for server requests and refused taps. Money is checked
 * against 500,000, the start that the 5% tax test implies, or against a MARBLE_BATTLE_MONEY value
 * set before the script.
 */
using Xunit;

// The board's events in a battle against the server stand-in's opponent, reached with the GM fixed roll
// (an even number comes as a double). In the single play grade the opponent plays first: 7, 12, 14, 21, 23.
public class BattleEventTests
{
    /// <summary>
    /// CHANNEL and GRADE are bare paths: battle puts the tap verb before them, and CHANNEL gets a
    /// "#" and the channel number after it.
    /// </summary>
    const string CHANNEL = "POPUP_GAME_MODE_ENTRANCE/Panel_scroll_area_mode_channel/location_grid/panel_item_mode_channel(Clone)";
    const string GRADE = "POPUP_GAME_MODE_SELECT/Panel_scroll_area_mode_grade/location_grid/panel_item_mode_grade(Clone)";
    const string CLOSE_CITY = "tap POPUP_BUY_CITY/buy_city/Button_close";
    /// <summary>
    /// GIFT ends in "Button_0" and a digit completes it, so GIFT + "6" taps Button_06.
    /// </summary>
    const string GIFT = "tap POPUP_INGAME_PRESENT/Panel_scroll_area_present/location_grid/Panel_present_img(Clone)/Button_0";

    // The grade of the channel (1: single play, 2: rookie, where the player plays first), then the first turn card.
    static CGameRun battle(int channel, params string[] before_the_cards)
    {
        // The before_the_cards taps come after wait 4, so they land on the ready panel before the
        // turn card is picked. In single play, the closing wait 8 lets the opponent's first turn
        // pass, so the caller's steps start at the player's roll.
        return new CGameRun().login("tester1").then("tap MAIN_MENU/Button_start", "tap " + CHANNEL + "#" + channel, "tap " + GRADE, "wait 4")
            .then(before_the_cards).then("tap POPUP_INGAME_TURN_CARD/t_card_02", "wait 8");
    }

    static string roll(int number)
    {
        // Both taps sit in one string split by a newline, as turn chains its steps. D2 pads the
        // number, so roll(8) taps Button_08 and roll(12) taps Button_12.
        return string.Format("tap POPUP_INGAME_CHEAT_BUTTON/cheat\ntap POPUP_INGAME_CHEAT_DICES/Button_{0:D2}", number);
    }

    // a roll whose block asks something, the answer, and the opponent's turn after it
    static string turn(int number, string answer)
    {
        // An empty answer leaves a blank step, which the tests use where no popup is to be
        // answered.
        return roll(number) + "\nwait 3\n" + answer + "\nwait 8";
    }

    [Fact]
    public void the_desert_island_lets_a_double_or_money_out_and_a_rivals_island_is_taken_over()
    {
        // Rolling 8 from the start stops on the desert island. The roll for a double shows a 5,
        // and paying the 100,000 out leaves 500,000 − 100,000 = 400,000 by turn 3.
        CGameRun run = battle(1).then(roll(8), "wait 10", "show", "tap POPUP_INGAME_ESCAPE_ISLAND/Button_roll", roll(5), "show",
            "wait 10", "tap POPUP_INGAME_ESCAPE_ISLAND/Button_cash", "show").play();
        Assert.Contains("POPUP_INGAME_ESCAPE_ISLAND\n  Button_cash\n  num_01 \"100,000\"", run.shows[0]);
        Assert.Contains("roll_num [ms_c5]", run.shows[1]);
        Assert.Contains("num_turn \"3\"", run.shows[2]);
        Assert.Contains("num_money \"400,000\"", run.shows[2]);
        Assert.Contains("POPUP_INGAME_ROLL\n", run.shows[2]);

        // the opponent buys Galapagos in its fourth turn; its toll, then taking it over for twice its price
        run = battle(1).set("MARBLE_BATTLE_MONEY", "2000000").then(turn(4, CLOSE_CITY), turn(5, CLOSE_CITY), turn(1, CLOSE_CITY),
            turn(3, "tap POPUP_BUY_CITY/buy_resort/Button_close"), "tap POPUP_INGAME_USER_INPUT/Button_cancel", roll(8), "wait 6", "show",
            "tap CHARGE_ISLAND/popup_ingame_charge_island/house06/button_base", "wait 3", "show").play();
        // With 2,000,000 to start, the 300,000 toll on the opponent's island leaves 1,700,000. The
        // cancel before roll(8) declines the skill that the fourth turn asks about.
        Assert.Contains("cost_num \"400,000\"\n        toll_num \"300,000\"", run.shows[0]);
        Assert.Contains("num_money \"1,700,000\"", run.shows[0]);
        // Taking over for the 400,000 shown as cost_num leaves 1,700,000 − 400,000 = 1,300,000.
        Assert.Contains("num_money \"1,300,000\"", run.shows[1]);
        Assert.Contains("num_money \"1,440,000\"", run.shows[1]);
        // The owner change to 0 in the log is what marks the takeover itself.
        Assert.Contains("owner changed to 0", run.log);
    }

    [Fact]
    public void a_whole_city_becomes_a_star_city_when_the_money_does()
    {
        // Taipei is bought at the roll of 4 with house04. Rolls of 10, 11 and 11 bring the player
        // back to Taipei, where the buy popup now offers the star city.
        string[] back_to_taipei = { turn(4, "tap POPUP_BUY_CITY/buy_city/house04/button_base"), turn(10, CLOSE_CITY), turn(11, CLOSE_CITY), roll(11), "wait 4" };
        CGameRun run = battle(1).then(back_to_taipei).then("show", "tap POPUP_BUY_CITY/build_starcity/house05/button_base", "show").play();
        Assert.Contains("house05\n      button_base\n        num01 \"140,000\"\n        num02 \"234,500\"", run.shows[0]);
        Assert.Contains("num_money \"460,000\"", run.shows[0]);
        Assert.Contains("POPUP_INGAME_SYSTEMUI_STARCITY\n  img_location \"Taipei\"", run.shows[1]);
        // The star city costs the 140,000 shown as num01: 460,000 − 140,000 = 320,000.
        Assert.Contains("num_money \"320,000\"", run.shows[1]);

        // This run takes the same route with 150,000 to start. The two later stops get no close
        // tap, and the star city tap leaves 110,000 with no star city notice.
        back_to_taipei[1] = turn(10, "");
        back_to_taipei[2] = turn(11, "");
        run = battle(1).set("MARBLE_BATTLE_MONEY", "150000").then(back_to_taipei).then("tap POPUP_BUY_CITY/build_starcity/house05/button_base", "show").play();
        Assert.Contains("num_money \"110,000\"", run.shows[0]);
        Assert.DoesNotContain("POPUP_INGAME_SYSTEMUI_STARCITY", run.shows[0]);
    }

    [Fact]
    public void a_chance_card_is_read_and_a_kept_one_halves_a_toll_later()
    {
        // Tax Audit takes 5% of 500,000, so 500,000 − 25,000 = 475,000. Tapping the card popup
        // closes it.
        CGameRun run = battle(1).then(roll(3), "wait 3", "show", "tap POPUP_SPELLCARD", "show").play();
        Assert.Contains("card_detail \"Pay 5% of your assets.\"\n  card_name \"Tax Audit\"", run.shows[0]);
        Assert.Contains("num_money \"475,000\"", run.shows[1]);
        Assert.DoesNotContain("POPUP_SPELLCARD", run.shows[1]);

        // In the rookie grade the player rolls first and saves Toll Discount. After the opponent's
        // turn, a roll of 1 reaches the rival's Taipei (3 + 1 = 4, the block the roll of 4 buys in
        // other tests). The using popup and the paid toll both show 58,625.
        run = battle(2).then(roll(3), "wait 3", "tap POPUP_SPELLCARD", "show", "tap CHANCECARD_SAVE/Button_yes", "wait 8", roll(1), "wait 3", "show",
            "tap CHANCECARD_USING/Button_yes", "show").play();
        Assert.Contains("CHANCECARD_SAVE\n  Button_yes\n  Button_no\n  spellcard_detail \"Pay half the toll", run.shows[0]);
        Assert.Contains("spellcard_name \"Toll Discount\"\n  spellcard_detail \"Pay half the toll the next time you visit a rival city. You may keep this card.\"\n  cash_num \"58,625\"", run.shows[1]);
        Assert.Contains("POPUP_PAY_CITY\n  img_location \"Taipei\"\n  cash_num \"58,625\"", run.shows[2]);
    }

    [Fact]
    public void action_cards_and_a_dice_skill_bought_before_the_start_are_used_when_asked()
    {
        // card01, card02 and the odd dice skill for 15,000 are bought on the ready panel. The
        // second dice skill can't be tapped once one is bought, and output reports this as taking
        // no touch. The first ask is declined, and Angel is used at Cairo: the toll notice shows
        // 150,750 while the pay popup shows 0, and slot 02 empties.
        CGameRun run = battle(1, "tap BATTLE_LOADING/card_panel/ready_01/card01", "tap BATTLE_LOADING/card_panel/ready_01/card02",
            "tap BATTLE_LOADING/card_panel/ready_01/Button_dice_02/dice_01", "show", "tap BATTLE_LOADING/card_panel/ready_01/Button_dice_03/dice_01")
            .then("show", "tap POPUP_INGAME_ASK_ACTIONCARD/Button_cancel", roll(7), "wait 3", "show", "tap POPUP_INGAME_ASK_ACTIONCARD/Button_ok", "show",
            "wait 8", "tap POPUP_INGAME_ASK_ACTIONCARD/Button_cancel", "tap POPUP_INGAME_ROLL/Button_skill", "show").play();
        Assert.Contains("card01_01\n        card_img [ms_acard_double]\n      card02_01\n        card_img [ms_acard_angel]", run.shows[0]);
        Assert.Contains("img_dice [icon_diceskill_odd]\n          num_cost \"15,000\"\n          img_gray\n          img_purchased", run.shows[0]);
        Assert.Contains("Button_dice_03/dice_01 takes no touch", run.output);
        Assert.Contains("slot_get_chance_card01 [ms_acard_doubles]\n      slot_get_chance_card02 [ms_acard_angels]", run.shows[1]);
        Assert.Contains("card_title \"Angel\"", run.shows[2]);
        Assert.Contains("POPUP_INGAME_USE_ACTIONCARD_NOTIFY\n  img_card [ms_actioncard_tollcost]\n  cash_num \"150,750\"", run.shows[3]);
        Assert.Contains("POPUP_PAY_CITY\n  img_location \"Cairo\"\n  cash_num \"0\"", run.shows[3]);
        Assert.DoesNotContain("slot_get_chance_card02", run.shows[3]);
        Assert.Contains("img_skill [icon_diceskill_odd]", run.shows[4]);
        // The odd dice skill must give an odd roll; the pattern takes one odd digit right before
        // the closing bracket.
        Assert.Matches("roll_num \\[ms_c[13579]\\]", run.shows[4]);

        // Using card01 at the player's own first turn shows two img_double marks, and its slot
        // then holds ms_acard_halfs instead of ms_acard_doubles.
        run = battle(2, "tap BATTLE_LOADING/card_panel/ready_01/card01", "tap BATTLE_LOADING/card_panel/ready_01/card02")
            .then("tap POPUP_INGAME_ASK_ACTIONCARD/Button_ok", "tap POPUP_INGAME_ROLL/Button_roll", "show").play();
        Assert.Contains("img_double\n    img_double", run.shows[0]);
        Assert.Contains("slot_get_chance_card01 [ms_acard_halfs]", run.shows[0]);
        Assert.DoesNotContain("ms_acard_doubles", run.shows[0]);
    }

    [Fact]
    public void the_next_battles_ready_panel_sells_the_first_action_card_first_again()
    {
        // start is joined with newlines so the same steps can run twice. MARBLE_BATTLE_TURNS 1
        // ends the first battle after one turn, and the result and prize popups lead back to the
        // menu.
        string start = string.Join("\n", "tap MAIN_MENU/Button_start", "tap " + CHANNEL + "#2", "tap " + GRADE, "wait 4");
        CGameRun run = new CGameRun().login("tester1").set("MARBLE_BATTLE_TURNS", "1").then(start, "tap BATTLE_LOADING/card_panel/ready_01/card01",
            "tap POPUP_INGAME_TURN_CARD/t_card_02", "wait 4", "tap POPUP_INGAME_ROLL/Button_roll", "wait 3", CLOSE_CITY, "wait 10",
            "tap POPUP_INGAME_RESULT/Button_ok", "tap GAME_RESULT_PRIZE_UI/prize_box/box_02", "wait 2", "tap GAME_RESULT_PRIZE_UI/Button_ok", "wait 2",
            start, "tap BATTLE_LOADING/card_panel/ready_01/card02").play();
        // In the second battle's ready panel card02 refuses the touch, so card01 is again the one
        // on sale first.
        Assert.Contains("BATTLE_LOADING/card_panel/ready_01/card02 takes no touch", run.output);
    }

    [Fact]
    public void the_move_skill_cools_down_then_moves_the_player_within_its_reach()
    {
        // Three turns (1, 1, 3) bring the Dash cooldown down to 1, and the fourth turn asks about
        // it. After OK the choice is empty and the cooldown is back at 5. Of the taps on main_13
        // and main_09, Bali is the choice that stands, and the player ends there.
        CGameRun run = battle(1).then(turn(1, CLOSE_CITY), turn(1, CLOSE_CITY), turn(3, "tap POPUP_BUY_ISLAND/Button_cancel"), "show",
            turn(1, CLOSE_CITY), "show", "tap POPUP_INGAME_USER_INPUT/Button_ok", "wait 2", "show",
            "tap worldtour(Clone)/main_13", "tap worldtour(Clone)/main_09", "show", "tap CHOICE_CITY_FOR_SKILLMOVE/Button_ok", "wait 4", "show").play();
        Assert.Contains("slot_skill01_time \"1\"\n      slot_skill01_off [skill_101_01g]", run.shows[0]);
        Assert.Contains("skill_detail \"Dash\"", run.shows[1]);
        Assert.Contains("CHOICE_CITY_FOR_SKILLMOVE\n  img_location \"\"", run.shows[2]);
        Assert.Contains("slot_skill01_time \"5\"", run.shows[2]);
        Assert.Contains("CHOICE_CITY_FOR_SKILLMOVE\n  img_location \"Bali\"\n  Button_ok", run.shows[3]);
        Assert.Contains("img_location \"Bali\"", run.shows[4]);

        // not now: the roll as usual, and the skill is asked again next turn
        run = battle(1).then(turn(1, CLOSE_CITY), turn(1, CLOSE_CITY), turn(3, "tap POPUP_BUY_ISLAND/Button_cancel"), turn(1, CLOSE_CITY),
            "tap POPUP_INGAME_USER_INPUT/Button_cancel", "show", turn(1, CLOSE_CITY), "show").play();
        // Declining the skill leads straight to the roll popup, and the next turn's show has the
        // ask again.
        Assert.Contains("POPUP_INGAME_ROLL\n", run.shows[0]);
        Assert.Contains("POPUP_INGAME_USER_INPUT", run.shows[1]);
    }

    [Fact]
    public void a_mission_pays_who_does_it_first_and_one_not_done_in_time_is_canceled()
    {
        // Three rolls of 10 reach Paris on the third. The mission's 100,000 lifts the money from
        // 500,000 to 600,000, and the next mission is a double rolled twice.
        CGameRun run = battle(1).then("show", turn(10, CLOSE_CITY), turn(10, CLOSE_CITY), roll(10), "wait 3", "show", "wait 2", CLOSE_CITY, "wait 2", "show").play();
        Assert.Contains("mission_detail \"Visit Paris.\"\n    mission_detail01 \"100,000\"", run.shows[0]);
        Assert.Contains("player_01_num \"0/1\"", run.shows[0]);
        Assert.Contains("POPUP_INGAME_MISSION_SUCCESS\n  slot_user_nickname \"tester1_nick\"\n  img_char [ms_char_gina_in]\n  mission_detail \"Visit Paris.\"", run.shows[1]);
        Assert.Contains("player_01_num \"1/1\"", run.shows[1]);
        Assert.Contains("num_money \"600,000\"", run.shows[2]);
        Assert.Contains("mission_detail \"Roll a double 2 times.\"", run.shows[2]);

        // Rolls of 1, 1 and 3 end the Paris mission unvisited. The canceled notice is gone three
        // waits later, and the new mission is listed.
        run = battle(1).then(turn(1, CLOSE_CITY), turn(1, CLOSE_CITY), roll(3), "wait 3", "tap POPUP_BUY_ISLAND/Button_cancel", "wait 1", "show", "wait 3", "show").play();
        Assert.Contains("POPUP_INGAME_MISSION_CANCELED\n  slot_user_nickname \"tester1_nick\"", run.shows[0]);
        Assert.Contains("mission_detail \"Roll a double 2 times.\"\n    mission_detail01 \"100,000\"", run.shows[1]);
        Assert.DoesNotContain("POPUP_INGAME_MISSION_CANCELED", run.shows[1]);
    }

    [Fact]
    public void the_world_tour_goes_where_the_player_chooses_and_the_tax_office_takes_a_tenth_of_the_assets()
    {
        // 9 + 9 + 6 = 24 reaches the world tour. The choice stays empty until main_27 names the
        // Tax Office, whose tax is a tenth of 500,000: 50,000, leaving 450,000.
        CGameRun run = battle(1).then(turn(9, CLOSE_CITY), turn(9, CLOSE_CITY), roll(6), "wait 10", "wait 3", "show",
            "tap worldtour(Clone)/main_24", "tap worldtour(Clone)/main_27", "show", "tap CHOICE_CITY_FOR_TRAVEL/Button_ok", "wait 2", "show").play();
        Assert.Contains("CHOICE_CITY_FOR_TRAVEL\n  img_location \"\"", run.shows[0]);
        Assert.Contains("CHOICE_CITY_FOR_TRAVEL\n  img_location \"Tax Office\"\n  Button_ok", run.shows[1]);
        Assert.Contains("POPUP_INGAME_SYSTEMUI_TAX\n  cash_num \"50,000\"", run.shows[2]);
        Assert.Contains("num_money \"450,000\"", run.shows[2]);

        // short of money for the tax: a city is sold first (half its price)
        run = battle(1).set("MARBLE_BATTLE_MONEY", "150000").then(turn(4, "tap POPUP_BUY_CITY/buy_city/house04/button_base"), turn(11, ""), turn(11, ""),
            roll(1), "wait 3", "show", "tap worldtour(Clone)/main_04", "tap CHOICE_CITY_FORCE_SELL/Button_ok", "wait 2", "show").play();
        // Buying Taipei leaves the 10,000 shown, so its price is 140,000, and 4 + 11 + 11 + 1 = 27
        // lands on the Tax Office. The tax is a tenth of 10,000 + 140,000, which is 15,000, so
        // main_04 is sold for half of 140,000: 10,000 + 70,000 − 15,000 = 65,000.
        Assert.Contains("POPUP_INGAME_SYSTEMUI_TAX\n  cash_num \"15,000\"", run.shows[0]);
        Assert.Contains("CHOICE_CITY_FORCE_SELL\n  img_location \"\"", run.shows[0]);
        Assert.Contains("num_money \"10,000\"", run.shows[0]);
        Assert.Contains("num_money \"65,000\"", run.shows[1]);

        // four of the five cities of a line: the alert
        string buy = "tap POPUP_BUY_CITY/buy_city/house01/button_base";
        // Buys at roll totals 25, 26 and 30 bring no alert, while the buy at 31 is the fourth and
        // brings it. The cancels decline skill asks.
        run = battle(1).then(turn(9, CLOSE_CITY), turn(9, CLOSE_CITY), turn(7, buy), turn(1, buy), "tap POPUP_INGAME_USER_INPUT/Button_cancel",
            turn(4, buy), "show", "tap POPUP_INGAME_USER_INPUT/Button_cancel", roll(1), "wait 3", buy, "show").play();
        Assert.DoesNotContain("POPUP_MONOPOLY_ALERT", run.shows[0]);
        Assert.Contains("POPUP_MONOPOLY_ALERT", run.shows[1]);
    }

    [Fact]
    public void the_lucky_game_rolls_three_times_for_the_prize_of_the_lucky_numbers_met()
    {
        CGameRun run = battle(2).then(turn(9, CLOSE_CITY), roll(7), "wait 6", "show", "tap INGAME_LUCKY_GAME/Button_roll", "tap INGAME_LUCKY_GAME/Button_roll",
            "wait 3", "tap INGAME_LUCKY_GAME/Button_roll", "wait 4", "tap INGAME_LUCKY_GAME/Button_roll", "wait 3", "show", "wait 3", "show").play();
        // The second Button_roll tap comes at once and is refused as not active.
        Assert.Contains("INGAME_LUCKY_GAME/Button_roll is not active", run.output);
        Assert.Contains("num_cost_01 \"20,000\"\n  num_002 \"3\"", run.shows[0]);
        Assert.Contains("roll_num_001\n    roll_num [ms_c7]\n  roll_num_002\n    roll_num [ms_c5]\n  roll_num_003\n    roll_num [ms_c8]", run.shows[0]);
        Assert.Contains("num_receive_01 \"200,000\"\n  num_receive_02 \"100,000\"\n  num_receive_03 \"40,000\"\n  num_receive_04 \"20,000\"\n  num_receive_05 \"0\"", run.shows[0]);
        Assert.Contains("num_002 \"0\"\n  num_receive_result \"40,000\"", run.shows[1]);
        Assert.Contains("roll_num_103\n    roll_num [ms_c7]\n  roll_num_103_ef", run.shows[1]);
        // Rolls of 7, 5 and 8 win 40,000 for the 20,000 fee: 500,000 − 20,000 + 40,000 = 520,000.
        Assert.Contains("num_money \"520,000\"", run.shows[2]);
    }

    [Fact]
    public void gifts_come_from_the_game_money_and_emoticons_show_on_the_slot()
    {
        // There are six gift taps (06, 06 before reopening, 05, 06, 06, 05). The second and the
        // last are the unsent ones, so the count below expects 6 − 2 = 4 requests.
        CGameRun run = battle(1).then("tap BATTLE_PLAY_ROOM/slot_02/Button_gift", GIFT + "6", "wait 1", "show", GIFT + "6",
            "tap BATTLE_PLAY_ROOM/slot_02/Button_gift", GIFT + "5", "tap BATTLE_PLAY_ROOM/slot_02/Button_gift", GIFT + "6",
            "tap BATTLE_PLAY_ROOM/slot_02/Button_gift", GIFT + "6", "tap BATTLE_PLAY_ROOM/slot_02/Button_gift", "show",
            GIFT + "5", "tap POPUP_INGAME_PRESENT/Button_close", "tap BATTLE_PLAY_ROOM/Button_chat", "tap POPUP_INGAME_CHAT/emoticon_page/Button_02", "show").play();
        Assert.Contains("Button_gift\n    present\n      img_present [ms_gift_jet]", run.shows[0]);
        Assert.Contains("num_01 \"150,000\"", run.shows[0]);
        Assert.Contains("img_present [ms_gift_yacht]", run.shows[1]);
        Assert.Contains("num_01 \"20,000\"", run.shows[1]);
        // By now Button_05 (30,000) has the list_gift_none background, and the last tap on it is
        // the one the money can't pay.
        Assert.Contains("Button_05\n          img_present [ms_gift_yacht]\n          num_01 \"30,000\"\n          Background [list_gift_none]", run.shows[1]);
        // a second gift before the popup is opened again, and one the money can't pay, are not sent
        Assert.Equal(4, run.log.Split("[server] PLAY_DATA GIVE_BATTLE_GIFT_REQ").Length - 1);
        // The chat's emoticon Button_02 puts emo_angry_01 on the slot and closes the chat popup.
        Assert.Contains("emoticon_box\n      img_emoticon [emo_angry_01]", run.shows[2]);
        Assert.DoesNotContain("POPUP_INGAME_CHAT", run.shows[2]);
    }

    [Fact]
    public void a_player_whose_rolls_run_out_of_time_twice_is_played_for_until_the_next_turn()
    {
        // With no roll, the turns time out. There is no restart popup at the first show, and the
        // second reaches turn 2. After the next timeout the main scene shows the restart waiting
        // popup without the battle room. The player is back at turn 3's roll, and the log has
        // KEEP_ALIVE requests.
        CGameRun run = battle(1).then("wait 12", "show", "wait 14", "show", "wait 12", "show", "wait 8", "show").play();
        Assert.DoesNotContain("POPUP_BATTLE_RESTART_WAITING", run.shows[0]);
        Assert.Contains("num_turn \"2\"", run.shows[1]);
        Assert.Contains("scene main\nPOPUP_BATTLE_RESTART_WAITING", run.shows[2]);
        Assert.DoesNotContain("BATTLE_PLAY_ROOM", run.shows[2]);
        Assert.Contains("num_turn \"3\"", run.shows[3]);
        Assert.Contains("POPUP_INGAME_ROLL\n", run.shows[3]);
        Assert.Contains("[server] KEEP_ALIVE from tester1", run.log);
    }

    [Fact]
    public void island_decisions_left_unanswered_answer_themselves_when_the_decision_time_is_up()
    {
        // the desert island: a roll for a double
        CGameRun run = battle(1).then(roll(8), "wait 10", "show", "wait 10", "show").play();
        // Left unanswered for ten more, the escape popup closes, and CHOICE_ESCAPE_ISLAND_RESULT
        // is sent for the player.
        Assert.Contains("POPUP_INGAME_ESCAPE_ISLAND", run.shows[0]);
        Assert.DoesNotContain("POPUP_INGAME_ESCAPE_ISLAND", run.shows[1]);
        Assert.Contains("[server] PLAY_DATA CHOICE_ESCAPE_ISLAND_RESULT", run.log);
        Assert.Contains("POPUP_INGAME_ROLL\n", run.shows[1]);

        // a rival's island: not taken over, and the next turn comes
        run = battle(1).set("MARBLE_BATTLE_MONEY", "2000000").then(turn(4, CLOSE_CITY), turn(5, CLOSE_CITY), turn(1, CLOSE_CITY),
            turn(3, "tap POPUP_BUY_CITY/buy_resort/Button_close"), "tap POPUP_INGAME_USER_INPUT/Button_cancel", roll(8), "wait 6", "show", "wait 10", "show").play();
        // This is the same island as the takeover test. With no answer the money stays at
        // 1,700,000 after the toll, the owner does not change, and turn 6 comes.
        Assert.Contains("CHARGE_ISLAND", run.shows[0]);
        Assert.DoesNotContain("CHARGE_ISLAND", run.shows[1]);
        Assert.Contains("num_money \"1,700,000\"", run.shows[1]);
        Assert.Contains("num_turn \"6\"", run.shows[1]);
        Assert.DoesNotContain("owner changed to 0", run.log);
    }

    // The single play battle with the character of the card at slot n of my room active (2: Tom, 4: Luna).
    static CGameRun battle_with_character(int slot)
    {
        // The character screen is reached through the character tutorial's gray background before
        // slot n is picked. The rest follows battle(1).
        return new CGameRun().login("tester1").then("tap MAIN_MENU/Button_char", "tap TUTORIAL_GUIDE_CHARACTER/bg_gray", "tap CHARACTER_LIST/char_slot_0" + slot,
            "tap CHARACTER_LIST/Button_back", "tap MAIN_MENU/Button_start", "tap " + CHANNEL + "#1", "tap " + GRADE, "wait 4", "tap POPUP_INGAME_TURN_CARD/t_card_02", "wait 8");
    }

    [Fact]
    public void a_ready_toll_hike_doubles_a_chosen_citys_toll_and_a_typhoon_pulls_the_rival_to_the_chosen_block()
    {
        // Tom buys Beijing's land (30,000), where the opponent comes in its sixth turn, and hikes its toll in his fifth
        CGameRun run = battle_with_character(2).then(turn(1, CLOSE_CITY), turn(1, "tap POPUP_BUY_CITY/buy_city/house01/button_base"),
            turn(3, "tap POPUP_BUY_ISLAND/Button_cancel"), turn(1, CLOSE_CITY), "show", "tap POPUP_INGAME_USER_INPUT/Button_ok", "wait 2", "show",
            "tap worldtour(Clone)/main_02", "tap CHOICE_CITY_FOR_SKILLTOLLCOST/Button_ok", "wait 2", "show", "wait 2", turn(3, CLOSE_CITY), "show").play();
        Assert.Contains("skill_detail \"Toll Hike\"", run.shows[0]);
        Assert.Contains("CHOICE_CITY_FOR_SKILLTOLLCOST\n  img_location \"\"", run.shows[1]);
        // Choosing main_02 names Beijing. The opponent then lands there and pays the doubled
        // 6,000, so 500,000 − 30,000 + 6,000 = 476,000.
        Assert.Contains("POPUP_INGAME_SYSTEMUI_INC_TOLLCOST\n  img_location \"Beijing\"", run.shows[2]);
        // the land's toll of 3,000, twice
        Assert.Contains("num_money \"476,000\"", run.shows[3]);

        // Luna's Super Typhoon (her grade 3) is ready in her third turn
        run = battle_with_character(4).then(turn(1, CLOSE_CITY), turn(1, CLOSE_CITY), "show", "tap POPUP_INGAME_USER_INPUT/Button_ok", "wait 2", "show",
            "tap worldtour(Clone)/main_09", "tap CHOICE_CITY_CHANGE/Button_ok", "wait 8", "show").play();
        // Luna's skill is asked after two turns of 1. Choosing main_09 pulls the opponent there,
        // the log shows SKILL_FLYING, and the roll popup comes back after.
        Assert.Contains("skill_detail \"Super Typhoon\"", run.shows[0]);
        Assert.Contains("CHOICE_CITY_CHANGE\n  img_location \"\"", run.shows[1]);
        Assert.Contains("recv playdata SKILL_FLYING", run.log);
        Assert.Contains("POPUP_INGAME_ROLL\n", run.shows[2]);
    }
}
