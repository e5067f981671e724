/*
 * Plays the item shop's tabs (character and jewel draws, star cards, dice, emoticons) and the
 * game-point market as a new tester1, with the same CGameRun step scripts as the my-room tests.
 * Money and star figures differ from 200,000 game money and 50 stars. Request counts in the log
 * use MainMenuTests.count.
 */
using Xunit;

// The item shop, its emoticon list and the game-point market, as a new user plays them.
public class ShopTests
{
    /// <summary>
    /// Prefixes end with a slash, so a button and its child are appended. The (Clone) parts stand
    /// as in the screen tree's names.
    /// </summary>
    const string PACKS = "SHOP_CHARACTER/Panel_scroll_area_item_char/location_grid/panel_item_char/";
    const string DICE = "SHOP_DICE/Panel_scroll_area_shop_dice/location_grid/panel_item_shop_dice(Clone)/";
    const string POINT_ITEMS = "POINT_MARKET_PAGE/Panel_scroll_area_point/location_grid/panel_item_point(Clone)/";
    /// <summary>
    /// The confirm box shared by draws and packs; nothing is bought until its OK.
    /// </summary>
    const string BUY_OK = "tap MESSAGEBOX_TWOBUTTONS_WITH_ITEM/common/Button_ok";
    const string ENTER = "tap MAIN_MENU/Button_shop";

