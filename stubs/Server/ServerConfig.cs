// Einstellungen der Stand-ins (stubs/Server/server.json). Ersetzt die Konfiguration der echten
// Server (PHP-API, Minecraft-Server, Discord-Client), die es hier nicht gibt.
// Relative Pfade gelten relativ zum Ordner der Konfigurationsdatei (bei Load) bzw. zum aktuellen Verzeichnis.
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace QuameTro.Stubs
{
    public sealed class ServerConfig
    {
        public int ApiPort { get; set; } = 18080;
        public string DataDir { get; set; } = "../../.run/api";
        public string ModpackDir { get; set; } = "../modpack";
        public string LauncherFile { get; set; } = "../../src/QuameTro.Launcher/bin/Debug/net48/QuameTro.Launcher.exe";
        public string LatestLauncherVersion { get; set; } = "1.0.1";
        public bool LauncherUpdateMandatory { get; set; } = true;
        public string LatestModpackVersion { get; set; } = "1.0.0";
        public int MinecraftPort { get; set; } = 25565;
        public string Motd { get; set; } = "§aQuameTro §7- §eStand-in-Server";
        public int MaxPlayers { get; set; } = 20;
        public int OnlinePlayers { get; set; } = 3;
        /// <summary>Pfad des Discord-IPC-Sockets; null = wie der DiscordRPC-Client sucht (siehe DiscordIpcServer.DefaultSocketPath).</summary>
        public string? DiscordPipe { get; set; }

        /// <summary>Liest die Einstellungen und macht alle relativen Pfade absolut (relativ zum Ordner der Datei).</summary>
        public static ServerConfig Load(string path)
        {
            var full = Path.GetFullPath(path);
            var config = new ServerConfig();
            JsonConvert.PopulateObject(File.ReadAllText(full), config);
            var baseDir = Path.GetDirectoryName(full)!;
            config.DataDir = Resolve(baseDir, config.DataDir);
            config.ModpackDir = Resolve(baseDir, config.ModpackDir);
            config.LauncherFile = Resolve(baseDir, config.LauncherFile);
            if (!string.IsNullOrEmpty(config.DiscordPipe)) config.DiscordPipe = Resolve(baseDir, config.DiscordPipe!);
            return config;
        }

        /// <summary>Sucht server.json vom Programmordner aufwärts (bin/Debug/net48 → stubs/Server).</summary>
        public static string? FindDefaultFile()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var candidate = Path.Combine(dir.FullName, "server.json");
                if (File.Exists(candidate)) return candidate;
            }
            return null;
        }

        /// <summary>Freier TCP-Port auf 127.0.0.1 (für Tests).</summary>
        public static int FreeTcpPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try { return ((IPEndPoint)listener.LocalEndpoint).Port; }
            finally { listener.Stop(); }
        }

        internal static string Resolve(string baseDir, string path)
            => Path.GetFullPath(Path.IsPathRooted(path) ? path : Path.Combine(baseDir, path));
    }
}
