using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

// A run of the game as a player types it: the host started afresh, the commands, then quit.
public class CGameRun
{
    /// <summary>
    /// These are two commands joined by a newline; then() splits them.
    /// </summary>
    public const string AGREE_TERMS = "tap MAIN_LICENSE/doc01/Button_01\ntap MAIN_LICENSE/doc01/Button_02";

    List<string> commands = new List<string>();
    Dictionary<string, string> settings = new Dictionary<string, string>();

    public string output { get; private set; }
    public string log { get; private set; }
    public List<string> shows { get; private set; }

    // A server stand-in setting (MARBLE_CLIENT_VERSION, MARBLE_LOGGED_ON, MARBLE_DROP_AFTER).
    public CGameRun set(string name, string value)
    {
        settings[name] = value;
        return this;
    }

    public CGameRun then(params string[] lines)
    {
        // Each line becomes one command, so a multi-line constant or cheat_roll counts as several.
        foreach (string line in lines) commands.AddRange(line.Split('\n'));
        return this;
    }

    public CGameRun login(string id)
    {
        return then(AGREE_TERMS, "type LOGIN/Input_id " + id, "tap LOGIN/Button_login", "wait 3");
    }

    // Plays the commands, then each `show` is in shows, in order.
    public CGameRun play()
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"));
        info.RedirectStandardInput = true;
        info.RedirectStandardOutput = true;
        info.RedirectStandardError = true;
        // Settings are passed only as the host process's environment, so set() has no effect on
        // the in-process play(setup).
        foreach (KeyValuePair<string, string> setting in settings) info.Environment[setting.Key] = setting.Value;
        using (Process host = Process.Start(info))
        {
            // Standard error is read while standard output is drained below. Otherwise a host that
            // fills the error pipe blocks, and ReadToEnd never returns.
            System.Threading.Tasks.Task<string> errors = host.StandardError.ReadToEndAsync();
            // "quit" ends the command list, and closing the input gives the host its end of input.
            host.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            host.StandardInput.Close();
            output = host.StandardOutput.ReadToEnd();
            log = errors.Result;
            host.WaitForExit();
        }
        return read_shows();
    }

    // One run in this process at a time: the scene, the web stand-in's folder and standard error are shared.
    static readonly object in_process = new object();

    // Plays the commands in this process, on a host started here whose server stand-in setup sets
    // as no setting can (the editor's star charge paid, the web stand-in's folder), as Program does after the start.
    public CGameRun play(Action<CGameServer> setup)
    {
        // Held until the finally block, so a failing run still releases the lock and restores
        // Console.Error and servers_root.
        System.Threading.Monitor.Enter(in_process);
        string web = UnityEngine.WWW.servers_root;
        StringWriter errors = new StringWriter();
        TextWriter stderr = Console.Error;
        Console.SetError(errors);
        StringBuilder text = new StringBuilder();
        try
        {
            CHost host = CHost.start();
            setup(host.server);
            // This runs after setup, so the server settings are in place before the first command.
            host.execute("wait 1");
            foreach (string line in commands) text.Append(host.execute(line));
        }
        finally
        {
            Console.SetError(stderr);
            UnityEngine.WWW.servers_root = web;
            System.Threading.Monitor.Exit(in_process);
        }
        output = text.ToString();
        log = errors.ToString();
        return read_shows();
    }

    CGameRun read_shows()
    {
        // Any "Exception" in standard error fails the run, even when every assertion would pass.
        Assert.DoesNotContain("Exception", log);
        shows = new List<string>();
        // Each show starts at a line beginning "scene " and runs to the next one. The added "\n"
        // lets a show at the very start of the output split too, and the empty part before it is
        // skipped.
        foreach (string part in ("\n" + output).Split("\nscene "))
        {
            if (part.Length > 0) shows.Add("scene " + part);
        }
        return this;
    }
}
