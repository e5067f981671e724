/*
 * Drives the game host through battles, each test building a CGameRun command list, playing it in
 * a fresh host, then checking the text of each show and the server's log. single_play and
 * cheat_roll supply the shared steps. single_play logs an account in, enters the first channel's
 * grade, takes the first turn card and waits out the opponent's turn. cheat_roll fixes the next
 * dice roll to a number. Other channels are picked with a # suffix on the channel path. Settings
 * passed through set change the battle money, the number of turns and the account experience the
 * server starts with.
 */
using Xunit;

// A battle from the channel screen to the prize boxes, against the server stand-in's opponents.
public class BattleTests
{
    const string CHANNEL = "POPUP_GAME_MODE_ENTRANCE/Panel_scroll_area_mode_channel/location_grid/panel_item_mode_channel(Clone)";
    const string GRADE = "POPUP_GAME_MODE_SELECT/Panel_scroll_area_mode_grade/location_grid/panel_item_mode_grade(Clone)";
    /// <summary>
    /// Written as a whole command, unlike CHANNEL and GRADE, so it can be passed to then or joined
    /// into a command string as it is.
    /// </summary>
    const string FIRST_CARD = "tap POPUP_INGAME_TURN_CARD/t_card_02";

    // The single play channel's grade, the first card, then the opponent's first turn (7 to Cairo, bought whole).
    static CGameRun single_play(string id)
    {
        // The wait of 2 gives the turn cards time to appear before the tap, and the final wait of
        // 8 lets the opponent's first turn finish, so tests built on this start at tester1's own
        // roll.
        return new CGameRun().login(id).then("tap MAIN_MENU/Button_start", "tap " + CHANNEL, "tap " + GRADE, "wait 2", FIRST_CARD, "wait 8");
    }

    /// <summary>
    /// Returns two commands in one string, opening the cheat popup and then tapping the fixed die;
    /// then splits it at the newline, so callers pass it as a single argument.
    /// </summary>
    static string cheat_roll(int number)
    {
        // {0:D2} pads to two digits, so 4 gives Button_04 and 11 gives Button_11.
        return string.Format("tap POPUP_INGAME_CHEAT_BUTTON/cheat\ntap POPUP_INGAME_CHEAT_DICES/Button_{0:D2}", number);
    }

    [Fact]
    public void channels_list_their_costs_and_a_grade_beyond_the_money_asks_to_charge()
    {
        // shows[0] is the channel list and shows[1] the fourth channel's grade. shows[2] is the
        // prompt after the individual button, shows[3] follows closing the charge popup and
        // shows[4] follows the back key.
        CGameRun run = new CGameRun().login("tester1").then("tap MAIN_MENU/Button_start", "show",
            "tap " + CHANNEL + "#4", "tap " + GRADE, "show", "tap " + GRADE + "/team_select/Button_individual", "show",
            "tap MESSAGEBOX_TWOBUTTONS/common/Button_ok", "tap POPUP_CHARGE_GAMEMONEY/Button_close", "show", "key Escape", "show").play();
        Assert.Contains("Label_02 \"Rookie Channel\"", run.shows[0]);
        Assert.Contains("num_05 \"300,000\"", run.shows[0]);
        Assert.Contains("Label_title \"Master Channel\"", run.shows[1]);
        Assert.Contains("Button_team", run.shows[1]);
        Assert.Contains("Label_text \"Not enough game money. Charge some now?\"", run.shows[2]);
        // The refused entry must not start the loading screen.
        Assert.DoesNotContain("BATTLE_LOADING", run.shows[2]);
        // the charge popup closed, the grade screen is there again and the back key goes on to the channels
        Assert.Contains("POPUP_GAME_MODE_SELECT", run.shows[3]);
        Assert.Contains("POPUP_GAME_MODE_ENTRANCE", run.shows[4]);
    }

    [Fact]
    public void single_play_loads_the_room_and_the_turn_cards_choose_themselves_in_time()
    {
        // No card is tapped here: the wait of 15 lets the turn cards' timer run out, so a card is
        // chosen without the player.
        CGameRun run = new CGameRun().login("tester1").then("tap MAIN_MENU/Button_start", "tap " + CHANNEL, "tap " + GRADE, "show",
            "wait 15", "show").play();
        Assert.Contains("text_title \"World Tour\"", run.shows[0]);
        Assert.Contains("char1_user_nickname \"Rival 1\"", run.shows[0]);
        Assert.Contains("slot_user_nickname \"tester1_nick\"", run.shows[0]);
        // num_money is the battle money, 500,000 in this channel; other tests change it through
        // MARBLE_BATTLE_MONEY.
        Assert.Contains("num_money \"500,000\"", run.shows[0]);
        Assert.Contains("POPUP_INGAME_TURN_CARD", run.shows[0]);
        Assert.Contains("[server] PLAY_DATA PLAYER_ORDERING_NOTIFY", run.log);
        Assert.DoesNotContain("POPUP_INGAME_TURN_CARD", run.shows[1]);
        Assert.DoesNotContain("BATTLE_LOADING", run.shows[1]);
        Assert.Contains("num_turn \"1\"", run.shows[1]);
    }

