/*
 * Plays mail, friend challenges, rankings, hearts and invitations, and Band lists and posts,
 * starting from tester1's main menu, and reads the show captures and server log. The row helper
 * cuts a capture into list rows so an assertion sees one user's row only. The game helper builds a
 * one-turn battle script, used with MARBLE_BATTLE_TURNS set to 1 to check what a won game changes
 * in the rankings and Band posting.
 */
using System.Text.RegularExpressions;
using Xunit;

// Mail, friends, rankings and Band, from the main menu of a new user.
public class SocialTests
{
    /// <summary>
    /// Each path reaches the first row of a list. Tests append the row's button with a leading
    /// slash.
    /// </summary>
    const string PRESENT = "POPUP_MAILBOX/scroll_present/Panel_scroll_area_present_list/location_grid/panel_present_list(Clone)/button_present_01";
    const string FRIEND_MAIL = "POPUP_MAILBOX/scroll_friend/Panel_scroll_area_user_list/location_grid/panel_user_list(Clone)/button_user_01";
    const string CHALLENGE = "POPUP_FRIEND_BATTLE_MAILBOX/Panel_scroll_area_vs_list/location_grid/panel_vs_list(Clone)/button_vs_01";
    const string FRIEND_ROW = "SOCIAL_RANK_PAGE/Panel_scroll_area_friend_list/location_grid/panel_friend_list(Clone)/button_user_01";
    const string WORLD_ROW = "SOCIAL_RANK_PAGE/Panel_scroll_area_world_list/location_grid/panel_world_list(Clone)/button_user_01";
    const string BAND = "SOCIAL_RANK_PAGE/Panel_scroll_area_band_list/location_grid/panel_band_list(Clone)/button_band_01";
    const string INVITEE = "BAND_INVITE_USER_LIST_UI/common/Panel_scroll_area_user_list/location_grid/panel_user_list(Clone)/button_user_01";
    const string POSTING_BAND = "BAND_POSTING_ASK_UI/Panel_scroll_area_band_list/location_grid/panel_band_list(Clone)#2/button_band_01";

    /// <summary>
    /// Escaping matters here because parts such as "(Clone)" and "[ms_heart_plus]" would otherwise
    /// be regex groups and classes. For example, it counts 10 world rows on a page and 6 on the
    /// next.
    /// </summary>
    static int count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    // The first list row of the user in a show: from its slot to the next page of the list.
    static string row(string show, string user_name)
    {
        // Splitting on "(Clone)\n" cuts after each row's header, so a piece runs from one row's
        // children up to the next row's header name. Find returns the first piece holding
        // user_name "Mina", for example, or null when no piece holds it.
        return System.Array.Find(show.Split("(Clone)\n"), obj => obj.Contains("user_name \"" + user_name + "\""));
    }

    /// <summary>
    /// The welcome gift pays 10 stars (50 → 60) and leaves 2 of 50 mails. On the friend tab,
    /// get-all takes the heart mails, so no heart mail stays listed, hearts reach 7, and a stuff
    /// mail from Sora is listed. A second get-all leaves 2 of 50. Three CONTACT_MAIL_REQ are logged
    /// in all.
    /// </summary>
    [Fact]
    public void mailbox_presents_and_friends_mails_pay_the_account_and_take_all_without_hearts_sends_nothing()
    {
        CGameRun run = new CGameRun().login("tester1").then("tap MAIN_MENU/Button_mail", "show", "tap " + PRESENT + "/Button_get", "show",
            "tap POPUP_MAILBOX/Button_friend", "show", "tap " + FRIEND_MAIL + "/Button_friend", "tap POPUP_MAILBOX/Button_getall", "show",
            "tap POPUP_MAILBOX/Button_getall", "show").play();
        Assert.Contains("text_01 \"Welcome gift: 10 stars\"", run.shows[0]);
        Assert.Contains("text_01 \"Launch gift: Star Card Pack x1\"", run.shows[0]);
        Assert.Contains("num_mail \"3/50\"", run.shows[0]);
        Assert.DoesNotContain("Welcome gift", run.shows[1]);
        Assert.Contains("num_star \"60\"", run.shows[1]);
        Assert.Contains("num_mail \"2/50\"", run.shows[1]);
        Assert.Contains("text_01 \"Mina sent you a heart.\"", run.shows[2]);
        Assert.Contains("text_01 \"Leo asks you for jewel stuff.\"", run.shows[2]);
        Assert.Contains("  Button_getall", run.shows[2]);
        Assert.DoesNotContain("sent you a heart", run.shows[3]);
        Assert.Contains("num_heart \"7\"", run.shows[3]);
        Assert.Contains("text_01 \"Sora sent you jewel stuff.\"", run.shows[3]);
        Assert.Contains("num_mail \"2/50\"", run.shows[4]);
        Assert.Equal(3, count(run.log, "[server] CONTACT_MAIL_REQ"));
    }

