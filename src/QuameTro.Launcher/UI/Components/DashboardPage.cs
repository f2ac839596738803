/*
 * Fills a dashboard user control with the saved account, local version numbers, an update check
 * result and a game server status that keeps refreshing. The constructor starts InitializeAsync,
 * which reads account and versions from SettingsManager.Current, then awaits the update check and
 * a first server query. Once the window handle exists, a background loop queries the server every
 * five seconds until the control is disposed or its token is cancelled. Server results are applied
 * through SafeUi, because the loop runs off the UI thread.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;
using QuameTro.Launcher.Core;
using QuameTro.Launcher.Core.Settings;
using QuameTro.Launcher.Core.Utils;
using QuameTro.Launcher.Core.Update;
using ReaLTaiizor.Controls;
using Microsoft.Web.WebView2.Core;

namespace QuameTro.Launcher.UI.Components
{
    public partial class DashboardPage : UserControl
    {
        private readonly LauncherCore _core;

        /// <summary>
        /// Token source of the running status loop; it is replaced on each handle creation and
        /// cancelled on Dispose.
        /// </summary>
        private CancellationTokenSource? _serverLoopCts;
        private bool _serverLoopRunning = false;

        public DashboardPage(LauncherCore core)
        {
            _core = core;
            InitializeComponent();

            HandleCreated += (_, _) =>
            {
                if (DesignMode) return;

                // Cancelling the previous source stops a loop left from an earlier handle, so only
                // the newest loop keeps polling.
                _serverLoopCts?.Cancel();
                _serverLoopCts = new CancellationTokenSource();
                // Task.Run keeps the polling off the UI thread.
                _ = Task.Run(() => ServerStatusLoop(_serverLoopCts.Token));
            };

            Disposed += (_, _) =>
            {
                // Cancel wakes the loop's pending Task.Delay so the loop ends; any exception here
                // is ignored while the control is going away.
                try { _serverLoopCts?.Cancel(); } catch { }
            };

            // The task is not awaited; InitializeAsync catches and logs its own exceptions.
            InitializeAsync();

            lblUUID.MouseEnter += (s, e) =>
            {
                lblUUID.ForeColor = Color.FromArgb(30, 64, 175);
            };
            lblUUID.MouseLeave += (s, e) =>
            {
                lblUUID.ForeColor = Color.FromArgb(51, 65, 85);
            };
        }

        private async Task InitializeAsync()
        {
            try
            {
                LoadOfflineAccount();
                LoadLocalVersions();
                await LoadUpdateStatusAsync();
                await LoadServerStatusAsync();
            }
            catch (Exception ex)
            {
                Logger.Log($"Dashboard Init Error: {ex}");
            }
        }

        private void LoadOfflineAccount()
        {
            var settings = SettingsManager.Current;
            lblUsername.Text = $"Username: {settings.User?.Username ?? "Unknown"}";

            string fullUuid = settings.User?.Uuid ?? "-";
            // Values over 12 characters keep the first 6 and last 4, e.g.
            // "123e4567-e89b-12d3-a456-426614174000" becomes "123e45...4000"; "-" and short values
            // stay unchanged.
            string cleanUuid = fullUuid.Length > 12 ? fullUuid.Substring(0, 6) + "..." + fullUuid.Substring(fullUuid.Length - 4) : fullUuid;
            lblUUID.Text = $"UUID: {cleanUuid}";

            var tips = new ToolTip { InitialDelay = 200, ReshowDelay = 50, AutoPopDelay = 30000, ShowAlways = true };
            // The tooltip shows the unshortened value.
            tips.SetToolTip(lblUUID, fullUuid);
            lblUUID.Cursor = Cursors.Hand;

            var copiedTip = new ToolTip { InitialDelay = 0, AutoPopDelay = 1500, ReshowDelay = 0, ShowAlways = true };
            // Both tooltips are disposed together with the label they belong to.
            lblUUID.Disposed += (_, _) => { tips.Dispose(); copiedTip.Dispose(); };
            lblUUID.Click += (sender, e) =>
            {
                try
                {
                    // Copies the full UUID, not the shortened text; a clipboard failure is logged
                    // instead of escaping the click handler.
                    Clipboard.SetText(fullUuid);
                    copiedTip.Show("UUID kopiert!", lblUUID, 0, -25, 1500);
                }
                catch (Exception ex) { Logger.Log($"UUID Copy Error: {ex}"); }
            };
        }

        private void LoadLocalVersions()
        {
            var settings = SettingsManager.Current;
            lblLauncherVersion.Text = $"Launcher: v{settings.LauncherVersion}";
            lblModpackVersion.Text = $"Modpack: v{settings.ModpackVersion}";
        }

        private async Task LoadUpdateStatusAsync()
        {
            try
            {
                var result = await _core.CheckForUpdatesAsync();

                // Either pending update marks the state orange; any exception below marks it red.
                if (result.LauncherUpdateAvailable || result.ModpackUpdateAvailable)
                {
                    lblSyncState.Text = "Sync: NICHT AKTUELL";
                    lblSyncState.ForeColor = Color.DarkOrange;
                }
                else
                {
                    lblSyncState.Text = "Sync: OK";
                    lblSyncState.ForeColor = Color.Green;
                }
            }
            catch (Exception ex)
            {
                Logger.Log("UpdateStatus Error: " + ex.Message);
                lblSyncState.Text = "Sync: FEHLER";
                lblSyncState.ForeColor = Color.Red;
            }
        }

        private void StartServerStatusLoop()
        {
            if (_serverLoopRunning) return;
            _serverLoopRunning = true;

            _serverLoopCts = new CancellationTokenSource();
            _ = ServerStatusLoop(_serverLoopCts.Token);
        }

        private async Task ServerStatusLoop(CancellationToken ct)
        {
            // First phase waits in 100 ms steps until the handle exists; a cancellation here makes
            // Task.Delay throw, which ends the task.
            while (!IsDisposed && !IsHandleCreated && !ct.IsCancellationRequested)
            {
                await Task.Delay(100, ct);
            }

            while (!IsDisposed && !ct.IsCancellationRequested)
            {
                try { await LoadServerStatusAsync(); }
                catch (Exception ex) { Logger.Log("Dashboard ServerStatusLoop Fehler: " + ex); }

                // Swallowing the cancellation lets the while condition see the cancelled token and
                // leave the loop normally.
                try { await Task.Delay(5000, ct); } catch { }
            }

            // Clearing the flag lets StartServerStatusLoop start a new loop.
            _serverLoopRunning = false;
        }

        private async Task LoadServerStatusAsync()
        {
            var settings = SettingsManager.Current;

            string host = NormalizeMinecraftHost(settings.MinecraftServerIp, out var hostPortFromIpField);
            // A port written in the IP field wins over the configured port, e.g. "play.host:25570"
            // queries port 25570.
            int port = hostPortFromIpField.HasValue ? hostPortFromIpField.Value : settings.MinecraftServerPort;

            try
            {
                // The query blocks, so it runs on a pool thread with a 3000 timeout.
                var result = await Task.Run(() => MinecraftStatus.Query(host, port, timeout: 3000));

                Logger.Log($"[DashboardServerStatus] host={host}, port={port}, online={result.Online}, ping={result.Ping}, players={result.Players}/{result.MaxPlayers}");

                // Offline and error states both show "-" for ping and players and differ only in
                // the status text.
                if (!result.Online)
                {
                    SafeUi(() =>
                    {
                        lblServerState.Text = "Status: OFFLINE";
                        lblServerState.ForeColor = Color.Red;
                        lblServerPing.Text = "Ping: -";
                        lblOnlinePlayers.Text = "Spieler: -";
                    });
                    return;
                }

                SafeUi(() =>
                {
                    lblServerState.Text = "Status: ONLINE";
                    lblServerState.ForeColor = Color.FromArgb(46, 204, 113);
                    lblServerPing.Text = $"Ping: {result.Ping} ms";
                    lblOnlinePlayers.Text = $"Spieler: {result.Players} / {result.MaxPlayers}";
                });
            }
            catch (Exception ex)
            {
                Logger.Log($"Dashboard ServerStatus Error (host={host}, port={port}): {ex}");
                SafeUi(() =>
                {
                    lblServerState.Text = "Status: FEHLER";
                    lblServerState.ForeColor = Color.Red;
                    lblServerPing.Text = "Ping: -";
                    lblOnlinePlayers.Text = "Spieler: -";
                });
            }
        }

        private void SafeUi(Action action)
        {
            // After disposal the labels must not be touched, so the update is dropped.
            if (IsDisposed) return;
            // BeginInvoke posts the update to the UI thread without waiting for it.
            if (InvokeRequired) BeginInvoke(action);
            else action();
        }

        /// <summary>
        /// Reduces a user-entered address to a bare host and reports a trailing numeric port; an
        /// empty or blank value gives "localhost".
        /// </summary>
        private static string NormalizeMinecraftHost(string raw, out int? port)
        {
            port = null;
            if (string.IsNullOrWhiteSpace(raw)) return "localhost";

            raw = raw.Trim();

            // Removes an http or https scheme, in any letter case, wherever it occurs.
            raw = System.Text.RegularExpressions.Regex.Replace(raw, "https?://", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            int slash = raw.IndexOf('/');
            if (slash >= 0) raw = raw.Substring(0, slash);

            int lastColon = raw.LastIndexOf(':');
            if (lastColon > 0 && lastColon < raw.Length - 1)
            {
                var portStr = raw.Substring(lastColon + 1);
                if (int.TryParse(portStr, out int p))
                    port = p;

                raw = raw.Substring(0, lastColon);
            }

            return raw;
        }

        private static string CleanMinecraftMotd(string? motd)
        {
            if (string.IsNullOrWhiteSpace(motd)) return "-";
            // Removes Minecraft formatting codes: a section sign followed by 0-9, a-f, k-o or r.
            motd = System.Text.RegularExpressions.Regex.Replace(motd, @"§[0-9a-fk-or]", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Turns a literal backslash-n sequence into a real line break.
            motd = motd.Replace("\\n", "\n").Trim();
            return motd;
        }
    }
}
