/*
 * Drives scripted sessions of the game client for the account tester1 through the my-room screens,
 * and checks screen captures and the server log. Each test builds a CGameRun, logs in, queues tap,
 * wait and show steps with then, and runs them with play. It then reads run.shows in the order of
 * the show steps, run.log for server requests and warnings, and run.output for client messages.
 * The two classes share no state: MyroomTests covers the character cards, and MyroomDiceTests
 * covers the dice, jewels and jewel workshop. The money and star figures differ from a new
 * account's 200,000 game money and 50 stars.
 */
using System.Text.RegularExpressions;
using Xunit;

// My room: the character cards.
public class MyroomTests
{
    /// <summary>
    /// Two steps in one string, separated by a newline: the main menu's character button, then a
    /// tap on the character guide's grey background. Keeping them together lets each test reach the
    /// character list with one argument.
    /// </summary>
    const string ENTER_CHARACTERS = "tap MAIN_MENU/Button_char\ntap TUTORIAL_GUIDE_CHARACTER/bg_gray";
    /// <summary>
    /// The level-up test taps this once before any material is chosen and once after, so the same
    /// path is shared.
    /// </summary>
    const string LEVELUP_BUTTON = "tap CHARACTER_LEVELUP_PART_SELECT/char_info_target/Button_lv";

