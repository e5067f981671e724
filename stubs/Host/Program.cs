// The start: `dotnet run --project stubs/Host`, then one command a line on standard input.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        CHost host = CHost.start();
        host.execute("wait 1");
        string line;
        while (!host.quit_requested && !UnityEngine.Application.quit_requested && (line = Console.ReadLine()) != null)
        {
            Console.Write(host.execute(line));
        }
    }
}