    [Fact]
    public void multiplay_waits_for_a_match_or_the_back_key_leaves_for_the_mode_screen_then_loads_the_room_with_the_opponent()
    {
        // the back key leaves the waiting room before the match, for the mode screen, and the grade is entered again
        CGameRun run = new CGameRun().login("tester1").then("tap MAIN_MENU/Button_start", "tap " + CHANNEL + "#2", "tap " + GRADE, "show",
            "key Escape", "show", "tap " + GRADE, "wait 2", "show").play();
        // The 00:0 prefix pins only the waiting timer's first ten seconds, whatever the last digit
        // is.
        Assert.Contains("img_search [ms_txt_search_user]", run.shows[0]);
        Assert.Contains("Label_time \"00:0", run.shows[0]);
        Assert.DoesNotContain("Rival 1", run.shows[0]);
        // The back key must reach the server as an exit request, not only close the screen.
        Assert.Contains("[server] EXIT_WAITINGROOM_REQ from tester1", run.log);
        Assert.Contains("POPUP_GAME_MODE_SELECT", run.shows[1]);
        Assert.Contains("Label_title \"Rookie Channel\"", run.shows[1]);
        Assert.DoesNotContain("BATTLE_LOADING", run.shows[1]);
        // the entry's heart and 5,000 are given back
        Assert.Contains("num_heart \"5\"", run.shows[1]);
        Assert.Contains("num_gamemoney \"200,000\"", run.shows[1]);
        // After the grade is entered again, a wait of 2 is enough for the match and the room to
        // load.
        Assert.Contains("char1_user_nickname \"Rival 1\"", run.shows[2]);
        Assert.Contains("BATTLE_PLAY_ROOM", run.shows[2]);
        Assert.Contains("POPUP_INGAME_TURN_CARD", run.shows[2]);
    }

    [Fact]
    public void turn_order_cards_show_who_chose_and_the_first_player_begins()
    {
        CGameRun run = new CGameRun().login("tester1").then("tap MAIN_MENU/Button_start", "tap " + CHANNEL, "tap " + GRADE, "wait 2",
            FIRST_CARD, "show", "wait 4", "show").play();
        Assert.Contains("img_bg [ms_pointer_red]\n      img_char [ms_char_gina_in]\n      slot_user_nickname \"tester1_nick\"", run.shows[0]);
        // Searching from t_card_03 on checks that the opponent's nickname sits on a later card
        // than tester1's; if t_card_03 were absent, IndexOf gives -1 and Substring throws, failing
        // the test.
        Assert.Contains("slot_user_nickname \"Rival 1\"", run.shows[0].Substring(run.shows[0].IndexOf("t_card_03")));
        Assert.DoesNotContain("POPUP_INGAME_TURN_CARD", run.shows[1]);
        Assert.Contains("text_message \"The battle begins!\"", run.shows[1]);
        Assert.Contains("num_turn \"1\"", run.shows[1]);
    }

    [Fact]
    public void dice_move_the_player_and_the_gm_fixed_roll_moves_that_many_blocks()
    {
        // Shows in order: the open cheat popup, the roll of 4 while the dice turn, and Taipei
        // after the move. The city is then left unbought, the opponent's turn waited out and a
        // free roll made. Its 6 shows first, then Istanbul.
        CGameRun run = single_play("tester1").then("tap POPUP_INGAME_CHEAT_BUTTON/cheat", "show", "tap POPUP_INGAME_CHEAT_DICES/Button_04", "show",
            "wait 3", "show", "tap POPUP_BUY_CITY/buy_city/Button_close", "wait 8", "tap POPUP_INGAME_ROLL/Button_roll", "show", "wait 3", "show").play();
        Assert.Contains("POPUP_INGAME_CHEAT_DICES\n  Button_01", run.shows[0]);
        Assert.Contains("roll_num [ms_c4]", run.shows[1]);
        // The trailing newline matches the popup's own line, not longer names that begin with it,
        // so the roll popup must be gone while the dice show.
        Assert.DoesNotContain("POPUP_INGAME_ROLL\n", run.shows[1]);
        Assert.Contains("img_location \"Taipei\"", run.shows[2]);
        Assert.Contains("roll_num [ms_c6]", run.shows[3]);
        Assert.Contains("img_location \"Istanbul\"", run.shows[4]);
        Assert.Contains("[server] PLAY_DATA ROLL_DICE_REQ", run.log);
    }