    /// <summary>
    /// Closing the shop and waiting 1 second brings back the main menu titled Main, and entry must
    /// log ENTER_ITEMSHOP_REQ.
    /// </summary>
    [Fact]
    public void shop_is_entered_through_the_server_and_left()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER, "show", "tap SHOP_MAIN/Button_close", "wait 1", "show").play();
        Assert.Contains("SHOP_MAIN", run.shows[0]);
        Assert.Contains("Label_title \"Shop\"", run.shows[0]);
        Assert.DoesNotContain("SHOP_MAIN", run.shows[1]);
        Assert.Contains("Label_title \"Main\"", run.shows[1]);
        Assert.Contains("ENTER_ITEMSHOP_REQ", run.log);
    }

    /// <summary>
    /// The first free draw moves the counter from 3/3 to 2/3 and starts a cool time. During it, the
    /// button turns into a 30,000 paid draw. Leaving and re-entering shows the server's remaining
    /// time. A 620 second wait, past ten minutes, makes the free draw ready again at 2/3. Two more
    /// draws reach 0/3, and the fourth is refused with OVER_MAX_LIMIT. The four
    /// CHARACTER_CARD_BEHAVIOUR_REQ include that refused one. The jewel tab keeps its own 3/3.
    /// </summary>
    [Fact]
    public void free_draw_waits_its_cool_time_and_is_counted_for_the_day()
    {
        string free = "tap " + PACKS + "Button_01/Button_buy_free\n" + BUY_OK + "\ntap JEWEL_GACHA_RESULT_UI/Button_ok";
        CGameRun run = new CGameRun().login("tester1").then(ENTER, "tap SHOP_MAIN/Button_01", "show",
            free, "show", "tap SHOP_CHARACTER/Button_close", "tap SHOP_MAIN/Button_01", "show", "wait 620", "show", free, "wait 620", free, "show", free,
            "tap SHOP_CHARACTER/Button_close", "tap SHOP_MAIN/Button_02", "show").play();
        Assert.Contains("Label_time \"Free draw ready!\"\n          Label_free \"\"\n          Label_num \"Free today: 3/3\"\n          Button_buy_free", run.shows[0]);
        Assert.Contains("Label_time \"A rare character or better!\"\n          num_price \"30\"", run.shows[0]);
        // The last seconds digit is matched with \d because the countdown runs while the steps
        // play, so it reads 00:09:50 to 00:09:59.
        Assert.Matches("Label_time \"Next free draw in 00:09:5\\d\"\n          num_price \"30,000\"", run.shows[1]);
        Assert.Contains("Label_num \"Free today: 2/3\"\n          Button_buy\n", run.shows[1]);
        // the server's seconds left, again on entering
        Assert.Matches("Label_time \"Next free draw in 00:09:5\\d\"", run.shows[2]);
        Assert.Contains("Label_time \"Free draw ready!\"", run.shows[3]);
        Assert.Contains("Label_num \"Free today: 2/3\"\n          Button_buy_free", run.shows[3]);
        Assert.Contains("Label_time \"No free draws left today.\"\n          Label_free \"\"\n          Label_num \"Free today: 0/3\"", run.shows[4]);
        Assert.Contains("[WARNING] OVER_MAX_LIMIT", run.log);
        Assert.Equal(4, MainMenuTests.count(run.log, "CHARACTER_CARD_BEHAVIOUR_REQ"));
        Assert.Contains("JEWEL_GACHA_UI", run.shows[5]);
        Assert.Contains("Label_num \"Free today: 3/3\"", run.shows[5]);
    }

    /// <summary>
    /// Pack 02 costs 30 stars: 50 → 20, and the result has at least three cards. The second buy
    /// needs 30 with 20 left, so the buy-stars box appears, no second card request is logged, and
    /// its OK opens POPUP_STAR_CHARGE_01.
    /// </summary>
    [Fact]
    public void character_pack_gives_its_cards_and_too_few_stars_prompt_for_stars()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER, "tap SHOP_MAIN/Button_01", "tap " + PACKS + "Button_02/Button_buy",
            "show", BUY_OK, "show", "tap JEWEL_GACHA_RESULT_UI/Button_ok", "tap " + PACKS + "Button_02/Button_buy", BUY_OK, "show",
            "tap MESSAGEBOX_TWOBUTTONS/common/Button_ok", "show").play();
        Assert.Contains("num_cost \"30\"\n      img_cost [ms_icon_star]", run.shows[0]);
        Assert.Matches("char_03\n    char_img\n      img_character \\[char_", run.shows[1]);
        Assert.Contains("num_star \"20\"", run.shows[1]);
        Assert.Contains("Label_text \"Not enough stars. Buy some now?\"", run.shows[2]);
        Assert.Equal(1, MainMenuTests.count(run.log, "CHARACTER_CARD_BEHAVIOUR_REQ"));
        Assert.Contains("POPUP_STAR_CHARGE_01", run.shows[3]);
    }

    /// <summary>
    /// Jewel pack 02 costs 20 stars: 50 → 30. The result's OK returns to JEWEL_GACHA_UI.
    /// </summary>
    [Fact]
    public void jewel_pack_gives_its_jewels()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER, "tap SHOP_MAIN/Button_02", "tap JEWEL_GACHA_UI/Button_02/Button_buy",
            BUY_OK, "show", "tap JEWEL_GACHA_RESULT_UI/Button_ok", "show").play();
        Assert.Matches("jewel_03\n    jewel_img\n      jewel_img \\[jewel_", run.shows[0]);
        Assert.Contains("num_star \"30\"", run.shows[0]);
        Assert.Contains("JEWEL_GACHA_UI", run.shows[1]);
        Assert.DoesNotContain("JEWEL_GACHA_RESULT_UI", run.shows[1]);
    }

    /// <summary>
    /// Emoticon 02 costs 5,000 coins (200,000 → 195,000) and then shows the owned mark. Golden Dice
    /// costs 20 stars (50 → 30). Trying the dice again ends on the one-button "already have"
    /// message. Three purchase attempts leave only two BUY_ITEM_REQ in the log.
    /// </summary>
    [Fact]
    public void items_are_bought_with_their_confirm_popup_and_an_owned_one_shows_as_owned()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER, "tap SHOP_MAIN/Button_05", "tap SHOP_EMOTICON/Button_02",
            "tap POPUP_INSHOP_EMOTICON_PURCHASE/inshop_emoticon_purchase/Button_ok", "show", "tap SHOP_MAIN/Button_04", "tap " + DICE + "Button_02",
            "tap SHOP_DICE/item_detail/Button_purchase", "show", "tap POPUP_INSHOP_DICE_PURCHASE/inshop_dice_purchase/Button_ok", "show",
            "tap SHOP_MAIN/Button_04", "tap " + DICE + "Button_02", "tap SHOP_DICE/item_detail/Button_purchase", "show",
            "tap MESSAGEBOX_ONEBUTTON/common/Button_ok", "tap SHOP_MAIN/Button_05", "show").play();
        Assert.Contains("num_gamemoney \"195,000\"", run.shows[0]);
        Assert.Contains("img_cost [ms_icon_coin]\n    img_have", run.shows[0]);
        Assert.Contains("num_purchase_star \"20\"", run.shows[1]);
        Assert.DoesNotContain("POPUP_INSHOP_DICE_PURCHASE", run.shows[2]);
        Assert.Contains("num_star \"30\"", run.shows[2]);
        Assert.Contains("dice_name_img \"Golden Dice\"", run.shows[3]);
        Assert.Contains("Label_text \"You already have this item.\"", run.shows[3]);
        // the message closed, the shop's tabs open again
        Assert.Contains("SHOP_EMOTICON", run.shows[4]);
        Assert.Equal(2, MainMenuTests.count(run.log, "BUY_ITEM_REQ"));
    }

    /// <summary>
    /// Buying emoticon 01 and touching it again opens SHOP_EMOTICON_DETAIL instead of a purchase,
    /// while the list marks it owned. Touching the detail's bg01 closes it back to the list.
    /// </summary>
    [Fact]
    public void an_owned_emoticon_of_the_list_shows_its_detail_until_touched()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER, "tap SHOP_MAIN/Button_05", "tap SHOP_EMOTICON/Button_01",
            "tap POPUP_INSHOP_EMOTICON_PURCHASE/inshop_emoticon_purchase/Button_ok", "tap SHOP_EMOTICON/Button_01", "show",
            "tap SHOP_EMOTICON_DETAIL/emoticon/bg01", "show").play();
        Assert.Contains("Button_01\n    img_emoticon [emo_smile_01]\n    num_price \"5\"\n    img_cost [ms_icon_star]\n    img_have\n  Button_02\n    img_emoticon [emo_angry_01]", run.shows[0]);
        Assert.Contains("SHOP_EMOTICON_DETAIL\n  emoticon\n    img_emoticon [emo_smile_01]", run.shows[0]);
        Assert.DoesNotContain("SHOP_EMOTICON_DETAIL", run.shows[1]);
        Assert.Contains("SHOP_EMOTICON\n", run.shows[1]);
    }

    /// <summary>
    /// Pack 02 costs 27 stars: 50 → 23. It opens on purchase, hiding SHOP_MAIN, and the select
    /// popup's OK brings the shop back. A second pack needs 27 with 23 left, so the buy-stars
    /// question appears.
    /// </summary>
    [Fact]
    public void star_card_pack_opens_on_purchase_until_the_stars_run_out()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER, "tap SHOP_MAIN/Button_03",
            "tap SHOP_STARCARD/Panel_scroll_area_shop_starcard/location_grid/panel_item_shop_starcard(Clone)/Button_02",
            "tap SHOP_STARCARD/Button_gamemoney_purchase", "show", "tap POPUP_STARCARD_PURCHASE/Button_ok", "show",
            "tap POPUP_INSHOP_STARCARD_SELECT/Button_ok", "show", "tap SHOP_STARCARD/Button_gamemoney_purchase",
            "tap POPUP_STARCARD_PURCHASE/Button_ok", "show").play();
        Assert.Contains("name \"Premium Star Card Pack\"\n  num_price \"27\"", run.shows[0]);
        Assert.Matches("starcard_03\n    starcard_bg \\[ms_starcard_bg_0\\d\\]", run.shows[1]);
        Assert.DoesNotContain("SHOP_MAIN", run.shows[1]);
        Assert.Contains("SHOP_MAIN", run.shows[2]);
        Assert.Contains("num_star \"23\"", run.shows[2]);
        Assert.Contains("Label_text \"Not enough stars. Buy some now?\"", run.shows[3]);
    }

    /// <summary>
    /// The market starts at 100 hearts and 10,000 cash. Item 01 adds 10,000 game money (210,000).
    /// The two item 02 attempts together reach 270,000 and end on the not-enough-points popup.
    /// After closing it and going home, the shop still opens on its dice tab.
    /// </summary>
    [Fact]
    public void game_money_is_bought_with_game_points_until_they_run_out()
    {
        CGameRun run = new CGameRun().login("tester1").then("tap MAIN_MENU/Button_point_market", "tap " + POINT_ITEMS + "Button_01", "show",
            "tap POPUP_CASH_PURCHASE/inshop_cash_purchase/Button_ok", "show",
            "tap " + POINT_ITEMS + "Button_02", "tap POPUP_CASH_PURCHASE/inshop_cash_purchase/Button_ok",
            "tap " + POINT_ITEMS + "Button_02", "tap POPUP_CASH_PURCHASE/inshop_cash_purchase/Button_ok", "show",
            "tap POPUP_NOT_ENOUGH_GAME_POINT/default_masage_star/Button_ok", "tap POINT_MARKET_PAGE/Button_home", "wait 1", ENTER, "tap SHOP_MAIN/Button_04", "show").play();
        Assert.Contains("num_heart \"100\"\n    num_cash \"10,000\"", run.shows[0]);
        Assert.Contains("num_gamemoney \"210,000\"", run.shows[1]);
        Assert.DoesNotContain("POPUP_CASH_PURCHASE", run.shows[1]);
        Assert.Contains("num_gamemoney \"270,000\"", run.shows[2]);
        Assert.Contains("POPUP_NOT_ENOUGH_GAME_POINT", run.shows[2]);
        // the refusal's popup closed, the shop's tabs still open
        Assert.Contains("SHOP_DICE", run.shows[3]);
    }
}
