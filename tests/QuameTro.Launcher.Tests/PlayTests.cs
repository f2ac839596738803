/*
 * Tests starting Minecraft from the play page, the server status query and how the pages show it,
 * Discord presence, and the settings page. The constructor points JavaPath at a new executable
 * shell script, so the play tests can read the launch command from a file and watch the play
 * button's running state. LogIn writes a session and current versions into the settings in place
 * of a real login. The status tests run MinecraftStatusServer on a free loopback port, and the
 * Discord test runs a DiscordIpcServer on a socket in a test folder.
 */
using Newtonsoft.Json.Linq;
using QuameTro.Launcher.Core;
using QuameTro.Launcher.Core.Discord;
using QuameTro.Launcher.Core.Settings;
using QuameTro.Launcher.Core.Utils;
using QuameTro.Launcher.UI;
using QuameTro.Launcher.UI.Components;
using QuameTro.Stubs;
using ReaLTaiizor.Controls;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace QuameTro.Launcher.Tests
{
    [Collection("Launcher")]
    public class PlayTests
    {
        private readonly LauncherFixture _env;
        private readonly LauncherSettings _settings;
        private readonly string _argsFile;

        public PlayTests(LauncherFixture env)
        {
            _env = env;
            _settings = env.Reset();

            // "Java", das seine Argumente aufschreibt
            _argsFile = Path.Combine(env.Root, Guid.NewGuid().ToString("N") + ".args");
            // The script writes all its arguments, space-separated, to the args file, so that file
            // exists only after a launch. The one-second sleep keeps the process alive long enough
            // for the play button to show its running text.
            _settings.JavaPath = LauncherFixture.WriteFile(env.Root, Guid.NewGuid().ToString("N") + ".sh",
                $"#!/bin/sh\necho \"$@\" > '{_argsFile}'\nsleep 1\n");
            // chmod +x makes the new script executable so it can be started as the Java program.
            // WaitForExit ensures this is finished before any test runs.
            Process.Start("chmod", "+x " + _settings.JavaPath).WaitForExit();
        }

        /// <summary>
        /// Sets a token, a user and the versions the server reports as current, so the play path
        /// finds no pending update unless a test overrides one, as the sync test does with 1.0.0.
        /// </summary>
        private void LogIn()
        {
            _settings.AuthToken = "token123";
            _settings.User = new UserSettings { Username = "Steve", Uuid = "uuid-1" };
            _settings.LauncherVersion = "1.0.1";
            _settings.ModpackVersion = "2.0.0";
        }

        /// <summary>
        /// Clicks the main form's Play button and requires the play page to become visible before
        /// the test goes on.
        /// </summary>
        private static void ShowPlayPage(MainForm main)
        {
            Ui.Field<FontAwesome.Sharp.IconButton>(main, "btnPlay").PerformClick();
            Assert.True(Ui.Pump(() => Ui.Field<PlayPage>(main, "_playPage").Visible));
        }

        [Fact]
        public async Task Play_starts_minecraft_with_ram_account_and_server_and_waits_for_it()
        {
            LogIn();
            _settings.RamInGb = 6;
            _settings.QuickStartEnabled = true;
            _settings.MinecraftServerIp = "127.0.0.1";
            _settings.GameDirectory = Path.Combine(_env.Root, "config", "QuameTro", ".blacklight"); // wie die Einstellungen-Seite
            // The modpack is synced beforehand through a separate LauncherCore, so the click goes
            // straight to starting the game.
            await new LauncherCore().SyncModsAsync();
            Ui.Run(() =>
            {
                using var main = new MainForm(new LauncherCore());
                main.Show();
                ShowPlayPage(main);

                PlayPage.btnPlay.PerformClick();

                // The button must first show the running text while the script sleeps, and then
                // return to the start text once the process has ended.
                Assert.True(Ui.Pump(() => PlayPage.btnPlay.Text == "Minecraft läuft..."));
                Assert.True(Ui.Pump(() => PlayPage.btnPlay.Text == "▶ SPIEL STARTEN"));
                string args = File.ReadAllText(_argsFile);
                string game = _settings.GameDirectory;
                // The recorded arguments must start with -Xmx6G from RamInGb 6. They must contain
                // the launchwrapper classpath inside the game directory and the account from
                // LogIn. Because QuickStartEnabled is on, they must also name the server, with the
                // default port 25565, since MinecraftServerIp gives no port.
                Assert.StartsWith("-Xmx6G ", args);
                Assert.Contains("-cp " + Path.Combine(game, "libraries", "net", "minecraft", "launchwrapper.jar") + " net.minecraft.launchwrapper.Launch", args);
                Assert.Contains("--username Steve", args);
                Assert.Contains("--gameDir " + game + " ", args);
                Assert.Contains("--uuid uuid-1 --accessToken token123", args);
                Assert.Contains("--server 127.0.0.1 --port 25565", args);
                main.Hide();
            });
        }

        [Fact]
        public void Play_with_modpack_sync_keeps_the_buttons_locked_until_minecraft_ends()
        {
            LogIn();
            // A modpack version older than the server's makes the play click ask about a modpack
            // update. Answering Yes lets the sync run before the launch.
            _settings.ModpackVersion = "1.0.0";
            Ui.Run(() =>
            {
                using var main = new MainForm(new LauncherCore());
                main.Show();
                ShowPlayPage(main);
                var boxes = Ui.AnswerMessageBoxes(DialogResult.Yes);

                PlayPage.btnPlay.PerformClick();

                Assert.True(Ui.Pump(() => PlayPage.btnPlay.Text == "Minecraft läuft..."));
                Assert.Contains("Modpack-Update", boxes);
                // While syncing and running, the play button and both sync buttons (on the modpack
                // and settings pages) must be disabled. Once the game ends, play and the modpack
                // sync must be enabled again.
                Assert.False(PlayPage.btnPlay.Enabled || ModpackPage.btnSync.Enabled || SettingsPage.btnModpackSync.Enabled);
                Assert.True(Ui.Pump(() => PlayPage.btnPlay.Text == "▶ SPIEL STARTEN"));
                Assert.True(PlayPage.btnPlay.Enabled && ModpackPage.btnSync.Enabled);
                main.Hide();
            });
        }

        [Fact]
        public void Play_without_login_says_so_and_starts_nothing()
        {
            Ui.Run(() =>
            {
                using var main = new MainForm(new LauncherCore());
                main.Show();
                ShowPlayPage(main);
                var boxes = Ui.AnswerMessageBoxes(DialogResult.OK);

                PlayPage.btnPlay.PerformClick();

                // Without a token or user, the click must show the Login benötigt box and keep the
                // start text. The missing args file shows that the script never ran.
                Assert.True(Ui.Pump(() => boxes.Contains("Login benötigt")));
                Assert.Equal("▶ SPIEL STARTEN", PlayPage.btnPlay.Text);
                Assert.False(File.Exists(_argsFile));
            });
        }

        [Fact]
        public void Server_status_reads_online_with_players_then_offline()
        {
            int port = ServerConfig.FreeTcpPort();
            var log = new StringWriter();
            var server = new MinecraftStatusServer(port, "§aQuameTro", 3, 20) { Log = TextWriter.Synchronized(log) };
            server.Start();

            // The same port is queried once while the server runs and once after Dispose, so the
            // second query finds nothing listening and must report offline.
            var online = MinecraftStatus.Query("127.0.0.1", port);
            server.Dispose();
            var offline = MinecraftStatus.Query("127.0.0.1", port);

            Assert.True(online.Online);
            Assert.Equal((3, 20, "§aQuameTro"), (online.Players, online.MaxPlayers, online.Motd));
            Assert.True(online.Ping >= 0);
            // The server's log is expected to contain the target host and port of the query.
            Assert.Contains($"Ziel 127.0.0.1:{port})", log.ToString());
            Assert.False(offline.Online);
        }

        [Fact]
        public async Task Server_status_closes_the_connection_when_the_server_does_not_answer()
        {
            // The listener accepts the connection but never sends anything, so the query must
            // return as not online.
            var silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            silent.Start();
            var accepted = silent.AcceptTcpClientAsync();

            var status = MinecraftStatus.Query("127.0.0.1", ((System.Net.IPEndPoint)silent.LocalEndpoint).Port, 500);

            Assert.False(status.Online);
            using var peer = await accepted;
            peer.ReceiveTimeout = 2000;
            var buffer = new byte[256];
            while (peer.GetStream().Read(buffer, 0, buffer.Length) > 0) { } // ohne Schließen: IOException nach 2 s
            silent.Stop();
        }

        [Fact]
        public void Dashboard_and_play_page_show_the_server_online_with_a_clean_motd()
        {
            int port = ServerConfig.FreeTcpPort();
            using var server = new MinecraftStatusServer(port, "§aQuameTro §7- §eStand-in", 3, 20) { Log = null };
            server.Start();
            // MinecraftServerIp may carry a port after a colon; here it points the pages at the
            // free port.
            _settings.MinecraftServerIp = "127.0.0.1:" + port;
            Ui.Run(() =>
            {
                using var main = new MainForm(new LauncherCore());
                var play = Ui.Field<PlayPage>(main, "_playPage");
                // The dashboard is taken from the main form's _pageCache dictionary, keyed by page
                // type, so the test reads the same instance the form shows.
                var dashboard = (DashboardPage)Ui.Field<System.Collections.Generic.Dictionary<Type, UserControl>>(main, "_pageCache")[typeof(DashboardPage)];
                main.Show();
                ShowPlayPage(main);

                // The MOTD's § colour codes must be stripped on both pages, and 3 of 20 players
                // shown. The dashboard must report the modpack as not in sync, since no sync has
                // run in this test.
                Assert.True(Ui.Pump(() => Ui.Field<Label>(play, "lblMotd").Text == "MOTD:\nQuameTro - Stand-in"));
                Assert.Equal("Spieler: 3 / 20", Ui.Field<Label>(play, "lblOnline").Text);
                Assert.True(Ui.Pump(() => Ui.Field<Label>(dashboard, "lblServerState").Text == "Status: ONLINE"));
                Assert.Equal("Spieler: 3 / 20", Ui.Field<Label>(dashboard, "lblOnlinePlayers").Text);
                Assert.Equal("Sync: NICHT AKTUELL", Ui.Field<Label>(dashboard, "lblSyncState").Text);
                main.Hide();
            });
        }

        [Fact]
        public void Discord_presence_reaches_the_discord_client()
        {
            string tmp = Path.Combine(_env.Root, "ipc");
            Directory.CreateDirectory(tmp);
            string oldTmp = Environment.GetEnvironmentVariable("TMPDIR");
            // TMPDIR is pointed at the test folder, and the IPC server listens on discord-ipc-0
            // inside it, where DiscordRpcService is expected to find it. The finally block
            // restores the old value.
            Environment.SetEnvironmentVariable("TMPDIR", tmp);
            using var discord = new DiscordIpcServer(Path.Combine(tmp, "discord-ipc-0")) { Log = null };
            discord.Start();
            try
            {
                using var rpc = new DiscordRpcService();
                rpc.Start();
                rpc.SetPlaying("Example Main Server");

                // Start is expected to send a Launcher geöffnet presence, and SetPlaying one with
                // Spielt QuameTro. SpinUntil allows up to ten seconds for them to arrive.
                Assert.True(System.Threading.SpinWait.SpinUntil(() => discord.Presences.Contains("Spielt QuameTro"), 10000));
                Assert.Contains("Launcher geöffnet", discord.Presences);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TMPDIR", oldTmp);
            }
        }

        [Fact]
        public void Settings_page_stores_options_in_the_settings_file()
        {
            Ui.Run(() =>
            {
                using var page = new SettingsPage(new LauncherCore());

                Ui.Field<PoisonCheckBox>(page, "toggleQuickStart").Checked = true;
                Ui.Field<PoisonCheckBox>(page, "toggleDiscordRpc").Checked = false;

                string file = Path.Combine(_env.Root, "config", "QuameTro", "settings.json");
                // The file is read right after the toggles change, so each change must be stored
                // on its own, without Save being clicked.
                var stored = JObject.Parse(File.ReadAllText(file));
                Assert.True((bool)stored["QuickStartEnabled"]!);
                Assert.False((bool)stored["DiscordRichPresenceEnabled"]!);

                // Datei nicht schreibbar: „Speichern“ meldet den Fehler statt Erfolg
                File.Delete(file);
                // A directory at the file's path makes writing fail. It is deleted before the
                // assertion, so a failing assertion leaves no directory behind.
                Directory.CreateDirectory(file);
                var boxes = Ui.AnswerMessageBoxes(DialogResult.OK);
                Ui.Field<ForeverButton>(page, "btnSave").PerformClick();
                Directory.Delete(file);
                Assert.Equal(new[] { "Fehler" }, boxes);
            });
        }
    }
}
