using System.Text.RegularExpressions;
using Xunit;

// My room: the character cards (jobs D1-D4).
public class MyroomTests
{
    const string ENTER_CHARACTERS = "tap MAIN_MENU/Button_char\ntap TUTORIAL_GUIDE_CHARACTER/bg_gray";
    const string LEVELUP_BUTTON = "tap CHARACTER_LEVELUP_PART_SELECT/char_info_target/Button_lv";

    static int count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    [Fact]
    public void a_touched_card_becomes_the_active_character_the_main_menu_shows()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER_CHARACTERS, "show", "tap CHARACTER_LIST/char_slot_02", "show",
            "tap CHARACTER_LIST/Button_back", "show").play();
        Assert.Contains("ex_num_slot \"7/20\"", run.shows[0]);
        Assert.Contains("char_slot_01\n    Label \"Gina\"\n    char\n      img_char [char_gina]\n    char_card_wear", run.shows[0]);
        Assert.Contains("char_slot_02\n    Label \"Tom\"\n    char\n      img_char [char_tom]\n    char_card_wear", run.shows[1]);
        Assert.Contains("Label_char \"Tom\"", run.shows[1]);
        Assert.Contains("img_char [ms_char_tom_in]", run.shows[2]);
        Assert.Contains("[server] EXIT_MYROOM_REQ", run.log);
    }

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

    [Fact]
    public void level_up_to_the_top_level_leaves_the_targets_and_a_high_grade_material_asks_first()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER_CHARACTERS, "tap MYROOM_CHARINVEN/Button_levelup",
            "tap CHARACTER_LIST/char_slot_05", "tap CHARACTER_LEVELUP_SELECT/Button_ok", "tap CHARACTER_LIST/char_slot_04",
            LEVELUP_BUTTON, "show", "tap MESSAGEBOX_TWOBUTTONS/common/Button_ok", "wait 0.5", "show", "wait 1",
            "tap CHARACTER_LEVELUP_RESULT/Button_ok", "show").play();
        Assert.Contains("A grade 3 or higher character is among the materials", run.shows[0]);
        Assert.Contains("REACH_MAX_CHARACTER_LEVEL", run.shows[1]);
        Assert.Contains("num_char_lv \"5\"", run.shows[1]);
        Assert.Contains("CHARACTER_LEVELUP_SELECT", run.shows[2]);
        Assert.Equal(1, count(run.shows[2], "Label \"Tom\""));
        Assert.DoesNotContain("Label \"Luna\"", run.shows[2]);
    }

    [Fact]
    public void a_sold_card_pays_its_grade_price_and_the_active_card_is_not_sold()
    {
        CGameRun run = new CGameRun().login("tester1").then(ENTER_CHARACTERS, "tap MYROOM_CHARINVEN/Button_sell",
            "tap CHARACTER_LIST/char_slot_04", "show", "tap MESSAGEBOX_TWOBUTTONS_WITH_ITEM/common/Button_ok", "show",
            "tap MYROOM_CHARINVEN/Button_sell", "tap CHARACTER_LIST/char_slot_01", "tap MESSAGEBOX_TWOBUTTONS_WITH_ITEM/common/Button_ok",
            "show").play();
        Assert.Contains("img_char [char_luna]\n        char_card_grd [ms_grade_big_03]", run.shows[0]);
        Assert.Contains("num_cost \"6,000\"", run.shows[0]);
        Assert.Contains("num_gamemoney \"206,000\"", run.shows[1]);
        Assert.Contains("ex_num_slot \"6/20\"", run.shows[1]);
        Assert.DoesNotContain("Label \"Luna\"", run.shows[1]);
        Assert.Contains("ex_num_slot \"6/20\"", run.shows[2]);
        Assert.Contains("num_gamemoney \"206,000\"", run.shows[2]);
    }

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
