// Startpunkt der Stand-ins: mono QuameTro.Stubs.Server.exe <api|minecraft|discord> [server.json]
// Ersetzt im Testbetrieb die PHP-API, den Minecraft-Server und den Discord-Client (siehe die einzelnen Klassen).
using System;
using System.IO;
using System.Threading;

namespace QuameTro.Stubs
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2)
            {
                Console.Error.WriteLine("Aufruf: mono QuameTro.Stubs.Server.exe <api|minecraft|discord> [server.json]");
                return 2;
            }

            var configFile = args.Length > 1 ? args[1] : ServerConfig.FindDefaultFile();
            ServerConfig config;
            try
            {
                config = configFile != null ? ServerConfig.Load(configFile) : new ServerConfig();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"Konfiguration {configFile} nicht lesbar: {ex.Message}");
                return 1;
            }

            IDisposable server;
            string banner;
            switch (args[0].ToLowerInvariant())
            {
                case "api":
                    var api = new ApiServer(config);
                    api.Start();
                    server = api;
                    banner = $"API-Stand-in läuft auf {api.BaseUrl} (Benutzer: {api.Users.FilePath}, Modpack: {Path.GetFullPath(config.ModpackDir)})";
                    break;
                case "minecraft":
                    var minecraft = new MinecraftStatusServer(config);
                    minecraft.Start();
                    server = minecraft;
                    banner = $"Minecraft-Stand-in (nur Server List Ping) läuft auf 127.0.0.1:{minecraft.Port}";
                    break;
                case "discord":
                    var discord = new DiscordIpcServer(config.DiscordPipe);
                    discord.Start();
                    server = discord;
                    banner = $"Discord-Stand-in lauscht auf {discord.SocketPath}";
                    break;
                default:
                    Console.Error.WriteLine($"Unbekannter Modus '{args[0]}' (api, minecraft oder discord).");
                    return 2;
            }

            Console.WriteLine(banner + (configFile != null ? $" [Konfiguration: {Path.GetFullPath(configFile)}]" : " [Standardwerte]"));
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            server.Dispose();
            Console.WriteLine("Beendet.");
            return 0;
        }
    }
}
