/*
 * Plays the tutorial offered on the main menu and checks its speeches, its dice-gauge rule, its
 * reward, and the paths for leaving and declining it. The tutorial helper logs in, accepts the
 * entrance, picks turn card t_card_02 and waits after each step. It returns the run before play,
 * so each test adds its own steps. NEXT taps the speech box's left button to move on to the next
 * speech.
 */
using Xunit;

// The tutorial offered on the main menu, its speeches scene by scene, the dice-control check, the first
// clear's reward; leaving it and declining it.
public class TutorialTests
{
    const string NEXT = "tap POPUP_TUTORIAL_SPEECH/text_box01/Button_left";

    static CGameRun tutorial()
    {
        return new CGameRun().login("tester1").then("tap TUTORIAL_ENTRANCE/Button_ok", "wait 3", "tap POPUP_INGAME_TURN_CARD/t_card_02", "wait 3");
    }

    [Fact]
    public void the_tutorial_takes_a_roll_only_within_its_gauge_range_and_rewards_the_first_clear()
    {
        // A plain tap on roll comes before the gauge is held for 0.2 seconds, so shows[2] catches
        // the roll being asked again.
        CGameRun run = tutorial().then("show", NEXT, NEXT, NEXT, "show", NEXT, "tap POPUP_INGAME_ROLL/Button_roll", "show",
            "hold POPUP_INGAME_ROLL/Button_roll 0.2", "wait 3", "show", NEXT, "tap POPUP_BUY_CITY/buy_city/house01/button_base", "wait 2", "show",
            NEXT, "wait 1", "show").play();
        Assert.Contains("text \"Welcome to Marble! I'm Mia, and I'll show you how to play.\"", run.shows[0]);
        Assert.Contains("text \"Let go while the gauge is in the bright zone to control your roll.\"", run.shows[1]);
        Assert.Contains("POPUP_TUTORIAL_DICE_CONTROL_EFFECT\n  ef01", run.shows[1]);
        // a tap leaves the gauge empty: the roll is asked again
        Assert.Contains("POPUP_INGAME_ROLL\n  dice_gauge", run.shows[2]);
        // Only the held roll reaches the server, which answers ALLOWED_ROLL_DICE.
        Assert.Contains("[server] PLAY_DATA ROLL_DICE_REQ\nrecv playdata ALLOWED_ROLL_DICE", run.log);
        Assert.Contains("text \"An empty city! Buy it and put up a building.\"", run.shows[3]);
        Assert.Contains("img_location \"Dubai\"", run.shows[3]);
        Assert.DoesNotContain("POPUP_TUTORIAL_DICE_CONTROL_EFFECT", run.shows[3]);
        Assert.Contains("text \"Well done! You have finished the tutorial.\"", run.shows[4]);
        Assert.Contains("POPUP_TUTORIAL_REWARD\n  select_starcard_upgrade_discard\n    num_gamemoney \"10,000\"", run.shows[4]);
        // The reward adds to the starting balance: 200,000 + 10,000 = 210,000 game money, and 50 +
        // 5 = 55 stars.
        Assert.Contains("num_gamemoney \"210,000\"\n  num_star \"55\"", run.shows[5]);
        Assert.DoesNotContain("TUTORIAL_ENTRANCE", run.shows[5]);
        Assert.Contains("TUTORIAL_GUIDE_MAIN_01", run.shows[5]);
    }

    [Fact]
    public void leaving_the_tutorial_offers_it_again_and_declining_it_does_not()
    {
        // Exit asks for confirmation, and ok leaves the tutorial, which brings the entrance back.
        // Cancel on that entrance then declines the tutorial.
        CGameRun run = tutorial().then("tap POPUP_TUTORIAL_SPEECH/text_box01/Button_exit", "show", "tap MESSAGEBOX_TWOBUTTONS/common/Button_ok",
            "wait 2", "show", "tap TUTORIAL_ENTRANCE/Button_cancel", "show").play();
        Assert.Contains("Label_text \"Leave the tutorial?\"", run.shows[0]);
        Assert.Contains("TUTORIAL_ENTRANCE\n  Button_ok", run.shows[1]);
        // Leaving pays nothing, so the balances stay at 200,000 and 50.
        Assert.Contains("num_gamemoney \"200,000\"\n  num_star \"50\"", run.shows[1]);
        Assert.DoesNotContain("BATTLE_PLAY_ROOM", run.shows[1]);
        Assert.DoesNotContain("TUTORIAL_ENTRANCE", run.shows[2]);
        Assert.Contains("TUTORIAL_GUIDE_MAIN_01", run.shows[2]);
        // The decline is sent to the server, and the menu moves on to the first main-menu guide.
        Assert.Contains("[server] DONOT_ENTER_TUTORIAL_REQ", run.log);
    }
}