    [Fact]
    public void a_held_roll_button_fills_the_gauge_and_the_roll_is_controlled()
    {
        // the gauge's effect, hidden when the roll button shows, runs again while the button is held
        CGameRun run = single_play("tester1").then("hold POPUP_INGAME_ROLL/Button_roll 0.3", "show").play();
        // After 0.3 seconds of holding, the inner img_control must be there with a sprite under
        // the outer one.
        Assert.Contains("img_control\n    img_control [ms_", run.shows[0]);
    }

    [Fact]
    public void buying_a_city_takes_its_grade_price_and_a_price_beyond_the_money_is_refused()
    {
        // Channel #3, then Taipei by a roll of 4; the first show is its city popup, the second
        // follows buying house03.
        CGameRun run = new CGameRun().login("tester1").then("tap MAIN_MENU/Button_start", "tap " + CHANNEL + "#3", "tap " + GRADE, "wait 2",
            FIRST_CARD, "wait 8", cheat_roll(4), "wait 3", "show", "tap POPUP_BUY_CITY/buy_city/house03/button_base", "wait 1", "show").play();
        // In this grade house01 costs 175,000, and its toll of 17,500 is a tenth of that.
        Assert.Contains("house01\n      button_base\n        cost_num \"175,000\"\n        toll_num \"17,500\"", run.shows[0]);
        Assert.Contains("cost_num \"437,500\"", run.shows[0]);
        Assert.Contains("num_money \"2,062,500\"", run.shows[1]);
        Assert.DoesNotContain("POPUP_BUY_CITY", run.shows[1]);

        // With battle money set to 100,000, house04 costs more than the player has, so the
        // purchase is refused, the money stays and the popup closes.
        run = single_play("tester1").set("MARBLE_BATTLE_MONEY", "100000").then(cheat_roll(4), "wait 3",
            "tap POPUP_BUY_CITY/buy_city/house04/button_base", "show").play();
        Assert.Contains("text_message \"Not enough money!\"", run.shows[0]);
        Assert.Contains("num_money \"100,000\"", run.shows[0]);
        Assert.DoesNotContain("POPUP_BUY_CITY", run.shows[0]);

        // short of a city's first building: the owner hears it, not of the opponent's (at Cairo before)
        run = single_play("tester1").set("MARBLE_BATTLE_MONEY", "10000").then(cheat_roll(4), "wait 3", "show").play();
        Assert.Contains("text_message \"Not enough money!\"", run.shows[0]);
        // Splitting the log at the message gives one piece more than its occurrences, so this
        // demands exactly one NOT_ENOUGH_MONEY_TO_BUY_CITY.
        Assert.Equal(1, run.log.Split("recv playdata NOT_ENOUGH_MONEY_TO_BUY_CITY").Length - 1);
    }

    [Fact]
    public void passing_the_start_pays_the_salary_and_an_own_city_builds_more()
    {
        // Buys house01 on a roll of 1, taps a spell card after 10, and leaves the city unbought
        // after 11 before the first show. It then rolls 11 once more before the second.
        CGameRun run = single_play("tester1").then(cheat_roll(1), "wait 3", "tap POPUP_BUY_CITY/buy_city/house01/button_base", "wait 8",
            cheat_roll(10), "wait 3", "tap POPUP_SPELLCARD", "wait 8", cheat_roll(11), "wait 3", "tap POPUP_BUY_CITY/buy_city/Button_close", "wait 8", "show",
            cheat_roll(11), "wait 5", "show").play();
        Assert.Contains("num_money \"450,000\"", run.shows[0]);   // 5% of the assets to the chance card at 11 (Tax Audit)
        // The second 11 lands on Bangkok with 100,000 more than the first show.
        Assert.Contains("num_money \"550,000\"", run.shows[1]);
        Assert.Contains("img_location \"Bangkok\"", run.shows[1]);
        // No house01 button means the first building is already owned, so the popup offers the
        // next one, house02 at 12,500.
        Assert.DoesNotContain("house01", run.shows[1]);
        Assert.Contains("house02\n      button_base\n        cost_num \"12,500\"", run.shows[1]);
    }

