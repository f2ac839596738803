/*
 * Keeps one Discord Rich Presence client for the launcher session and switches what it shows.
 * Start creates and initializes the client once and records the session start time; each Set
 * method then sends a whole new presence, and each does nothing until Start has run. Dispose
 * clears the presence and drops the client, after which Start can build a new one with a fresh
 * start time.
 */
using DiscordRPC;
using DiscordRPC.Logging;
using Button = DiscordRPC.Button;
using System;

namespace QuameTro.Launcher.Core.Discord
{
    public sealed class DiscordRpcService : IDisposable
    {
        private const string DISCORD_APP_ID = "YOUR_DISCORD_APP_ID";

        private DiscordRpcClient? _client;
        /// <summary>
        /// Captured once per Start and passed to every presence, so the elapsed timer keeps
        /// counting across state changes instead of restarting at each one.
        /// </summary>
        private DateTime _sessionStartUtc;

        public bool IsRunning => _client != null;

        public void Start()
        {
            // Repeated calls keep the existing client and its original start time.
            if (_client != null)
                return;

            _sessionStartUtc = DateTime.UtcNow;

            _client = new DiscordRpcClient(DISCORD_APP_ID)
            {
                Logger = new DiscordRPC.Logging.ConsoleLogger() { Level = LogLevel.Warning, Colored = true }
            };

            _client.OnReady += (_, __) =>
            {
            };

            _client.Initialize();

            SetLauncherIdle();
        }

        public void SetLauncherIdle()
        {
            if (_client == null) return;

            // Each call passes a new RichPresence, so a field left unset here is not carried over
            // from the previous state.
            _client.SetPresence(new RichPresence()
            {
                Details = "Launcher geöffnet",
                State = "Bereit zum Deployen",
                Timestamps = new Timestamps(_sessionStartUtc), // Elapsed
                Assets = new Assets
                {
                    LargeImageKey = "obl_logo",
                    LargeImageText = "QuameTro",
                    SmallImageKey = "mc",
                    SmallImageText = "Minecraft 1.12.2"
                },
                Buttons = new[]
                {
                    new Button { Label = "Discord", Url = "https://discord.gg/INVITE_CODE" },
                    new Button { Label = "Website", Url = "https://www.modpack-hub.example/" }
                }
            });
        }

        public void SetCheckingServer(string? serverName = null)
        {
            if (_client == null) return;

            _client.SetPresence(new RichPresence()
            {
                Details = "Prüfe Serverstatus…",
                State = string.IsNullOrWhiteSpace(serverName) ? "QuameTro" : serverName,
                Timestamps = new Timestamps(_sessionStartUtc),
                Assets = new Assets
                {
                    LargeImageKey = "obl_logo",
                    LargeImageText = "QuameTro",
                    SmallImageKey = "mc"
                }
            });
        }

        public void SetPlaying(string serverDisplay)
        {
            if (_client == null) return;

            _client.SetPresence(new RichPresence()
            {
                Details = "Spielt QuameTro",
                State = serverDisplay,
                Timestamps = new Timestamps(_sessionStartUtc),
                Assets = new Assets
                {
                    LargeImageKey = "obl_logo",
                    LargeImageText = "QuameTro",
                    SmallImageKey = "mc",
                    SmallImageText = "Ingame"
                }
            });
        }

        public void Clear()
        {
            if (_client == null) return;
            // Only the shown presence is removed; the client stays alive, so IsRunning stays true
            // and a later Set call shows a presence again.
            _client.ClearPresence();
        }

        public void Dispose()
        {
            try
            {
                // Clearing before disposing takes the presence down first; nulling the field makes
                // IsRunning false and lets Start run again. Any exception during shutdown is
                // swallowed, so Dispose never throws.
                if (_client != null)
                {
                    _client.ClearPresence();
                    _client.Dispose();
                    _client = null;
                }
            }
            catch { }
        }
    }
}
