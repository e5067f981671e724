// The start: `dotnet run --project stubs/Host`, then one command a line on standard input.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        CHost host = CHost.start();
        // the server stand-in's settings
        string value = Environment.GetEnvironmentVariable("MARBLE_CLIENT_VERSION");
        if (!string.IsNullOrEmpty(value)) host.server.client_version = int.Parse(value);
        value = Environment.GetEnvironmentVariable("MARBLE_LOGGED_ON");
        if (!string.IsNullOrEmpty(value)) host.server.logged_on_elsewhere.UnionWith(value.Split(','));
        value = Environment.GetEnvironmentVariable("MARBLE_MAINTENANCE");
        if (!string.IsNullOrEmpty(value)) host.server.maintenance_flag = byte.Parse(value);
        value = Environment.GetEnvironmentVariable("MARBLE_DROP_AFTER");
        if (!string.IsNullOrEmpty(value)) host.server.drop_after = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        value = Environment.GetEnvironmentVariable("MARBLE_BATTLE_MONEY");
        if (!string.IsNullOrEmpty(value)) host.server.battle_money = long.Parse(value);
        value = Environment.GetEnvironmentVariable("MARBLE_BATTLE_TURNS");
        if (!string.IsNullOrEmpty(value)) host.server.battle_turns = int.Parse(value);
        value = Environment.GetEnvironmentVariable("MARBLE_ACCOUNT_EXP");
        if (!string.IsNullOrEmpty(value)) host.server.account_exp = int.Parse(value);
        host.execute("wait 1");
        string line;
        while (!host.quit_requested && !UnityEngine.Application.quit_requested && (line = Console.ReadLine()) != null)
        {
            Console.Write(host.execute(line));
        }
    }
}
