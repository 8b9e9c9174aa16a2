// Stand-in for the game's servers: starts the matching relay (Relay.cs) and the CommonService web service
// (WebService.cs) on the loopback addresses that Assets/StreamingAssets/ServerSettings.json names, then runs
// until stopped.
// Usage: dotnet run --project stubs/Servers [path/to/ServerSettings.json]
using System;
using System.IO;
using System.Text.Json;
using System.Threading;

static class Program
{
    static void Main(string[] args)
    {
        JsonElement settings = JsonDocument.Parse(File.ReadAllText(args.Length > 0 ? args[0] : FindSettings())).RootElement;
        new Relay().Start(settings.GetProperty("relayHost").GetString(), settings.GetProperty("relayPort").GetInt32());
        new WebService(settings.GetProperty("syralin_url").GetString(), settings.GetProperty("privateKey").GetString());
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Assets/StreamingAssets/ServerSettings.json in the working folder or a folder above it or above the program.</summary>
    static string FindSettings()
    {
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string path = Path.Combine(d.FullName, "Assets", "StreamingAssets", "ServerSettings.json");
                if (File.Exists(path))
                {
                    return path;
                }
            }
        }
        throw new FileNotFoundException("Assets/StreamingAssets/ServerSettings.json");
    }
}