    [Fact]
    public void tolls_go_to_the_owner_and_a_short_player_sells_cities_or_goes_bankrupt()
    {
        // Buys house04 at Taipei on a roll of 4 and waits out the opponent's turn. A roll of 3
        // then lands on the opponent's Cairo, where the toll is due.
        string[] to_the_toll = { cheat_roll(4), "wait 3", "tap POPUP_BUY_CITY/buy_city/house04/button_base", "wait 8", cheat_roll(3), "wait 3" };
        CGameRun run = single_play("tester1").set("MARBLE_BATTLE_MONEY", "250000").then(to_the_toll).then("show", "wait 3", "show",
            "tap POPUP_INGAME_CITY_PRICE_BOARD(Clone)", "show", "tap POPUP_SELL_CITY/Button_ok", "wait 3", "show").play();
        Assert.Contains("POPUP_PAY_CITY\n  img_location \"Cairo\"\n  cash_num \"150,750\"", run.shows[0]);
        // num_need is the toll less the player's money: 150,750 - 40,750 means the player holds
        // 110,000. Nothing is chosen to sell yet, so the sell popup has no ok button.
        Assert.Contains("num_need \"40,750\"\n  num_sell \"0\"", run.shows[1]);
        Assert.DoesNotContain("Button_ok", run.shows[1].Substring(run.shows[1].IndexOf("POPUP_SELL_CITY")));
        Assert.Contains("POPUP_INGAME_CITY_PRICE_BOARD(Clone)\n  Label \"70,000\"", run.shows[1]);
        Assert.Contains("num_sell \"70,000\"\n  Button_ok", run.shows[2]);
        // Selling the 70,000 city covers the toll: 110,000 + 70,000 - 150,750 leaves the player
        // 29,250, while the owner's 160,750 includes the 150,750 taken in.
        Assert.Contains("num_money \"29,250\"", run.shows[3]);
        Assert.Contains("num_money \"160,750\"", run.shows[3]);
        Assert.DoesNotContain("POPUP_SELL_CITY", run.shows[3]);

        // Same start, but the bankrupt button is pressed and its confirmation accepted, so the
        // player loses the battle.
        run = single_play("tester1").set("MARBLE_BATTLE_MONEY", "250000").then(to_the_toll).then("wait 3", "tap POPUP_SELL_CITY/Button_bankrupt",
            "show", "tap POPUP_INGAME_INSOLVENCY_REQ/Button_ok", "wait 1", "show").play();
        Assert.Contains("POPUP_INGAME_INSOLVENCY_REQ", run.shows[0]);
        Assert.Contains("img_bankrupt", run.shows[1]);
        Assert.Contains("num_money \"120,000\"", run.shows[1]);
        Assert.Contains("POPUP_INGAME_LOSE", run.shows[1]);
    }

    [Fact]
    public void the_result_leads_to_the_prize_boxes_and_back_to_the_main_menu_and_the_spent_heart_comes_back_on_the_hour()
    {
        // One battle turn in channel #2: rolling and buying house01 ends the game, and the wait of
        // 10 reaches the result.
        CGameRun run = new CGameRun().login("tester1").set("MARBLE_BATTLE_TURNS", "1").then("tap MAIN_MENU/Button_start", "tap " + CHANNEL + "#2",
            "tap " + GRADE, "wait 4", FIRST_CARD, "wait 4", "tap POPUP_INGAME_ROLL/Button_roll", "wait 3", "tap POPUP_BUY_CITY/buy_city/house01/button_base",
            "wait 10", "show", "tap POPUP_INGAME_RESULT/Button_ok", "show",
            "tap GAME_RESULT_PRIZE_UI/prize_box/box_02", "wait 2", "show", "tap GAME_RESULT_PRIZE_UI/prize_box/box_01", "wait 2", "show",
            "tap GAME_RESULT_PRIZE_UI/Button_ok", "wait 2", "show", "wait 3600", "show").play();
        // the winner takes both players' entry money; each box opened after the first costs a star
        Assert.Contains("rank_01\n    slot_user_nickname \"tester1_nick\"\n    num_money \"10,000\"", run.shows[0]);
        // Both players paid 5,000 to enter channel #2, so the winner's 10,000 is the two entries.
        Assert.Contains("rank_02\n    slot_user_nickname \"Rival 1\"", run.shows[0]);
        Assert.Contains("box_02", run.shows[1]);
        Assert.DoesNotContain("box_02", run.shows[2]);
        Assert.Contains("item_02\n      coin_01\n        Label \"3,000\"", run.shows[2]);
        Assert.Contains("num_star \"50\"", run.shows[2]);
        Assert.Contains("item_01\n      coin_01\n        Label \"2,000\"", run.shows[3]);
        // The first box opened left the 50 stars as they were; the second costs one, leaving 49.
        Assert.Contains("num_star \"49\"", run.shows[3]);
        Assert.Contains("MAIN_MENU", run.shows[4]);
        // One of the 5 hearts went on the entry; the wait of 3600 that follows lets the heart
        // timer run out.
        Assert.Contains("num_heart \"4\"", run.shows[4]);
        // 200,000 less the 5,000 entry, plus the 10,000 won and the boxes' 3,000 and 2,000, gives
        // 210,000.
        Assert.Contains("num_gamemoney \"210,000\"", run.shows[4]);
        Assert.Contains("num_star \"49\"", run.shows[4]);
        // the heart comes back when the heart timer ends, on the hour
        Assert.Contains("num_heart \"5\"", run.shows[5]);
    }