    /// <summary>
    /// The box holds two challenges (2/20). Rejecting Mina's leaves Joon's alone at 1/20. Accepting
    /// it replaces the main menu with BATTLE_LOADING and the friend-search image, and after 2
    /// seconds BATTLE_PLAY_ROOM opens with Joon.
    /// </summary>
    [Fact]
    public void a_rejected_challenge_leaves_the_box_and_an_accepted_one_enters_the_friend_battle_room()
    {
        CGameRun run = new CGameRun().login("tester1").then("tap MAIN_MENU/Button_friend_battle", "show",
            "tap " + CHALLENGE + "/Button_reject", "show", "tap " + CHALLENGE + "/Button_accept", "show", "wait 2", "show").play();
        Assert.Contains("Mina challenges you!", run.shows[0]);
        Assert.Contains("num_vs \"2/20\"", run.shows[0]);
        Assert.DoesNotContain("Mina", run.shows[1]);
        Assert.Contains("Joon challenges you!", run.shows[1]);
        Assert.Contains("num_vs \"1/20\"", run.shows[1]);
        Assert.Contains("BATTLE_LOADING", run.shows[2]);
        Assert.Contains("img_search [ms_txt_search_friend]", run.shows[2]);
        Assert.DoesNotContain("MAIN_MENU", run.shows[2]);
        // the room of the game with the friend who sent the challenge
        Assert.Contains("char1_user_nickname \"Joon\"", run.shows[3]);
        Assert.Contains("BATTLE_PLAY_ROOM", run.shows[3]);
    }

    /// <summary>
    /// The nations tab opens first: Korea, rank 1, at 186,000, and no friend list. On the weekly
    /// tab, Mina leads with a crown. The owner's row has grade 6, rest and me marks and no buttons,
    /// and button_world_me shows world grade 16. World pages hold 10 rows, then 6, with Ivy at 11
    /// on the second page. The total tab is labelled Best win, with Joon at 25000. The world tab's
    /// reset arrow shows a French grade 6 and no friend rows.
    /// </summary>
    [Fact]
    public void rankings_open_on_the_nations_then_weekly_and_best_gain_of_friends_and_world_by_pages()
    {
        CGameRun run = new CGameRun().login("tester1").then("tap MAIN_MENU/Button_rank", "show", "tap SOCIAL_RANK_PAGE/Button_weekly", "show",
            "tap SOCIAL_RANK_PAGE/button_world_leaderboard_right", "show", "tap SOCIAL_RANK_PAGE/Button_total", "show",
            "tap SOCIAL_RANK_PAGE/Button_world", "tap SOCIAL_RANK_PAGE/world_ranking/button_reset_right", "show").play();
        Assert.Contains("Label_nation \"Korea\"\n            num_gamemoney \"186,000\"", run.shows[0]);
        Assert.Contains("Label_rank_num \"1\"", run.shows[0]);
        Assert.DoesNotContain("panel_friend_list", run.shows[0]);
        // the first is crowned without a number; the owner's own row is marked, resting, with no challenge
        Assert.Contains("img_crown", row(run.shows[1], "Mina"));
        Assert.DoesNotContain("num_grade", row(run.shows[1], "Mina"));
        Assert.Contains("num_grade \"6\"", row(run.shows[1], "tester1_nick"));
        Assert.Contains("img_rest\n          img_me", row(run.shows[1], "tester1_nick"));
        Assert.DoesNotContain("Button_", row(run.shows[1], "tester1_nick"));
        Assert.Contains("button_world_me\n    num_grade \"16\"", run.shows[1]);
        Assert.Equal(10, count(run.shows[1], "panel_world_list(Clone)"));
        Assert.Contains("num_grade \"11\"\n          user_name \"Ivy\"", run.shows[2]);
        Assert.Equal(6, count(run.shows[2], "panel_world_list(Clone)"));
        Assert.Contains("Label_friend \"Best win\"", run.shows[3]);
        Assert.Contains("num_gamemoney \"25000\"\n          user_name \"Joon\"", run.shows[3]);
        Assert.Contains("num_grade \"6\"\n            user_flag [flag_fr]\n            Label_nation \"France\"", run.shows[4]);
        Assert.DoesNotContain("panel_friend_list(Clone)", run.shows[4]);
    }

