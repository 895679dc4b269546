// The start: `dotnet run --project example`, then one command a line on standard input.
// Settings: GAME_DATA_DIR (data folder), GAME_SERVER_URL (use that server instead),
// GAME_PROMOTION_LINK (the game promotion's link; the intro shows the promotion when set).
using System;
using System.IO;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static int Main()
        {
            string dataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            if (string.IsNullOrEmpty(dataDir)) dataDir = Path.Combine(Environment.CurrentDirectory, "game-data");
            GameHost.Start(Path.GetFullPath(dataDir), Environment.GetEnvironmentVariable("GAME_SERVER_URL"));
            string line;
            while (!Device.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (!GameHost.Run(line)) Console.WriteLine("unknown command: " + line);
            }
            GameHost.Stop();
            return 0;
        }
    }
}