    [Fact]
    public void a_level_reached_in_a_battle_gives_its_rewards_and_the_next_game_offers_every_turn_card_and_prize_box_again()
    {
        // Joined with newlines so the same entry and game can be played twice; then splits them
        // back into commands.
        string start = string.Join("\n", "tap MAIN_MENU/Button_start", "tap " + CHANNEL + "#2", "tap " + GRADE, "wait 4");
        string game = string.Join("\n", FIRST_CARD, "wait 4", "tap POPUP_INGAME_ROLL/Button_roll", "wait 3",
            "tap POPUP_BUY_CITY/buy_city/house01/button_base", "wait 10", "tap POPUP_INGAME_RESULT/Button_ok");
        // MARBLE_ACCOUNT_EXP of 290 leaves the account short of the next level until the win's
        // experience is added.
        CGameRun run = new CGameRun().login("tester1").set("MARBLE_BATTLE_TURNS", "1").set("MARBLE_ACCOUNT_EXP", "290").then(start, game,
            "tap GAME_RESULT_PRIZE_UI/prize_box/box_02", "wait 2", "tap GAME_RESULT_PRIZE_UI/Button_ok", "wait 1", "show",
            "tap LEVELUP_ACCOUNT/common/Button_ok", "show", "tap ACCOUNT_LEVELUP_REWARD/common/Button_ok", "show",
            "tap ACCOUNT_LEVELUP_DICE_INFO/common/Button_ok", "tap BAND_POSTING_ASK_UI/Button_cancel", "show",
            "tap MAIN_MENU/Button_char", "tap TUTORIAL_GUIDE_CHARACTER/bg_gray", "show", "tap CHARACTER_LIST/Button_back", "wait 1", start, "show", game, "show").play();
        // 290 + 20 for the win: level 3, its 2 stars, 10,000 game money and a slot, and the golden dice it opens
        Assert.Contains("num_lv01 \"2\"\n    num_lv02 \"3\"", run.shows[0]);
        Assert.Contains("num_lv01 \"2\"\n    num_lv02_01 \"+1\"\n    num_lv03 \"+0.5%\"\n    num_lv04 \"10,000\"", run.shows[1]);
        Assert.Contains("Label_name \"Golden Dice\"", run.shows[2]);
        Assert.Contains("num_lv \"3\"\n  user_lv_slider slider 0.03", run.shows[3]);
        // 200,000 less the 5,000 entry, plus the 10,000 won, box_02's 3,000 and the level's
        // 10,000, gives 218,000; 52 is the 50 stars plus the level's 2.
        Assert.Contains("num_gamemoney \"218,000\"\n  num_star \"52\"", run.shows[3]);
        // and its character slot
        Assert.Contains("ex_num_slot \"7/21\"", run.shows[4]);
        // the card chosen and the one closed in the first game are there again, with the time bar
        Assert.Contains("t_card_02\n    card\n      bg01 [ms_button_red]", run.shows[5]);
        Assert.Contains("t_card_03\n    card\n      bg01 [ms_button_red]", run.shows[5]);
        Assert.Contains("time_slider", run.shows[5]);
        // the box opened in the first game is there again, with the hint
        Assert.Contains("box_02\n      box_c [ms_box_closed_rookie]", run.shows[6]);
        // The two-space indent matches Label_01 as a node of the prize screen, the hint.
        Assert.Contains("  Label_01\n", run.shows[6]);
    }
}
