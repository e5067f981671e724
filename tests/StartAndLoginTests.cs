using System;
using System.IO;
using Xunit;

public class StartAndLoginTests
{
    [Fact]
    public void start_checks_resources_then_shows_the_terms_and_the_login_screen()
    {
        // The only step is show, taken before any input, so shows[0] is the screen right after
        // start-up.
        CGameRun run = new CGameRun().then("show").play();
        string screen = run.shows[0];
        Assert.StartsWith("scene main", screen);
        Assert.Contains("Label01 \"(C) Marble Games\"", screen);
        Assert.Contains("MAIN_LICENSE", screen);
        // By the time of that first screen, the loading scroll bar should no longer be listed.
        Assert.DoesNotContain("load_Scroll Bar01", screen);
        // The log must record the resource download from the ko/100 patch folder.
        Assert.Contains("patch_band/Standalonewindows/ko/100/worldtour.unity3d", run.log);
    }

    [Fact]
    public void a_blank_line_in_the_version_list_is_skipped_and_a_failed_version_list_shows_the_network_error()
    {
        string patch = "download-cn-official.example/marblestar/patch_band/Standalonewindows/ko/100";
        // A fresh GUID in the folder name keeps each run's copy apart from any other run's copy.
        string web = Path.Combine(Path.GetTempPath(), "marble_web_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(web, patch));
        foreach (string file in Directory.GetFiles(Path.Combine(UnityEngine.WWW.servers_root, patch)))
        {
            File.Copy(file, Path.Combine(web, patch, Path.GetFileName(file)));
        }
        // Only the copy gets the trailing blank line, so the version list now ends in an empty
        // entry that the client must skip.
        File.AppendAllText(Path.Combine(web, patch, "ver.txt"), "\n");
        // The callback given to play points servers_root at the copied folder before the run
        // starts.
        CGameRun run = new CGameRun().then("show").play(server => UnityEngine.WWW.servers_root = web);
        // A bundle from the patch folder is still fetched, and no one-button message box appears.
        Assert.Contains("ko/100/char_luna.unity3d", run.log);
        Assert.DoesNotContain("MESSAGEBOX_ONEBUTTON", run.shows[0]);

        // The down subfolder is never created, so the version list cannot be fetched.
        run = new CGameRun().then("show").play(server => UnityEngine.WWW.servers_root = Path.Combine(web, "down"));
        Assert.Contains("Label_text \"The network connection is unstable. Please try again.\"", run.shows[0]);
        // The login button is still listed behind the network error message.
        Assert.Contains("  Button_login", run.shows[0]);
        Directory.Delete(web, true);
    }

    [Fact]
    public void sign_in_takes_no_touch_until_the_terms_are_agreed_and_details_load_the_terms_and_privacy_pages()
    {
        // The id is typed and login is tapped before the terms are agreed. Each detail page is
        // then opened, shown and closed, and AGREE_TERMS comes last, which gives four shows.
        CGameRun run = new CGameRun().then("show", "type LOGIN/Input_id tester1", "tap LOGIN/Button_login", "wait 3",
            "tap MAIN_LICENSE/doc01/Button_01_01", "show", "tap MAIN_LICENSE_DETAIL/doc_sub/Button_close",
            "tap MAIN_LICENSE/doc01/Button_02_01", "show", "tap MAIN_LICENSE_DETAIL/doc_sub/Button_close", CGameRun.AGREE_TERMS, "show").play();
        Assert.Contains("MAIN_LICENSE", run.shows[0]);
        // While the terms screen is up, the screen dump marks the login button as taking no touch.
        Assert.Contains("LOGIN/Button_login takes no touch", run.shows[0]);
        Assert.Contains("Label01 \"Terms of Service\"", run.shows[1]);
        Assert.Contains("Label_doc \"Terms of service", run.shows[1]);
        // the privacy policy's detail loads its own page
        Assert.Contains("Label01 \"Privacy Policy\"", run.shows[2]);
        Assert.Contains("Label_doc \"Privacy policy", run.shows[2]);
        // Once the terms are agreed, their screen is gone. The earlier login tap is ignored, so
        // the login screen stays and the main menu never opens.
        Assert.DoesNotContain("MAIN_LICENSE", run.shows[3]);
        Assert.Contains("  Button_login", run.shows[3]);
        Assert.Contains("  Input_id input", run.shows[3]);
        Assert.DoesNotContain("MAIN_MENU", run.shows[3]);
    }

    [Fact]
    public void test_id_logs_in_to_the_main_menu_and_an_empty_id_does_not()
    {
        // The first login tap has no id typed; the second login tap comes after tester1 is typed.
        CGameRun run = new CGameRun().then(CGameRun.AGREE_TERMS, "tap LOGIN/Button_login", "wait 3", "show",
            "type LOGIN/Input_id tester1", "tap LOGIN/Button_login", "wait 3", "show").play();
        Assert.DoesNotContain("MAIN_MENU", run.shows[0]);
        // The empty id leaves the run on the login screen with the input still empty.
        Assert.Contains("  Input_id input \"\"", run.shows[0]);
        Assert.Contains("MAIN_MENU", run.shows[1]);
        Assert.Contains("Label_nickname \"tester1_nick\"", run.shows[1]);
        Assert.Contains("num_gamemoney \"200,000\"", run.shows[1]);
        Assert.Contains("num_star \"50\"", run.shows[1]);
    }

    [Fact]
    public void refusals_at_login_show_their_messages()
    {
        // With MARBLE_CLIENT_VERSION set to 101, login shows the new-version message and not the
        // menu.
        CGameRun run = new CGameRun().set("MARBLE_CLIENT_VERSION", "101").login("tester1").then("show").play();
        Assert.Contains("Label_text \"A new version is out.", run.shows[0]);
        Assert.DoesNotContain("MAIN_MENU", run.shows[0]);

        // With MARBLE_LOGGED_ON set to tester1, logging in as tester1 is refused. Pressing ok
        // closes the box and leaves the login screen.
        run = new CGameRun().set("MARBLE_LOGGED_ON", "tester1").login("tester1")
            .then("show", "tap MESSAGEBOX_ONEBUTTON/common/Button_ok", "show").play();
        Assert.Contains("Label_text \"This account is already playing on another device.\"", run.shows[0]);
        Assert.DoesNotContain("MESSAGEBOX_ONEBUTTON", run.shows[1]);
        Assert.Contains("  Button_login", run.shows[1]);
        Assert.DoesNotContain("MAIN_MENU", run.shows[1]);
    }
}
