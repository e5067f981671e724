/*
 * Plays a new account through the main menu's screens, charges, attendance and level-ups. Each
 * test checks the account counters in the shows and counts requests in the server log with count.
 * The account starts with 200,000 game money and 50 stars, so each expected number is those plus
 * or minus the steps played before. The VIP test plays in this process, so that its setup can mark
 * the editor's star charge as paid.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The main menu, charges, attendance and level-ups, as a new user plays them.
public class MainMenuTests
{
    const string HEARTS = "POPUP_CHARGE_HEART/Panel_scroll_area_heart/location_grid/panel_item_heart(Clone)/";
    const string STARS = "POPUP_STAR_CHARGE_01/Panel_scroll_area_star/location_grid/panel_item_star(Clone)/";
    /// <summary>
    /// Every purchase here is confirmed through this two-button box.
    /// </summary>
    const string BUY_OK = "tap MESSAGEBOX_TWOBUTTONS_WITH_ITEM/common/Button_ok";

    public static int count(string text, string part)
    {
        // Regex.Escape makes part literal, so characters such as the parentheses in (Clone) match
        // as they are; Matches counts hits that do not overlap, and a text without part gives 0.
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    [Fact]
    public void main_menu_shows_the_account_and_leads_to_its_screens()
    {
        CGameRun run = new CGameRun().login("tester1").then("show", "tap MAIN_MENU/Button_charinfo", "show",
            "tap MAIN_MENU/Button_start", "show").play();
        Assert.Contains("img_char [ms_char_gina_in]", run.shows[0]);
        Assert.Contains("user_name \"tester1_nick\"", run.shows[0]);
        Assert.Contains("Label_char \"Gina\"", run.shows[1]);
        Assert.Contains("Label_dice \"Basic Dice\"", run.shows[1]);
        Assert.Contains("POPUP_GAME_MODE_ENTRANCE", run.shows[2]);
        Assert.DoesNotContain("MAIN_MENU", run.shows[2]);
    }

    [Fact]
    public void hearts_bought_with_stars_and_too_few_stars_open_the_star_charge()
    {
        CGameRun run = new CGameRun().login("tester1").then("tap POPUP_GAME_MAIN_BAR/Button_charge_heart",
            "tap " + HEARTS + "Button_02", BUY_OK, "show", "tap " + HEARTS + "Button_06", BUY_OK, "show",
            "tap MESSAGEBOX_TWOBUTTONS/common/Button_ok", "show").play();
        // Six of the 50 stars went on the hearts.
        Assert.Contains("num_heart \"16\"", run.shows[0]);
        Assert.Contains("num_star \"44\"", run.shows[0]);
        Assert.Contains("Label_text \"Not enough stars. Buy some now?\"", run.shows[1]);
        Assert.Contains("POPUP_STAR_CHARGE_01", run.shows[2]);
        Assert.DoesNotContain("POPUP_CHARGE_HEART", run.shows[2]);
        Assert.Contains("POPUP_GAME_MAIN_BAR", run.shows[2]);
        // The second heart pack costs more stars than are left, so it sends no charge request;
        // only the first does.
        Assert.Equal(1, count(run.log, "CHARGE_TICKET_REQ"));
    }

    [Fact]
    public void stars_bought_in_the_editor_stay_unpaid()
    {
        CGameRun run = new CGameRun().login("tester1").then("tap POPUP_GAME_MAIN_BAR/Button_charge_star",
            "tap " + STARS + "Button_01", "show", BUY_OK, "show").play();
        // In the editor the star pack's price shows as cash.
        Assert.Contains("num_cost \"0.99\"", run.shows[0]);
        Assert.Contains("img_cost [ms_icon_cash]", run.shows[0]);
        Assert.Contains("Label_text \"The payment did not go through. Please try again later.\"", run.shows[1]);
        // The refused payment leaves the 50 stars as they were, with no VIP level-up.
        Assert.Contains("num_star \"50\"", run.shows[1]);
        Assert.DoesNotContain("You received", run.shows[1]);
        Assert.DoesNotContain("LEVELUP_VIP", run.shows[1]);
        Assert.Contains("TEST_CHARGE_STAR_REQ", run.log);
    }

    [Fact]
    public void free_charges_pay_once_each_and_social_ones_wait_their_cool_time()
    {
        CGameRun run = new CGameRun().login("tester1").then("tap MAIN_MENU/Button_free_charge",
            "tap POPUP_MAIN_FREE_CHARGE/charge_free/Button_charge_free", "tap MAIN_MENU/Button_free_charge", "show",
            "tap MAIN_MENU/Button_social_charge", "tap SOCIAL_FREE_CHARGE/button_google", "tap SOCIAL_FREE_CHARGE/button_google", "show",
            "tap SOCIAL_FREE_CHARGE/button_facebook", "show").play();
        // One free charge adds 50,000 to the 200,000, and two charges remain.
        Assert.Contains("Label03 \"Free charges left: 2\"", run.shows[0]);
        Assert.Contains("num_gamemoney \"250,000\"", run.shows[0]);
        // The first google tap adds another 50,000; the second meets its cool time.
        Assert.Contains("num_gamemoney \"300,000\"", run.shows[1]);
        // The last digit is left open, as the 24-hour cool time has run for a few seconds by the
        // show.
        Assert.Matches("button_google\n    Label05 \"23:59:5\\d\"\n    Background02", run.shows[1]);
        // Two requests: the free charge and the first google tap.
        Assert.Equal(2, count(run.log, "FREE_CHARGE_REQ"));
        Assert.Contains("Label01_name \"tester1_nick\"", run.shows[2]);
    }

    [Fact]
    public void full_character_inventory_is_extended_with_stars()
    {
        const string PACKS = "tap SHOP_CHARACTER/Panel_scroll_area_item_char/location_grid/panel_item_char/";
        const string PACK = PACKS + "Button_01/Button_buy";
        string result = "\n" + BUY_OK + "\ntap JEWEL_GACHA_RESULT_UI/Button_ok";
        string charge = "tap MAIN_MENU/Button_free_charge\ntap POPUP_MAIN_FREE_CHARGE/charge_free/Button_charge_free";
        // 300,000 game money from two free charges; a premium, a free and nine bought packs fill the 20 slots (7 cards at the start)
        CGameRun run = new CGameRun().login("tester1").then(charge, charge, "tap MAIN_MENU/Button_shop", "tap SHOP_MAIN/Button_01",
            PACKS + "Button_02/Button_buy" + result, PACKS + "Button_01/Button_buy_free" + result)
            .then(Enumerable.Repeat(PACK + result, 9).ToArray()).then(PACK, BUY_OK, "show",
            "tap MESSAGEBOX_TWOBUTTONS_WITH_PRICE/common/Button_ok", "show", PACK + result, "show").play();
        // The pack bought after the nine meets the full inventory, which offers more slots for 5
        // stars.
        Assert.Contains("Label_name \"Add more inventory slots?\"\n      num_cost \"5\"\n      img_cost [ms_icon_star]", run.shows[0]);
        Assert.Contains("num_star \"20\"", run.shows[0]);
        // Nine packs took 270,000 of the 300,000, leaving 30,000, which the last pack then spends
        // down to 0.
        Assert.Contains("num_gamemoney \"30,000\"", run.shows[0]);
        // The extension's 5 stars leave 15 of the 20.
        Assert.Contains("num_star \"15\"", run.shows[1]);
        Assert.Contains("num_gamemoney \"0\"", run.shows[2]);
        Assert.Equal(13, count(run.log, "CHARACTER_CARD_BEHAVIOUR_REQ"));
    }

    [Fact]
    public void attendance_stamps_today_once_and_gives_its_benefit()
    {
        CGameRun run = new CGameRun().login("tester1").then("tap MAIN_MENU/Button_attendance", "wait 1", "show",
            "tap POPUP_ATTENDANCE_BOOK/Button_close", "tap MAIN_MENU/Button_attendance", "show").play();
        Assert.Contains("day_01\n    Label_daily \"Day 1\"\n    Label_text \"1,000 game money\"\n    img_stamp", run.shows[0]);
        Assert.Contains("day_02\n    Label_daily \"Day 2\"\n    Label_text \"1 heart\"\n    img_item [ms_attend_heart]", run.shows[0]);
        // Day 1's 1,000 is added to the 200,000.
        Assert.Contains("num_gamemoney \"201,000\"", run.shows[0]);
        // The second visit to the book stamps nothing again.
        Assert.Equal(1, count(run.log, "ATTENDANCE_CHECK_REQ"));
    }

    [Fact]
    public void star_purchases_raise_the_vip_level_which_shows_its_benefits_and_adds_to_charges()
    {
        // Runs through play(setup) in this process, so the server marks the editor's star charge
        // paid and the VIP level-up follows the first purchase.
        CGameRun run = new CGameRun().login("tester1").then("tap POPUP_GAME_MAIN_BAR/Button_charge_star",
            "tap " + STARS + "Button_02", BUY_OK, "tap MESSAGEBOX_ONEBUTTON/common/Button_ok", "show",
            "tap LEVELUP_VIP/common/Button_ok", "show", "tap POPUP_VIP_REWARD/Button_ok",
            "tap POPUP_STAR_CHARGE_01/Button_01", "tap POPUP_CHARGE_GAMEMONEY/Panel_scroll_area_gamemoney/location_grid/panel_item_gamemoney(Clone)/Button_01",
            BUY_OK, "show", "tap POPUP_CHARGE_GAMEMONEY/Button_03", "tap " + STARS + "Button_01", BUY_OK, "tap MESSAGEBOX_ONEBUTTON/common/Button_ok", "show")
            .play(server => server.test_charge_paid = true);
        // The first purchase takes the VIP level from 0 to 1.
        Assert.Contains("num_lv01 \"0\"\n    num_lv02 \"1\"", run.shows[0]);
        Assert.Contains("num_vip \"1\"", run.shows[1]);
        Assert.Contains("text_vip_detail \"VIP 9.5/10 price\"", run.shows[1]);
        // 10,000 game money for 5 stars, and 5% more at VIP 1
        Assert.Contains("num_gamemoney \"210,500\"", run.shows[2]);
        Assert.Contains("num_star \"105\"", run.shows[2]);
        // 499 + 99 VIP points: level 2 from 500
        Assert.Contains("num_lv01 \"1\"\n    num_lv02 \"2\"", run.shows[3]);
    }
}