    /// <summary>
    /// Counts literal occurrences of part. Regex.Escape keeps quotes, brackets and parentheses from
    /// acting as pattern syntax. Matches don't overlap, so "aa" in "aaaa" counts 2.
    /// </summary>
    static int count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    /// <summary>
    /// Touching slot 02 makes Tom the active card. The list first shows 7 of 20 card slots with
    /// Gina in slot 01, then Tom's card and name. After the back button, the main menu shows Tom's
    /// in-menu image, and leaving the room must put EXIT_MYROOM_REQ in the log.
    /// </summary>
    [Fact]
    public void a_touched_card_becomes_the_active_character_the_main_menu_shows()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER_CHARACTERS, "show", "tap CHARACTER_LIST/char_slot_02", "show",
            "tap CHARACTER_LIST/Button_back", "show").play();
        Assert.Contains("ex_num_slot \"7/20\"", run.shows[0]);
        // The fragment includes newlines and indents, so it matches only when Label, char,
        // img_char and char_card_wear are children of the slot in that order and at that depth.
        Assert.Contains("char_slot_01\n    Label \"Gina\"\n    char\n      img_char [char_gina]\n    char_card_wear", run.shows[0]);
        Assert.Contains("char_slot_02\n    Label \"Tom\"\n    char\n      img_char [char_tom]\n    char_card_wear", run.shows[1]);
        Assert.Contains("Label_char \"Tom\"", run.shows[1]);
        Assert.Contains("img_char [ms_char_tom_in]", run.shows[2]);
        Assert.Contains("[server] EXIT_MYROOM_REQ", run.log);
    }

    /// <summary>
    /// The shop button of the character room and that of the dice room each replace their room with
    /// SHOP_MAIN. Closing the first shop is what lets the main menu's dice button be reached. Two
    /// ENTER_ITEMSHOP_REQ in the log show that each opening went through the server.
    /// </summary>
    [Fact]
    public void the_shop_buttons_of_the_character_and_dice_rooms_open_the_shop()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER_CHARACTERS, "tap MYROOM_CHARINVEN/Button_shop", "show",
            "tap SHOP_MAIN/Button_close", "tap MAIN_MENU/Button_dice", "tap TUTORIAL_GUIDE_DICE/bg_gray", "tap MYROOM_DICEINVEN/Button_shop", "show").play();
        Assert.Contains("Label_title \"Shop\"", run.shows[0]);
        Assert.Contains("SHOP_MAIN\n  Button_01", run.shows[0]);
        Assert.DoesNotContain("MYROOM_CHARINVEN", run.shows[0]);
        Assert.Contains("SHOP_MAIN\n  Button_01", run.shows[1]);
        Assert.DoesNotContain("MYROOM_DICEINVEN", run.shows[1]);
        Assert.Equal(2, count(run.log, "[server] ENTER_ITEMSHOP_REQ"));
    }

    /// <summary>
    /// Slot 01 is chosen as the target and confirmed. A level-up tap with no material leaves the
    /// button brown. Choosing two materials turns it yellow and previews level 2 with the slider at
    /// 0.70 and a 3,000 cost. Only one CHARACTER_CARD_BEHAVIOUR_REQ is logged, so the first tap
    /// sent nothing. After the second tap and a 2 second wait, money reads 200,000 − 3,000 =
    /// 197,000, the card is level 2 and the result's Button_ok is up.
    /// </summary>
    [Fact]
    public void level_up_takes_the_materials_and_their_cost_and_stays_off_without_material()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER_CHARACTERS, "tap MYROOM_CHARINVEN/Button_levelup",
            "tap CHARACTER_LIST/char_slot_01", "tap CHARACTER_LEVELUP_SELECT/Button_ok", LEVELUP_BUTTON, "show",
            "tap CHARACTER_LIST/char_slot_01", "tap CHARACTER_LIST/char_slot_02", "show", LEVELUP_BUTTON, "wait 2", "show").play();
        Assert.Contains("bg01 [ms_bt_brown_new]", run.shows[0]);
        Assert.Contains("Label_lv_after \"2\"\n      char_lv_slider_after slider 0.70", run.shows[1]);
        Assert.Contains("bg01 [ms_bt_yellow_new]", run.shows[1]);
        Assert.Contains("num_cost \"3,000\"", run.shows[1]);
        Assert.Equal(1, count(run.log, "[server] CHARACTER_CARD_BEHAVIOUR_REQ"));
        Assert.Contains("num_gamemoney \"197,000\"", run.shows[2]);
        Assert.Contains("num_char_lv \"2\"", run.shows[2]);
        Assert.Contains("  Button_ok", run.shows[2]);
    }

    /// <summary>
    /// Slot 05 is the target and slot 03 the material. A grade 3 or higher material makes a
    /// two-button box ask before anything happens. Accepting it lifts the card to level 5, shown as
    /// REACH_MAX_CHARACTER_LEVEL. After the result's OK, the select list comes back with one Tom
    /// and no Luna, so the used material is gone from it.
    /// </summary>
    [Fact]
    public void level_up_to_the_top_level_leaves_the_targets_and_a_high_grade_material_asks_first()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER_CHARACTERS, "tap MYROOM_CHARINVEN/Button_levelup",
            "tap CHARACTER_LIST/char_slot_05", "tap CHARACTER_LEVELUP_SELECT/Button_ok", "tap CHARACTER_LIST/char_slot_03",
            LEVELUP_BUTTON, "show", "tap MESSAGEBOX_TWOBUTTONS/common/Button_ok", "wait 0.5", "show", "wait 1",
            "tap CHARACTER_LEVELUP_RESULT/Button_ok", "show").play();
        // the active Gina is no material: the two others are
        Assert.Equal(2, count(run.shows[0], "Label \"Gina\""));
        // shows[0] is taken right after the level-up tap, so the question box is on screen before
        // any result.
        Assert.Contains("A grade 3 or higher character is among the materials", run.shows[0]);
        Assert.Contains("REACH_MAX_CHARACTER_LEVEL", run.shows[1]);
        Assert.Contains("num_char_lv \"5\"", run.shows[1]);
        Assert.Contains("CHARACTER_LEVELUP_SELECT", run.shows[2]);
        Assert.Equal(1, count(run.shows[2], "Label \"Tom\""));
        Assert.DoesNotContain("Label \"Luna\"", run.shows[2]);
    }

    /// <summary>
    /// Luna, a grade 3 card, sells for 6,000: 200,000 + 6,000 = 206,000, and the slots go from 7 to
    /// 6 of 20. Slot 02 was made active before selling began, so the sale tried on it changes
    /// nothing: 6/20 and 206,000 stay. Gina in slot 01, no longer active, sells for 500: 206,500
    /// and 5/20.
    /// </summary>
    [Fact]
    public void a_sold_card_pays_its_grade_price_and_the_card_chosen_active_is_not_sold()
    {
        // A sale happens only after this confirm box's OK. The box's cost is read in shows[0]
        // before it is tapped.
        const string SELL_OK = "tap MESSAGEBOX_TWOBUTTONS_WITH_ITEM/common/Button_ok";
        CGameRun run = new CGameRun().login("tester1").then(ENTER_CHARACTERS, "tap CHARACTER_LIST/char_slot_02", "tap MYROOM_CHARINVEN/Button_sell",
            "tap CHARACTER_LIST/char_slot_04", "show", SELL_OK, "show", "tap MYROOM_CHARINVEN/Button_sell", "tap CHARACTER_LIST/char_slot_02", SELL_OK, "show",
            "tap CHARACTER_LIST/char_slot_01", SELL_OK, "show").play();
        Assert.Contains("img_char [char_luna]\n        char_card_grd [ms_grade_big_03]", run.shows[0]);
        Assert.Contains("num_cost \"6,000\"", run.shows[0]);
        Assert.Contains("num_gamemoney \"206,000\"", run.shows[1]);
        Assert.Contains("ex_num_slot \"6/20\"", run.shows[1]);
        Assert.DoesNotContain("Label \"Luna\"", run.shows[1]);
        // Tom, chosen as the active card, stays; Gina, no longer active, sells
        Assert.Contains("ex_num_slot \"6/20\"", run.shows[2]);
        Assert.Contains("num_gamemoney \"206,000\"", run.shows[2]);
        Assert.Contains("ex_num_slot \"5/20\"", run.shows[3]);
        Assert.Contains("num_gamemoney \"206,500\"", run.shows[3]);
        Assert.Equal(2, count(run.shows[3], "Label \"Tom\""));
    }

    /// <summary>
    /// With only slot 01 picked, the screen lists Gina twice and has no Button_ok, so class-up
    /// needs a second card. After slot 02 and OK, the result shows Gina at grade 02. Back in the
    /// inventory, slots read 6 of 20, because two cards became one: 7 − 2 + 1.
    /// </summary>
    [Fact]
    public void class_up_turns_two_top_level_cards_into_one_of_the_next_grade()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER_CHARACTERS, "tap MYROOM_CHARINVEN/Button_classup",
            "tap CHARACTER_LIST/char_slot_01", "show", "tap CHARACTER_LIST/char_slot_02", "tap CHARACTER_CLASSUP/Button_ok", "show",
            "tap CHARACTER_CLASSUP_RESULT/Button_ok", "show").play();
        Assert.Equal(2, count(run.shows[0], "Label \"Gina\""));
        Assert.DoesNotContain("  Button_ok", run.shows[0]);
        Assert.Contains("char_card_grd [ms_grade_big_02]", run.shows[1]);
        Assert.Contains("Label_char \"Gina\"", run.shows[1]);
        Assert.Contains("ex_num_slot \"6/20\"", run.shows[2]);
        Assert.Contains("MYROOM_CHARINVEN", run.shows[2]);
    }
}