    /// <summary>
    /// On the total tab, the first friend row's friend is in a game, so a one-button message
    /// appears over the ranking page. On the weekly tab, that row's friend is free: loading comes
    /// first, then after 2 seconds the room with Mina.
    /// </summary>
    [Fact]
    public void challenging_a_friend_in_a_game_says_so_and_a_free_one_enters_the_friend_battle_room()
    {
        CGameRun run = new CGameRun().login("tester1").then("tap MAIN_MENU/Button_rank", "tap SOCIAL_RANK_PAGE/Button_total",
            "tap " + FRIEND_ROW + "/Button_vs", "show", "tap MESSAGEBOX_ONEBUTTON/common/Button_ok", "tap SOCIAL_RANK_PAGE/Button_weekly",
            "tap " + FRIEND_ROW + "/Button_vs", "show", "wait 2", "show").play();
        Assert.Contains("Label_text \"Your friend is playing a game now.\"", run.shows[0]);
        Assert.Contains("SOCIAL_RANK_PAGE", run.shows[0]);
        Assert.Contains("BATTLE_LOADING", run.shows[1]);
        Assert.Contains("img_search [ms_txt_search_friend]", run.shows[1]);
        Assert.DoesNotContain("SOCIAL_RANK_PAGE", run.shows[1]);
        Assert.Contains("char1_user_nickname \"Mina\"", run.shows[2]);
        Assert.Contains("BATTLE_PLAY_ROOM", run.shows[2]);
    }

    /// <summary>
    /// Mina's heart button is a heart-plus. Giving it removes the button from her row, takes two
    /// heart-plus images off the screen, shows two ef_heart effects and logs SOCIAL_BEHAVIOUR_REQ
    /// from tester1.
    /// </summary>
    [Fact]
    public void a_heart_given_to_a_friend_flies_and_the_button_goes_from_each_list()
    {
        CGameRun run = new CGameRun().login("tester1").then("tap MAIN_MENU/Button_rank", "tap SOCIAL_RANK_PAGE/Button_weekly", "show",
            "tap " + FRIEND_ROW + "/Button_heart", "show").play();
        Assert.Contains("Button_heart\n            img_heart [ms_heart_plus]", row(run.shows[0], "Mina"));
        Assert.DoesNotContain("Button_heart", row(run.shows[1], "Mina"));
        Assert.Equal(2, count(run.shows[1], "ef_heart"));
        Assert.Equal(count(run.shows[0], "[ms_heart_plus]") - 2, count(run.shows[1], "[ms_heart_plus]"));
        Assert.Contains("[server] SOCIAL_BEHAVIOUR_REQ from tester1", run.log);
    }

    /// <summary>
    /// Ari is not a friend, so the world row's button shows the b_friend2 invite icon. Tapping it
    /// logs one SOCIAL_BEHAVIOUR_REQ. The invite button's heart logs a Google+ share, and Ari's
    /// invite icon stays.
    /// </summary>
    [Fact]
    public void a_world_player_who_is_no_friend_is_invited_and_the_game_is_shared_on_google_plus()
    {
        CGameRun run = new CGameRun().login("tester1").then("tap MAIN_MENU/Button_rank", "tap SOCIAL_RANK_PAGE/Button_weekly", "show",
            "tap " + WORLD_ROW + "/Button_heart", "tap SOCIAL_RANK_PAGE/button_friend_invite/Button_heart", "show").play();
        Assert.Contains("Button_heart\n            img_heart [b_friend2]", row(run.shows[0], "Ari"));
        Assert.Equal(1, count(run.log, "[server] SOCIAL_BEHAVIOUR_REQ"));
        Assert.Contains("[gplus] share: Come and play Marble with me!", run.log);
        Assert.Contains("Button_heart\n            img_heart [b_friend2]", row(run.shows[1], "Ari"));
    }

    /// <summary>
    /// The Band list shows Marble Lovers with grade 5 and 5 users, and Office Friends with 4 and 4.
    /// Members rank by points, with Ari crowned at 90000. The invite list shows Yuna resting with
    /// an invite button, and Tae. After the invitation, Yuna is listed once, one request is logged,
    /// and closing leaves no BAND_ screen.
    /// </summary>
    [Fact]
    public void bands_rank_their_members_by_points_and_list_once_those_who_do_not_play_for_an_invitation()
    {
        CGameRun run = new CGameRun().login("tester1").then("tap MAIN_MENU/Button_rank", "show", "tap " + BAND + "/Button_select", "show",
            "tap BAND_USER_LIST_UI/common/my_band/Button_select", "show", "tap BAND_INVITE_USER_LIST_UI/common/my_band/Button_select",
            "tap BAND_USER_LIST_UI/common/my_band/Button_select", "tap " + INVITEE + "/Button_heart", "show",
            "tap BAND_INVITE_USER_LIST_UI/common/my_band/Button_close", "show").play();
        Assert.Contains("band_name \"Marble Lovers\"\n          band_photo001\n          num_grade \"5\"\n          num_user \"5\"", run.shows[0]);
        Assert.Contains("band_name \"Office Friends\"\n          band_photo001\n          num_grade \"4\"\n          num_user \"4\"", run.shows[0]);
        Assert.Contains("num_gamemoney \"90000\"\n            user_name \"Ari\"\n            img_crown", run.shows[1]);
        Assert.Contains("num_grade \"3\"\n            user_name \"Mina\"", run.shows[1]);
        Assert.Contains("num_grade \"5\"\n            user_name \"tester1_nick\"", run.shows[1]);
        Assert.Contains("user_name \"Yuna\"\n            img_rest\n            Button_heart\n              img_heart [b_friend2]", run.shows[2]);
        Assert.Contains("user_name \"Tae\"", run.shows[2]);
        Assert.Equal(1, count(run.shows[3], "user_name \"Yuna\""));
        Assert.Equal(1, count(run.log, "[server] SOCIAL_BEHAVIOUR_REQ"));
        Assert.DoesNotContain("BAND_", run.shows[4]);
    }

