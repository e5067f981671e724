/*
 * Checks a dropped server connection, the back key over popups and the main menu's requests to the
 * server. Each test plays a CGameRun whose server settings reach the host as environment
 * variables.
 */
using Xunit;

public class ConnectionTests
{
    [Fact]
    public void a_lost_connection_shows_the_disconnect_popup_whose_ok_returns_to_the_title()
    {
        // MARBLE_DROP_AFTER is set before login so the started host loses its connection; the
        // popup's ok must lead to the login button, not to the main menu.
        CGameRun run = new CGameRun().set("MARBLE_DROP_AFTER", "1").login("tester1")
            .then("show", "tap POPUP_DISCONNECT_SERVER/Button_ok", "show").play();
        Assert.Contains("POPUP_DISCONNECT_SERVER", run.shows[0]);
        Assert.DoesNotContain("MAIN_MENU", run.shows[1]);
        Assert.Contains("  Button_login", run.shows[1]);
    }

    [Fact]
    public void back_key_closes_the_latest_popup_else_asks_to_exit()
    {
        CGameRun run = new CGameRun().login("tester1").then("tap POPUP_GAME_MAIN_BAR/Button_charge_star", "show",
            "key Escape", "show", "key Escape", "show", "tap MAIN_MENU/Button_rank", "show").play();
        Assert.Contains("POPUP_STAR_CHARGE_01", run.shows[0]);
        Assert.DoesNotContain("POPUP_STAR_CHARGE_01", run.shows[1]);
        Assert.DoesNotContain("POPUP_GAME_EXIT", run.shows[1]);
        Assert.Contains("POPUP_GAME_EXIT", run.shows[2]);
        // the exit popup covers the main menu: its buttons take no touch
        Assert.Contains("MAIN_MENU/Button_rank takes no touch", run.output);
        Assert.Contains("POPUP_GAME_EXIT", run.shows[3]);
        Assert.DoesNotContain("SOCIAL_RANK_PAGE", run.shows[3]);
    }

    [Fact]
    public void main_menu_asks_for_maintenance_and_heart_reset_and_registers_the_device()
    {
        CGameRun run = new CGameRun().set("MARBLE_MAINTENANCE", "1").login("tester1").then("show").play();
        Assert.Contains("SERVER_MAINTENANCE_UI", run.shows[0]);
        Assert.Contains("[server] HEART_RESET_ESTIMATED_TIME_REQ from tester1", run.log);
        Assert.Contains("[server] REGISTER_DEVICE_ID from tester1", run.log);
    }
}