// My room: the dice, their jewels and the jewel workshop.
public class MyroomDiceTests
{
    /// <summary>
    /// Two steps joined by a newline, as ENTER_CHARACTERS: the dice button, then the dice guide's
    /// grey background.
    /// </summary>
    const string ENTER_DICE = "tap MAIN_MENU/Button_dice\ntap TUTORIAL_GUIDE_DICE/bg_gray";
    /// <summary>
    /// Builds on ENTER_DICE, so every workshop test passes through the dice room first.
    /// </summary>
    const string ENTER_WORKSHOP = ENTER_DICE + "\ntap MYROOM_DICEINVEN/Button_make_jewel";
    /// <summary>
    /// The list path prefixes follow the nesting of the screen tree down to a grid item. Callers
    /// append a two-digit item number and, where needed, a child name.
    /// </summary>
    const string DICE_LIST = "DICE_ITEM_LIST/Panel_scroll_area_dice/location_grid/panel_item_dice_";
    const string JEWELS = "MYROOM_DICEINVEN/jewel_list/Panel_scroll_area_jewel_slot/location_grid/panel_item_jewel_slot_";
    /// <summary>
    /// Ends at jewel slot 01 and a slash, so callers add only the jewel's name.
    /// </summary>
    const string WORKSHOP_JEWELS = "JEWELLIST_IN_MAKE_SHOP/Panel_scroll_area_jewel_slot/location_grid/panel_item_jewel_slot_01/";
    const string RECIPES = "MAKE_JEWEL_UI/jewel_recipe/Panel_scroll_area_jewel/location_grid/panel_item_jewel_";
    const string BOX_OK = "tap MESSAGEBOX_TWOBUTTONS_WITH_ITEM/common/Button_ok";
    // the two made jewels of a new account go into the first dice slots, and are saved
    const string EQUIP_TWO = "tap " + JEWELS + "04/jewel_01\ntap POPUP_JEWEL_EQUIP/Button_equip\ntap " + JEWELS + "04/jewel_01\ntap POPUP_JEWEL_EQUIP/Button_equip";