    // A two-player game of one turn, as in BattleTests, to the main menu through a prize box.
    static string[] game(string box)
    {
        // Starts from the main menu, picks the second channel and a grade, takes turn card 02,
        // rolls, and buys a house on the base. The waits let each screen come up before the next
        // tap.
        return new[] { "tap MAIN_MENU/Button_start", "tap POPUP_GAME_MODE_ENTRANCE/Panel_scroll_area_mode_channel/location_grid/panel_item_mode_channel(Clone)#2",
            "tap POPUP_GAME_MODE_SELECT/Panel_scroll_area_mode_grade/location_grid/panel_item_mode_grade(Clone)", "wait 4", "tap POPUP_INGAME_TURN_CARD/t_card_02",
            "wait 4", "tap POPUP_INGAME_ROLL/Button_roll", "wait 3", "tap POPUP_BUY_CITY/buy_city/house01/button_base", "wait 10", "tap POPUP_INGAME_RESULT/Button_ok",
            "tap GAME_RESULT_PRIZE_UI/prize_box/" + box, "wait 2", "tap GAME_RESULT_PRIZE_UI/Button_ok", "wait 2" };
    }

    /// <summary>
    /// The posting question is cancelled first. The won game lifts Korea from 186,000 to 196,000
    /// with a 10000 gain. On the weekly tab it puts 10000 in the owner's row and raises the world
    /// grade from 16 to 13, and the total tab shows 10000 too.
    /// </summary>
    [Fact]
    public void a_won_game_counts_to_the_owners_weekly_and_best_gain_and_to_the_nations_total()
    {
        CGameRun run = new CGameRun().login("tester1").set("MARBLE_BATTLE_TURNS", "1").then(game("box_02")).then("tap BAND_POSTING_ASK_UI/Button_cancel",
            "tap MAIN_MENU/Button_rank", "show", "tap SOCIAL_RANK_PAGE/Button_weekly", "show", "tap SOCIAL_RANK_PAGE/Button_total", "show").play();
        Assert.Contains("Label_nation \"Korea\"\n            num_gamemoney \"196,000\"", run.shows[0]);
        Assert.Contains("Label_gain_num \"10000\"", run.shows[0]);
        Assert.Contains("num_gamemoney \"10000\"", row(run.shows[1], "tester1_nick"));
        Assert.Contains("button_world_me\n    num_grade \"13\"\n    num_gamemoney \"10000\"", run.shows[1]);
        Assert.Contains("num_gamemoney \"10000\"", row(run.shows[2], "tester1_nick"));
    }

    /// <summary>
    /// After the first game, the main menu comes up with the posting question listing Office
    /// Friends. Choosing it logs one POST_TO_BAND_REQ and closes the question. The second game ends
    /// on the main menu with no question, and two SOCIAL_BEHAVIOUR_REQ are logged in all.
    /// </summary>
    [Fact]
    public void after_a_game_the_owner_posts_it_to_a_band_and_the_next_game_in_the_cool_time_asks_nothing()
    {
        // the prize page keeps the box opened in the first game: the second opens another
        CGameRun run = new CGameRun().login("tester1").set("MARBLE_BATTLE_TURNS", "1").then(game("box_02")).then("show",
            "tap " + POSTING_BAND + "/Button_select", "show").then(game("box_01")).then("show").play();
        Assert.Contains("MAIN_MENU", run.shows[0]);
        Assert.Contains("BAND_POSTING_ASK_UI", run.shows[0]);
        Assert.Contains("band_name \"Office Friends\"", run.shows[0]);
        Assert.DoesNotContain("BAND_POSTING_ASK_UI", run.shows[1]);
        Assert.Equal(1, count(run.log, "[server] POST_TO_BAND_REQ"));
        Assert.Contains("MAIN_MENU", run.shows[2]);
        Assert.DoesNotContain("BAND_POSTING_ASK_UI", run.shows[2]);
        Assert.Equal(2, count(run.log, "[server] SOCIAL_BEHAVIOUR_REQ"));
    }
}