    /// <summary>
    /// Slot 02 is the locked Golden Dice at 20 stars. Paying leaves 50 − 20 = 30 stars, shows the
    /// dice unlocked at level 1 and closes the popup. Slot 03 costs more than the 30 left, so its
    /// purchase ends on the buy-stars question, and the stars stay 30.
    /// </summary>
    [Fact]
    public void a_locked_dice_is_bought_with_stars_or_from_its_level_with_game_money_and_too_few_stars_ask_for_more()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER_DICE, "tap " + DICE_LIST + "02/Button_01", "tap MYROOM_DICEINVEN/Button_dice", "show",
            "tap POPUP_INSHOP_DICE_PURCHASE/inshop_dice_purchase/Button_ok", "show",
            "tap " + DICE_LIST + "03/Button_01", "tap MYROOM_DICEINVEN/Button_dice", "tap POPUP_INSHOP_DICE_PURCHASE/inshop_dice_purchase/Button_ok", "show").play();
        Assert.Contains("name \"Golden Dice\"", run.shows[0]);
        Assert.Contains("num_purchase_star \"20\"", run.shows[0]);
        Assert.Contains("num_star \"30\"", run.shows[1]);
        Assert.Contains("panel_item_dice_02\n        Button_01\n          dice_01\n            dice_img\n              dice_img [dice_gold]\n            char_card_wear", run.shows[1]);
        Assert.Contains("num_lv \"1\"", run.shows[1]);
        Assert.DoesNotContain("POPUP_INSHOP_DICE_PURCHASE", run.shows[1]);
        Assert.Contains("Label_text \"Not enough stars. Buy some now?\"", run.shows[2]);
        Assert.Contains("num_star \"30\"", run.shows[2]);

        // from its level on, the box asks the game money price that is paid
        run = new CGameRun().set("MARBLE_ACCOUNT_EXP", "300").login("tester1").then(ENTER_DICE, "tap " + DICE_LIST + "02/Button_01",
            "tap MYROOM_DICEINVEN/Button_dice", "show", "tap POPUP_INSHOP_DICE_PURCHASE/inshop_dice_purchase/Button_ok", "show").play();
        // With MARBLE_ACCOUNT_EXP set to 300, the same dice is priced 30,000 with a coin icon
        // instead of stars. Buying it gives 200,000 − 30,000 = 170,000, and the stars stay at 50.
        Assert.Contains("num_purchase_star \"30,000\"\n    num_week \"\"\n    name \"Golden Dice\"\n    img_star [ms_icon_coin]", run.shows[0]);
        Assert.Contains("num_gamemoney \"170,000\"\n  num_star \"50\"", run.shows[1]);
    }

    /// <summary>
    /// A new account's dice shows a 5,000 level-up cost. One tap gives 200,000 − 5,000 = 195,000
    /// and level 2, and the next cost shown is 10,000.
    /// </summary>
    [Fact]
    public void a_dice_level_up_takes_its_cost()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER_DICE, "show", "tap MYROOM_DICEINVEN/Button_dice", "show").play();
        Assert.Contains("num_cost \"5,000\"", run.shows[0]);
        Assert.Contains("num_gamemoney \"195,000\"", run.shows[1]);
        Assert.Contains("dice_lv\n    num_lv \"2\"", run.shows[1]);
        Assert.Contains("num_cost \"10,000\"", run.shows[1]);
    }

    /// <summary>
    /// After EQUIP_TWO, the dice's first two slots hold the two sapphires and the inventory uses 3
    /// of 30 slots. Touching the unsaved jewel in slot 01 returns it with no popup, making 4 of 30.
    /// After the jewel is equipped again and saved, with DICE_JEWEL_BEHAVIOUR_REQ required in the
    /// log, touching it opens POPUP_JEWEL_EQUIP with return and remove buttons.
    /// </summary>
    [Fact]
    public void jewels_go_into_the_slots_out_of_the_inventory_and_an_unsaved_one_comes_back_free()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER_DICE, EQUIP_TWO, "show", "tap MYROOM_DICEINVEN/dice_jewel/jewel_01", "show",
            "tap " + JEWELS + "04/jewel_01", "tap POPUP_JEWEL_EQUIP/Button_equip", "tap MYROOM_DICEINVEN/dice_jewel/Button_save",
            "tap MYROOM_DICEINVEN/dice_jewel/jewel_01", "show").play();
        Assert.Contains("jewel_01\n      jewel_img\n        jewel_img [jewel_sapphire_01]", run.shows[0]);
        Assert.Contains("jewel_02\n      jewel_img\n        jewel_img [jewel_sapphire_03]", run.shows[0]);
        Assert.Contains("ex_num_slot \"3/30\"", run.shows[0]);
        Assert.Contains("ex_num_slot \"4/30\"", run.shows[1]);
        Assert.DoesNotContain("POPUP_JEWEL_EQUIP", run.shows[1]);
        Assert.Contains("[server] DICE_JEWEL_BEHAVIOUR_REQ", run.log);
        Assert.Contains("POPUP_JEWEL_EQUIP", run.shows[2]);
        Assert.Contains("Button_return\n  Button_remove", run.shows[2]);
    }

    [Fact]
    public void a_jewel_of_a_stack_takes_one_slot_of_six_and_a_saved_one_is_removed_for_one_refund_or_returned_for_stars()
    {
        // two of each made jewel: one goes into a slot at a time, four fill slots 1-4
        string equip_third = "tap " + JEWELS + "03/jewel_01\ntap POPUP_JEWEL_EQUIP/Button_equip";
        // Making the first recipe and recipe 03 costs 5,000 and 12,000, leaving 183,000. After one
        // equip, quantity 1 remains and 4 of 30 slots are used. After four equips and a save, slot
        // 4 holds sapphire_03 and 2 of 30 slots are used. Removing slot 01 shows 1,000 and pays
        // it: 183,000 + 1,000 = 184,000, and the slot reopens. Returning slot 02 costs 3 stars (50
        // → 47) and puts the jewel back at quantity 1, making 3 of 30.
        CGameRun run = new CGameRun().login("tester1").then(ENTER_WORKSHOP, "tap MAKE_JEWEL_UI/jewel_making/Button_jewel_make",
            "tap MAKE_JEWEL_RESULT/jewel_info/Button_cancel", "tap " + RECIPES + "03", "tap MAKE_JEWEL_UI/jewel_making/Button_jewel_make",
            "tap MAKE_JEWEL_RESULT/jewel_info/Button_cancel", "tap MAKE_JEWEL_UI/Button_back", equip_third, "show", equip_third, equip_third, equip_third,
            "tap MYROOM_DICEINVEN/dice_jewel/Button_save", "show", "tap MYROOM_DICEINVEN/dice_jewel/jewel_01", "tap POPUP_JEWEL_EQUIP/Button_remove", "show",
            BOX_OK, "show", "tap MYROOM_DICEINVEN/dice_jewel/jewel_02", "tap POPUP_JEWEL_EQUIP/Button_return", "show", BOX_OK, "show").play();
        Assert.Contains("jewel_img [jewel_sapphire_01]\n            num_quantity \"1\"", run.shows[0]);
        Assert.Contains("ex_num_slot \"4/30\"", run.shows[0]);
        Assert.Contains("jewel_04\n      jewel_img\n        jewel_img [jewel_sapphire_03]", run.shows[1]);
        Assert.Contains("ex_num_slot \"2/30\"", run.shows[1]);
        Assert.Contains("Label_name \"Remove this jewel? It breaks when it comes out.\"\n      num_cost \"1,000\"", run.shows[2]);
        Assert.Contains("num_gamemoney \"184,000\"", run.shows[3]);
        Assert.Contains("jewel_01\n      jewel_img\n      jewel_bg [ms_jewel_slot_open]", run.shows[3]);
        Assert.Contains("num_cost \"3\"\n      img_cost [ms_icon_star]", run.shows[4]);
        Assert.Contains("num_star \"47\"", run.shows[5]);
        Assert.Contains("jewel_img [jewel_sapphire_01]\n            num_quantity \"1\"", run.shows[5]);
        Assert.Contains("ex_num_slot \"3/30\"", run.shows[5]);
    }

    /// <summary>
    /// The first recipe makes Sapphire of Control for game money only: 195,000, and stars stay 50.
    /// Recipe 02 lacks stuff, so the make button takes no touch, as run.output says. The screen
    /// reads "Not enough stuff" and still lists sapphire_01 at quantity 2. Recipe 03 then makes
    /// Sapphire of Tolls: 195,000 − 12,000 = 183,000.
    /// </summary>
    [Fact]
    public void a_recipe_makes_its_jewel_from_stuff_and_game_money_and_missing_stuff_keeps_it_off()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER_WORKSHOP, "tap MAKE_JEWEL_UI/jewel_making/Button_jewel_make", "show",
            "tap MAKE_JEWEL_RESULT/jewel_info/Button_cancel", "tap " + RECIPES + "02", "tap MAKE_JEWEL_UI/jewel_making/Button_jewel_make", "show",
            "tap " + RECIPES + "03", "tap MAKE_JEWEL_UI/jewel_making/Button_jewel_make", "show").play();
        Assert.Contains("Label_jewel \"Sapphire of Control\"", run.shows[0]);
        Assert.Contains("num_gamemoney \"195,000\"", run.shows[0]);
        Assert.Contains("num_star \"50\"", run.shows[0]);
        Assert.Contains("Button_jewel_make takes no touch", run.output);
        Assert.Contains("text_01 \"Not enough stuff\"", run.shows[1]);
        Assert.Contains("jewel_04\n          jewel_img\n            jewel_img [jewel_sapphire_01]\n          num_quantity \"2\"", run.shows[1]);
        Assert.Contains("Label_jewel \"Sapphire of Tolls\"", run.shows[2]);
        Assert.Contains("num_gamemoney \"183,000\"", run.shows[2]);
    }

    /// <summary>
    /// Three taps on the right arrow set the sale to 3 Rough Rubies for 300 coins, 100 each.
    /// Confirming gives 200,000 + 300 = 200,300 and 4 of 30 slots, and slot 02 now holds the green
    /// stone.
    /// </summary>
    [Fact]
    public void jewels_are_sold_by_the_chosen_quantity()
    {
        string right = "tap MESSAGEBOX_TWOBUTTONS_WITH_ITEM/common/dice_jewel_delete/Button_right";
        CGameRun run = new CGameRun().login("tester1").then(ENTER_WORKSHOP, "tap " + WORKSHOP_JEWELS + "jewel_02", right, right, right, "show",
            BOX_OK, "show").play();
        Assert.Contains("Label_name \"Sell Rough Ruby?\"\n      num_jewel \"3\"\n      img_cost [ms_icon_coin]\n      num_cost \"300\"", run.shows[0]);
        Assert.Contains("num_gamemoney \"200,300\"", run.shows[1]);
        Assert.Contains("ex_num_slot \"4/30\"", run.shows[1]);
        Assert.Contains("jewel_02\n          jewel_img\n            jewel_img [jewel_stone_green]", run.shows[1]);
    }

    /// <summary>
    /// Breaking the sapphire in slot 04 asks first, showing the jewel, then gives 2 Rough
    /// Sapphires. The blue stone reaches 5, and the slots drop to 4 of 30. The rough ruby in slot
    /// 02 gives no break result, and the red stone stays at 3.
    /// </summary>
    [Fact]
    public void a_made_jewel_breaks_into_its_first_stuff_and_a_rough_one_does_not()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER_DICE, "tap " + JEWELS + "04/jewel_01", "tap POPUP_JEWEL_EQUIP/Button_break", "show",
            BOX_OK, "show", "tap BREAKDOWN_JEWEL_RESULT/dice_stuff_info/Button_ok",
            "tap " + JEWELS + "02/jewel_01", "tap POPUP_JEWEL_EQUIP/Button_break", BOX_OK, "show").play();
        Assert.Contains("dice_jewel_break\n      jewel_01\n        jewel_img\n          jewel_img [jewel_sapphire_01]", run.shows[0]);
        Assert.Contains("Label_stuff \"Rough Sapphire\"\n      num_01 \"2\"", run.shows[1]);
        Assert.Contains("jewel_img [jewel_stone_blue]\n            num_quantity \"5\"", run.shows[1]);
        Assert.Contains("ex_num_slot \"4/30\"", run.shows[1]);
        Assert.Contains("jewel_img [jewel_stone_red]\n            num_quantity \"3\"", run.shows[2]);
        Assert.DoesNotContain("BREAKDOWN_JEWEL_RESULT", run.shows[2]);
    }

    /// <summary>
    /// A stuff draw costs 10 stars (50 → 40), and its popup lists three stuffs. Touching jewel_s_02
    /// of the making panel after the draw asks to make that stuff. Confirming costs 10 more stars
    /// (40 → 30) and shows one Rough Ruby.
    /// </summary>
    [Fact]
    public void a_stuff_draw_gives_three_stuffs_and_a_made_stuff_one_for_stars()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER_WORKSHOP, "tap MAKE_JEWEL_UI/stuff_gacha/Button_gacha", "show",
            "tap POPUP_JEWEL_STUFF_GACHA/Button_ok", "tap MAKE_JEWEL_UI/jewel_making/jewel_s_02", "show", BOX_OK, "show").play();
        Assert.Contains("num_star \"40\"", run.shows[0]);
        Assert.Contains("stuff_03\n    img_stuff", run.shows[0]);
        Assert.Contains("dice_stuff_make\n      stuff_01\n        img_stuff [jewel_stone_red]", run.shows[1]);
        Assert.Contains("num_star \"30\"", run.shows[2]);
        Assert.Contains("POPUP_JEWEL_STUFF_GACHA\n  Button_ok\n  stuff_01\n    img_stuff [jewel_stone_red]\n    Label_name \"Rough Ruby\"\n", run.shows[2]);
    }
}
