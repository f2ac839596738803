/*
 * Builds the launcher's play page. It is a user control that shows server status, modpack version
 * and sync state, account details and a few settings, and it runs game launch, modpack sync and
 * repair. On construction the designer layout is built. InitializeAsync then initializes the core
 * if needed, fills the panels from SettingsManager.Current, runs an online update check and starts
 * ServerStatusLoop on a pool thread, which polls the server every five seconds and routes label
 * updates through SafeUi. The play, sync and repair flows each disable this page's action buttons
 * and the static buttons of SettingsPage and ModpackPage before working, and re-enable them
 * afterwards, so the user cannot start a second flow from those buttons. _gameRunning is shared
 * between the launch flow and the polling loop so the rich-presence status for a running game is
 * not replaced by the server-check status.
 */
using QuameTro.Launcher.Core;
using QuameTro.Launcher.Core.Update;
using QuameTro.Launcher.Core.Utils;
using QuameTro.Launcher.Core.Settings;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace QuameTro.Launcher.UI.Components
{
    public class PlayPage : UserControl
    {
        /// <summary>
        /// Launcher core that supplies auth state, initialization, update checks, mod sync and game
        /// launch; it is set once in the constructor and never replaced.
        /// </summary>
        private readonly LauncherCore _core;
        /// <summary>
        /// Each start of the status loop cancels the previous source and creates a new one; the old
        /// loop stops at its next check of the token.
        /// </summary>
        private CancellationTokenSource? _serverLoopCts;
        /// <summary>
        /// Read and set only by StartServerStatusLoop; the other start paths neither check nor set
        /// it.
        /// </summary>
        private bool _serverLoopRunning;
        /// <summary>
        /// True while the game process runs; volatile because ServerStatusLoop reads it on a pool
        /// thread while HandlePlayAsync writes it from the UI thread.
        /// </summary>
        private volatile bool _gameRunning;

        private System.ComponentModel.IContainer components = null;

        private ReaLTaiizor.Controls.BigLabel lblHeaderPlay;
        private ReaLTaiizor.Controls.Panel panelServer;
        private ReaLTaiizor.Controls.BigLabel lblphServer;
        private System.Windows.Forms.Label lblServerState;
        private System.Windows.Forms.Label lblOnline;
        private System.Windows.Forms.Label lblPing;
        private System.Windows.Forms.Label lblMotd;
        private System.Windows.Forms.Label lblServerAddress;
        private ReaLTaiizor.Controls.Panel panelModpack;
        private ReaLTaiizor.Controls.BigLabel lblphModpack;
        private System.Windows.Forms.Label lblModpackVersion;
        private System.Windows.Forms.Label lblModpackSync;
        private System.Windows.Forms.Label lblModpackUpdateAvailable;
        private System.Windows.Forms.Label lblModpackLastUpdate;
        private ReaLTaiizor.Controls.Panel panelAccount;
        private ReaLTaiizor.Controls.BigLabel lblphAccount;
        private System.Windows.Forms.PictureBox picAvatar;
        private System.Windows.Forms.Label lblAccountUsername;
        private System.Windows.Forms.Label lblAccountUuid;
        private System.Windows.Forms.Label lblLoginState;
        private System.Windows.Forms.Label lblTokenState;
        private ReaLTaiizor.Controls.Panel panelSettings;
        private ReaLTaiizor.Controls.BigLabel lblphSettings;
        private System.Windows.Forms.Label lblRamTitle;
        private ReaLTaiizor.Controls.PoisonTrackBar trackRam;
        private System.Windows.Forms.Label lblRamValue;
        private System.Windows.Forms.Label lblRamMin;
        private System.Windows.Forms.Label lblRamMax;
        private System.Windows.Forms.Label lblGamePathTitle;
        private System.Windows.Forms.Label lblGamePathValue;
        private System.Windows.Forms.Label lblJavaPathTitle;
        private System.Windows.Forms.Label lblJavaPathValue;
        private System.Windows.Forms.CheckBox chkDiscordRpc;
        private System.Windows.Forms.CheckBox chkAutoUpdate;
        private System.Windows.Forms.CheckBox chkQuickStart;
        private System.Windows.Forms.PictureBox pictureBoxLogo;

        /// <summary>
        /// Static so SettingsPage, ModpackPage and other code can reach these buttons without an
        /// instance; InitializeComponent assigns new instances, so constructing another PlayPage
        /// replaces them.
        /// </summary>
        public static ReaLTaiizor.Controls.ForeverButton btnCheckModpack;
        public static ReaLTaiizor.Controls.ForeverButton btnPlay;
        public static ReaLTaiizor.Controls.ForeverButton btnRepairSync;

        // ---- RAM-Slider-Helfer: physischen RAM lesen für dynamische Oberkante ----
        [DllImport("kernel32.dll")]
        private static extern bool GetPhysicallyInstalledSystemMemory(out long totalMemoryKb);

        /// <summary>
        /// Maximaler sinnvoller RAM-Wert für den Slider (~(physischer RAM - 1 GB),
        /// aber nie unter 2 GB und nie über 64 GB). Fallback: 8 GB.
        /// </summary>
        private static int GetMaxUsableRamMb()
        {
            try
            {
                // GetPhysicallyInstalledSystemMemory reports kilobytes; the result is megabytes
                // minus 1 GB, clamped to 2048–65536. Example: 16 GB installed = 16777216 KB →
                // 16384 MB → 15360; a 2 GB machine gives 1024, raised to 2048; 128 GB gives
                // 130048, capped at 65536.
                if (GetPhysicallyInstalledSystemMemory(out long totalKb) && totalKb > 0)
                {
                    int totalMb = (int)(totalKb / 1024);
                    int usable = totalMb - 1024;
                    if (usable < 2048)  usable = 2048;
                    if (usable > 65536) usable = 65536;
                    return usable;
                }
            }
            catch (Exception ex)
            {
                Logger.Log("RAM-Ermittlung (PlayPage) fehlgeschlagen: " + ex);
            }
            // Reached when the call returns false, reports zero, or throws.
            return 8192;
        }

        public PlayPage(LauncherCore core)
        {
            // _core must be assigned before InitializeAsync starts at the end of the constructor,
            // because that method reads it synchronously before its first await.
            _core = core;
            InitializeComponent();

            // On every handle creation, including re-creation, the previous loop is cancelled and
            // a new one starts on a pool thread; because the handle already exists here, the
            // loop's wait for IsHandleCreated ends at once.
            HandleCreated += (_, __) =>
            {
                // Designer darf keine Netzwerk-Calls machen
                if (DesignMode) return;

                // Bereits bestehende Loop ggf. stoppen (false/true Flattern vermeiden)
                _serverLoopCts?.Cancel();

                // Token erst hier erzeugen (nach Handle)
                _serverLoopCts = new System.Threading.CancellationTokenSource();

                // Loop starten
                _ = Task.Run(() => ServerStatusLoop(_serverLoopCts.Token));
            };

            // btnPlay's Click is wired inside InitializeComponent, and the other two buttons are
            // wired here. InitializeAsync is started without awaiting, so the constructor returns
            // before core and settings are loaded; its exceptions are caught and logged inside it.
            if (!DesignMode)
            {
                btnCheckModpack.Click += btnCheckModpack_Click;
                btnRepairSync.Click += btnRepairSync_Click;
                _ = InitializeAsync();
            }
        }

        /// <summary>
        /// Order matters here. The core is initialized before any auth state or settings are read.
        /// The slider and checkboxes get their values from settings before their change handlers
        /// are attached, so loading the values does not immediately write them back and save.
        /// </summary>
        private async Task InitializeAsync()
        {
            try
            {
                // Stelle sicher, dass Core einmalig initialisiert ist.
                if (!_core.IsInitialized)
                    await _core.InitializeAsync();

                // UI aus Settings / Core befüllen
                LoadAccountInfo();
                LoadLocalModpackInfo();
                InitRamSliderFromSettings();
                ApplySettingsToUi();
                // The online update check is awaited here, so the modpack labels show its result
                // before the status loop is restarted below.
                await LoadModpackSummaryAsync();

                // Cancels any loop started from HandleCreated and starts one with a fresh token;
                // the earlier loop ends at its next token check.
                _serverLoopCts?.Cancel();
                _serverLoopCts = new CancellationTokenSource();

                _ = Task.Run(() => ServerStatusLoop(_serverLoopCts.Token));



                // Slider → RAM (Xmx)
                trackRam.ValueChanged += (_, __) => UpdateRamFromSlider();
                // Called once by hand because attaching the handler does not fire it; this shows
                // the clamped slider value and saves the matching RamInGb.
                UpdateRamFromSlider();

                // Settings → UI/Core
                chkDiscordRpc.CheckedChanged += (_, __) => SaveSettingsFromUi();
                chkAutoUpdate.CheckedChanged += (_, __) => SaveSettingsFromUi();
                chkQuickStart.CheckedChanged += (_, __) => SaveSettingsFromUi();

            }
            catch (Exception ex)
            {
                // Fehler nur loggen → nicht entscheidend für UI-Funktionalität
                Logger.Log("PlayPage Init-Fehler: " + ex);
            }
        }

        /// <summary>
        /// Shows the local version first with an orange loading text, then awaits
        /// CheckForUpdatesAsync and colours the status labels red when an update is needed or green
        /// when current. Any exception puts both labels into an error state and logs only the
        /// exception message.
        /// </summary>
        private async Task LoadModpackSummaryAsync()
        {
            try
            {
                var settings = SettingsManager.Current;
                settings.NormalizeUrls();

                lblModpackUpdateAvailable.Text = "Modpack: Lade...";
                lblModpackUpdateAvailable.ForeColor = Color.DarkOrange;

                // Lokale Version anzeigen
                string localVersion = settings.ModpackVersion ?? "0.0.0";
                lblModpackVersion.Text = $"Version: {localVersion} (lokal)";

                // Online prüfen
                var result = await _core.CheckForUpdatesAsync();
                // Settings are read again after the check; if ModpackVersion is null, the local
                // string (or "0.0.0") appears in the update text.
                var settingsOnline = SettingsManager.Current;
                string onlineVersion = settingsOnline.ModpackVersion ?? localVersion;

                if (result.ModpackUpdateAvailable)
                {
                    lblModpackUpdateAvailable.Text = $"Modpack: Update verfügbar ({onlineVersion})";
                    lblModpackUpdateAvailable.ForeColor = Color.Red;
                    lblModpackSync.Text = "Sync: benötigt";
                    lblModpackSync.ForeColor = Color.Red;
                }
                else
                {
                    lblModpackUpdateAvailable.Text = "Modpack: aktuell";
                    lblModpackUpdateAvailable.ForeColor = Color.Green;
                    lblModpackSync.Text = "Sync: OK";
                    lblModpackSync.ForeColor = Color.Green;
                }

                // Letzter Sync – defensiv
                var prop = settingsOnline.GetType().GetProperty("LastModpackSync");
                if (prop != null)
                {
                    var value = prop.GetValue(settingsOnline) as DateTime?;
                    if (value.HasValue)
                        lblModpackLastUpdate.Text = $"Letzter Sync: {value.Value:G}";
                    else
                        lblModpackLastUpdate.Text = "Letzter Sync: -";
                }
                else
                {
                    lblModpackLastUpdate.Text = "Letzter Sync: -";
                }
            }
            catch (Exception ex)
            {
                lblModpackUpdateAvailable.Text = "Modpack: Fehler";
                lblModpackUpdateAvailable.ForeColor = Color.Red;
                lblModpackSync.Text = "Sync: FEHLER";
                lblModpackSync.ForeColor = Color.Red;
                Logger.Log("LoadModpackSummaryAsync Fehler: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the launch flow in a fixed order: lock buttons, require login, initialize the core
        /// if needed, check updates, handle a required launcher update, optionally sync the
        /// modpack, then launch and wait for the game to exit before unlocking. Each early return
        /// except a successful launcher update, and the catch block, restore the same button set
        /// and the idle play text.
        /// </summary>
        private async Task HandlePlayAsync()
        {
            try
            {
                // Sofort sperren um Klick-Races zu vermeiden
                SettingsPage.btnModpackSync.Enabled = false;
                SettingsPage.btnModpackRepair.Enabled = false;
                btnPlay.Enabled = false;
                btnRepairSync.Enabled = false;
                btnCheckModpack.Enabled = false;

                ModpackPage.btnRepair.Enabled = false;
                ModpackPage.btnSync.Enabled = false;

                btnPlay.Text = "Prüfe Updates...";

                // Login zwingend
                if (!_core.Auth.IsLoggedIn)
                {
                    // When not logged in, nothing else runs: every button disabled above is
                    // enabled again before returning.
                    MessageBox.Show("Du bist nicht eingeloggt!", "Login benötigt",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Button-Zustände zurücksetzen
                    SettingsPage.btnModpackSync.Enabled = true;
                    SettingsPage.btnModpackRepair.Enabled = true;
                    btnPlay.Enabled = true;
                    btnRepairSync.Enabled = true;
                    btnCheckModpack.Enabled = true;
                    ModpackPage.btnRepair.Enabled = true;
                    ModpackPage.btnSync.Enabled = true;

                    btnPlay.Text = "▶ SPIEL STARTEN";
                    return;
                }

                // Core ggf. initialisieren
                if (!_core.IsInitialized)
                    await _core.InitializeAsync();

                // Updates prüfen
                var updateResult = await _core.CheckForUpdatesAsync();

                // Launcher-Update (verpflichtend)
                if (updateResult.LauncherUpdateAvailable && updateResult.LauncherUpdateRequired)
                {
                    // Only an update that is both available and required is handled here; an
                    // optional launcher update is ignored and the launch continues.
                    var dialogResult = MessageBox.Show(
                        "Ein verpflichtendes Launcher-Update ist verfügbar. Jetzt aktualisieren?",
                        "Launcher-Update",
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Information);

                    if (dialogResult == DialogResult.OK)
                    {
                        btnPlay.Text = "Update Launcher...";
                        var ok = await _core.UpdateLauncherAsync();
                        // A successful launcher update returns with all buttons still disabled; on
                        // failure, or when the user picks Cancel, the code falls through to the
                        // unlock below.
                        if (ok) return; // Launcher wird ersetzt
                    }

                    // Buttons wieder freigeben, kein Spielstart
                    SettingsPage.btnModpackSync.Enabled = true;
                    SettingsPage.btnModpackRepair.Enabled = true;
                    btnPlay.Enabled = true;
                    btnRepairSync.Enabled = true;
                    btnCheckModpack.Enabled = true;
                    ModpackPage.btnRepair.Enabled = true;
                    ModpackPage.btnSync.Enabled = true;

                    btnPlay.Text = "▶ SPIEL STARTEN";
                    return;
                }

                // Modpack-Update (optional)
                if (updateResult.ModpackUpdateAvailable)
                {
                    var dialogResult = MessageBox.Show(
                        "Ein Modpack-Update ist verfügbar. Vor dem Start synchronisieren?",
                        "Modpack-Update",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);

                    if (dialogResult == DialogResult.Yes)
                    {
                        btnPlay.Text = "Synchronisiere Modpack...";
                        // releaseButtons: false keeps every button locked through the launch. A
                        // failed sync is only logged and shown on the label inside
                        // SyncModpackAsync, so the game still starts. Answering No also proceeds
                        // to the launch without syncing.
                        await SyncModpackAsync(releaseButtons: false);
                    }
                }

                // Spiel starten
                btnPlay.Text = "Starte Spiel...";

                // Set before the presence change so later passes of the status loop leave the
                // playing status in place.
                _gameRunning = true;
                MainForm.Rpc.Clear();
                MainForm.Rpc.SetPlaying("Example Main Server");

                // A null process skips the wait, so the button returns to its idle text right
                // away.
                Process? process = await _core.LaunchGameAsync();

                btnPlay.Text = "Minecraft läuft...";

                // Errors while waiting for exit are swallowed, so the unlock and presence reset
                // below still run.
                try
                {
                    if (process != null)
                        await WaitForExitAsync(process);
                }
                catch
                {
                    // Prozess konnte bereits beendet worden sein – kein Fehler.
                }

                btnPlay.Text = "▶ SPIEL STARTEN";
                _gameRunning = false;

                SettingsPage.btnModpackSync.Enabled = true;
                SettingsPage.btnModpackRepair.Enabled = true;
                btnPlay.Enabled = true;
                btnRepairSync.Enabled = true;
                btnCheckModpack.Enabled = true;

                ModpackPage.btnRepair.Enabled = true;
                ModpackPage.btnSync.Enabled = true;

                MainForm.Rpc.Clear();
                MainForm.Rpc.SetLauncherIdle();
            }
            catch (Exception ex)
            {
                // Any exception from initialization, the update check, the launcher update or the
                // launch ends here; the game flag and buttons are reset before the message is
                // shown and the full exception is logged.
                _gameRunning = false;
                btnPlay.Text = "▶ SPIEL STARTEN";
                SettingsPage.btnModpackSync.Enabled = true;
                SettingsPage.btnModpackRepair.Enabled = true;
                btnPlay.Enabled = true;
                btnRepairSync.Enabled = true;
                btnCheckModpack.Enabled = true;
                ModpackPage.btnRepair.Enabled = true;
                ModpackPage.btnSync.Enabled = true;

                MessageBox.Show(
                    "Fehler beim Starten des Spiels:\n" + ex.Message,
                    "Fehler",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                Logger.Log("Game Start Fehler: " + ex);
            }
        }

        /// <summary>
        /// Wraps Process.WaitForExitAsync without a cancellation token, so the task completes only
        /// when the process exits.
        /// </summary>
        private static Task WaitForExitAsync(Process process)
        {
            return process.WaitForExitAsync();
        }

        /// <summary>
        /// Locks the same button set as HandlePlayAsync, runs the core mod sync with a progress
        /// callback, and on success marks the modpack current and records the sync time. Exceptions
        /// are caught here, so callers never see a sync failure. The finally block re-enables the
        /// buttons only when releaseButtons is true; the pre-launch call passes false.
        /// </summary>
        private async Task SyncModpackAsync(bool releaseButtons = true)
        {
            SettingsPage.btnModpackSync.Enabled = false;
            SettingsPage.btnModpackRepair.Enabled = false;
            btnPlay.Enabled = false;
            btnRepairSync.Enabled = false;
            btnCheckModpack.Enabled = false;

            ModpackPage.btnRepair.Enabled = false;
            ModpackPage.btnSync.Enabled = false;

            lblModpackSync.Text = "Sync läuft...";
            lblModpackSync.ForeColor = Color.DarkOrange;

            try
            {
                var settings = SettingsManager.Current;
                settings.NormalizeUrls();

                // Progress<T> zur direkten Übergabe an den Core
                var progress = new Progress<(string file, double percent)>(p =>
                {
                    lblModpackSync.Text = $"Sync: {p.file} ({p.percent:0}%)";
                });

                await _core.SyncModsAsync(progress);

                lblModpackSync.Text = "Sync: OK";
                lblModpackSync.ForeColor = Color.Green;
                lblModpackUpdateAvailable.Text = "Modpack: aktuell";

                // The time is stored, and SettingsManager.Save is called, only if the settings
                // type has a LastModpackSync property; DateTime.Now is local time, shown with the
                // general "G" pattern.
                var prop = settings.GetType().GetProperty("LastModpackSync");
                if (prop != null)
                {
                    var now = DateTime.Now;
                    prop.SetValue(settings, now);
                    SettingsManager.Save();
                    lblModpackLastUpdate.Text = $"Letzter Sync: {now:G}";
                }
                else
                {
                    lblModpackLastUpdate.Text = "Letzter Sync: -";
                }
            }
            catch (Exception ex)
            {
                lblModpackSync.Text = "Sync: FEHLER";
                lblModpackSync.ForeColor = Color.Red;
                Logger.Log("Modpack Sync Fehler: " + ex);
            }
            finally
            {
                // Vor dem Spielstart bleiben die Buttons gesperrt, bis das Spiel beendet ist
                if (releaseButtons)
                {
                    SettingsPage.btnModpackSync.Enabled = true;
                    SettingsPage.btnModpackRepair.Enabled = true;
                    btnPlay.Enabled = true;
                    btnRepairSync.Enabled = true;
                    btnCheckModpack.Enabled = true;

                    ModpackPage.btnRepair.Enabled = true;
                    ModpackPage.btnSync.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Repair runs the same sync as btnCheckModpack, with buttons released afterwards; the
        /// dialog offers only OK, so it informs but cannot cancel.
        /// </summary>
        private async Task RepairAndSyncAsync()
        {
            MessageBox.Show(
                "Reparatur löscht fehlerhafte Dateien und synchronisiert das Modpack komplett neu.",
                "Reparatur",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);

            await SyncModpackAsync();
        }

        /// <summary>
        /// Placeholder labels and a default avatar are shown if either the auth reports logged out
        /// or no user is stored; account details appear only when both checks pass.
        /// </summary>
        private void LoadAccountInfo()
        {
            var settings = SettingsManager.Current;

            if (!_core.Auth.IsLoggedIn || settings.User == null)
            {
                lblAccountUsername.Text = "Benutzer: -";
                lblAccountUuid.Text = "UUID: -";
                lblLoginState.Text = "Login: Offline";
                lblTokenState.Text = "Token: ungültig";
                picAvatar.Image = GenerateFakeAvatar("Player");
                return;
            }

            lblAccountUsername.Text = "Benutzer: " + settings.User.Username;
            lblLoginState.Text = "Login: Online";
            lblTokenState.Text = "Token: vorhanden";

            // UUID als kopierbares Label
            ApplyUuidUi(lblAccountUuid, settings.User.Uuid);

            // Fake-Avatar statt Minotar
            picAvatar.Image = GenerateFakeAvatar(settings.User.Username);
        }

        /// <summary>
        /// Resets the label, then, for a non-blank UUID, shows a shortened form and adds a
        /// full-value tooltip, a hover colour and click-to-copy. Strings longer than 12 characters
        /// become the first 6 + "..." + the last 4, e.g. "0123456789abcdef0123456789abcdef" →
        /// "012345...cdef"; 12 characters or fewer are shown whole. Both tooltips are disposed with
        /// the label.
        /// </summary>
        private void ApplyUuidUi(Label labelTarget, string uuid)
{
    labelTarget.Text = "UUID: -";
    labelTarget.Cursor = Cursors.Default;

    if (string.IsNullOrWhiteSpace(uuid))
        return;

    string fullUuid = uuid;
    string shortText = fullUuid;

    if (fullUuid.Length > 12)
    {
        shortText = fullUuid.Substring(0, 6) + "..." + fullUuid.Substring(fullUuid.Length - 4);
    }

    labelTarget.Text = "UUID: " + shortText;

    var toolTip = new ToolTip
    {
        InitialDelay = 200,
        ReshowDelay = 50,
        AutoPopDelay = 30000,
        ShowAlways = true
    };
    toolTip.SetToolTip(labelTarget, fullUuid);

    labelTarget.Cursor = Cursors.Hand;

    // The colour is captured before any hover so that MouseLeave can restore it.
    var originalColor = labelTarget.ForeColor;
    labelTarget.MouseEnter += (_, __) => labelTarget.ForeColor = Color.FromArgb(37, 99, 235);
    labelTarget.MouseLeave += (_, __) => labelTarget.ForeColor = originalColor;

    var copiedTip = new ToolTip
    {
        InitialDelay = 0,
        AutoPopDelay = 1500,
        ReshowDelay = 0,
        ShowAlways = true
    };
    labelTarget.Disposed += (_, __) => { toolTip.Dispose(); copiedTip.Dispose(); };
    labelTarget.Click += (sender, e) =>
    {
        try
        {
            // Clipboard access can throw, for example while another process holds the clipboard;
            // the error is logged and no confirmation is shown.
            Clipboard.SetText(fullUuid);
            // Shows the confirmation 25 pixels above the label's origin for 1.5 seconds.
            copiedTip.Show("UUID kopiert!", labelTarget, 0, -25, 1500);
        }
        catch (Exception ex)
        {
            Logger.Log("UUID Copy Error: " + ex);
        }
    };
}


        /// <summary>
        /// Draws a face on a 64×64 bitmap made of 8-pixel cells. Skin fills cells 1–6 in both
        /// directions, hair covers the top two rows plus columns 1 and 6 of rows 3–5, the eyes sit
        /// in row 3 at columns 2 and 5, and the mouth spans two cells in row 5. The caller owns the
        /// returned bitmap.
        /// </summary>
        private System.Drawing.Image GenerateFakeAvatar(string username)
        {
            if (string.IsNullOrWhiteSpace(username))
                username = "Player";

            int px = 8; // 64/8 = 8x8
            var bmp = new Bitmap(64, 64);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Transparent);

                // Vereinfachte Skin-Farben
                Color skinColor = Color.FromArgb(255, 224, 189);
                // Each colour channel takes 6 bits of the hash (0–63) plus a base, so red spans
                // 100–163, green 60–123 and blue 30–93. On .NET Core string.GetHashCode is
                // randomized per process, so the same name can get a different hair colour after a
                // restart.
                int hash = username.GetHashCode();
                Color hairColor = Color.FromArgb(
                    100 + (hash & 0x3F),
                    60 + ((hash >> 6) & 0x3F),
                    30 + ((hash >> 12) & 0x3F));

                Color eyeWhite = Color.White;
                Color pupil = Color.FromArgb(30, 64, 175);
                Color mouth = Color.FromArgb(150, 60, 60);

                using (var skinBrush = new SolidBrush(skinColor))
                using (var hairBrush = new SolidBrush(hairColor))
                using (var eyeBrush = new SolidBrush(eyeWhite))
                using (var pupilBrush = new SolidBrush(pupil))
                using (var mouthBrush = new SolidBrush(mouth))
                {
                    // Kopf
                    g.FillRectangle(skinBrush, px, px, 6 * px, 6 * px);

                    // Haare
                    g.FillRectangle(hairBrush, px, px, 6 * px, 2 * px);
                    g.FillRectangle(hairBrush, px, 3 * px, px, 3 * px);
                    g.FillRectangle(hairBrush, 6 * px, 3 * px, px, 3 * px);

                    // Augen
                    g.FillRectangle(eyeBrush, 2 * px, 3 * px, px, px);
                    g.FillRectangle(eyeBrush, 5 * px, 3 * px, px, px);
                    // Each pupil is half a cell (4 px) inset by a quarter cell (2 px), which
                    // centres it in the 8 px eye.
                    g.FillRectangle(pupilBrush, 2 * px + px / 4, 3 * px + px / 4, px / 2, px / 2);
                    g.FillRectangle(pupilBrush, 5 * px + px / 4, 3 * px + px / 4, px / 2, px / 2);

                    // Mund
                    g.FillRectangle(mouthBrush, 3 * px, 5 * px + px / 3, 2 * px, px / 2);
                }
            }

            return bmp;
        }

        /// <summary>
        /// Starts the loop at most once per _serverLoopRunning flag. It calls ServerStatusLoop
        /// directly, so the loop runs on the caller's context until its first await rather than on
        /// a pool thread.
        /// </summary>
        private void StartServerStatusLoop()
        {
            if (_serverLoopRunning)
                return;

            _serverLoopRunning = true;
            _serverLoopCts = new CancellationTokenSource();

            _ = ServerStatusLoop(_serverLoopCts.Token);
        }

        /// <summary>
        /// Polls until the control is disposed or the token is cancelled, running one status query
        /// and then pausing 5 seconds. Query errors are logged and the loop continues; a cancelled
        /// pause is swallowed, so the while condition is what ends the loop.
        /// </summary>
        private async Task ServerStatusLoop(CancellationToken ct)
        {
            // Warten, bis Handle da ist (Form fertig aufgebaut)
            while (!ct.IsCancellationRequested && !IsDisposed && !IsHandleCreated)
                await Task.Delay(100, ct);

            while (!IsDisposed && !ct.IsCancellationRequested)
            {
                try
                {
                    await LoadServerStatusAsync();
                }
                catch (Exception ex)
                {
                    Logger.Log("ServerStatusLoop Fehler: " + ex);
                }

                try
                {
                    await Task.Delay(5_000, ct);
                }
                catch
                {
                    // Canceled
                }
            }
        }

        /// <summary>
        /// The query itself is moved to a pool thread with Task.Run; only the label updates go
        /// through SafeUi, while the presence calls run on whatever thread the loop is on.
        /// </summary>
        private async Task LoadServerStatusAsync()
        {
            // Discord RPC: Server wird gerade geprüft (nicht, solange das Spiel läuft)
            if (!_gameRunning)
            {
                // Skipped while a game is running, so the playing presence stays in place.
                MainForm.Rpc.Clear();
                MainForm.Rpc.SetCheckingServer("Example Main Server");
            }

            var settings = SettingsManager.Current;

            // Host/Port robust normalisieren
            var host = NormalizeMinecraftHost(settings.MinecraftServerIp, out int? parsedPort);
            // A port embedded in the address wins over MinecraftServerPort; e.g.
            // "play.example:25600" with a stored port of 25565 queries 25600.
            var port = parsedPort ?? settings.MinecraftServerPort;

            try
            {
                var result = await Task.Run(() => MinecraftStatus.Query(host, port, 3000));
                Logger.Log($"[ServerStatus] host={host}, port={port}, online={result.Online}, ping={result.Ping}, players={result.Players}/{result.MaxPlayers}");

                // The offline branch and the exception branch reset the same four labels; only the
                // status text differs.
                if (!result.Online)
                {
                    SafeUi(() =>
                    {
                        lblServerState.Text = "Status: OFFLINE";
                        lblServerState.ForeColor = Color.Red;
                        lblPing.Text = "Ping: -";
                        lblOnline.Text = "Spieler: -";
                        lblMotd.Text = "MOTD: -";
                    });
                    return;
                }

                string motdClean = CleanMinecraftMotd(result.Motd);

                SafeUi(() =>
                {
                    lblServerState.Text = "Status: ONLINE";
                    lblServerState.ForeColor = Color.FromArgb(46, 204, 113);
                    lblPing.Text = $"Ping: {result.Ping} ms";
                    lblOnline.Text = $"Spieler: {result.Players} / {result.MaxPlayers}";
                    lblMotd.Text = "MOTD:\n" + motdClean;
                });
            }
            catch (Exception ex)
            {
                Logger.Log($"ServerStatus Error (host={host}, port={port}): {ex}");
                SafeUi(() =>
                {
                    lblServerState.Text = "Status: FEHLER";
                    lblServerState.ForeColor = Color.Red;
                    lblPing.Text = "Ping: -";
                    lblOnline.Text = "Spieler: -";
                    lblMotd.Text = "MOTD: -";
                });
            }
        }

        /// <summary>
        /// When called off the UI thread, posts the action with BeginInvoke and does not wait for
        /// it. This needs a created handle, which is why ServerStatusLoop waits for IsHandleCreated
        /// first. Once the control is disposed, the action is dropped.
        /// </summary>
        private void SafeUi(Action a)
        {
            if (IsDisposed)
                return;

            if (InvokeRequired)
                BeginInvoke(a);
            else
                a();
        }


        /// <summary>
        /// Normalisiert Minecraft-Host + Port.
        /// Unterstützt z.B.:
        /// - "host"
        /// - "host:port"
        /// - "https://host/pfad"
        /// </summary>
        private static string NormalizeMinecraftHost(string? raw, out int? port)
        {
            port = null;

            // Blank or null input yields "localhost" with no port, so the stored port is used.
            if (string.IsNullOrWhiteSpace(raw))
                return "localhost";

            raw = raw.Trim();

            // Schema entfernen (kommen manchmal aus Webquellen)
            raw = Regex.Replace(raw, "https?://", "", RegexOptions.IgnoreCase);

            // Alles nach dem Hostnamen ignorieren
            int slash = raw.IndexOf('/');
            if (slash >= 0)
                raw = raw.Substring(0, slash);

            // Port extrahieren, wenn im Format host:port angegeben
            int colon = raw.LastIndexOf(':');
            // colon > 0 keeps a leading colon in the host, and colon < Length - 1 leaves "host:"
            // untouched. A non-numeric part such as "host:abc" is still cut off, returning "host"
            // with port null. Because LastIndexOf is used, "[::1]:25565" yields host "[::1]".
            if (colon > 0 && colon < raw.Length - 1)
            {
                var portPart = raw.Substring(colon + 1);
                if (int.TryParse(portPart, out var parsed))
                    port = parsed;

                raw = raw.Substring(0, colon);
            }

            return raw;
        }

        /// <summary>
        /// Removes section-sign formatting codes (digits, a–f, k–o and r, in either case) and turns
        /// the literal backslash-n sequence into real line breaks, so "§aHello" followed by a
        /// backslash-n and "§7World" becomes "Hello" and "World" on two lines. Blank input returns
        /// "-".
        /// </summary>
        private static string CleanMinecraftMotd(string motd)
        {
            if (string.IsNullOrWhiteSpace(motd))
                return "-";

            // Farbcodes entfernen (§X)
            motd = Regex.Replace(motd, @"§[0-9a-fk-or]", "", RegexOptions.IgnoreCase);
            motd = motd.Replace("\\n", "\n");
            return motd.Trim();
        }

        /// <summary>
        /// Fills the modpack panel from local settings only, with a grey "unknown" sync state;
        /// LoadModpackSummaryAsync overwrites these labels once its online check finishes.
        /// </summary>
        private void LoadLocalModpackInfo()
        {
            var settings = SettingsManager.Current;

            string version = settings.ModpackVersion ?? "0.0.0";
            lblModpackVersion.Text = $"Version: {version} (lokal)";

            // Sync-Status wird separat durch Online-Check aktualisiert.
            lblModpackSync.Text = "Sync: unbekannt";
            lblModpackSync.ForeColor = Color.DarkGray;

            var prop = settings.GetType().GetProperty("LastModpackSync");
            if (prop != null)
            {
                var value = prop.GetValue(settings) as DateTime?;
                if (value.HasValue)
                    lblModpackLastUpdate.Text = $"Letzter Sync: {value.Value:G}";
                else
                    lblModpackLastUpdate.Text = "Letzter Sync: -";
            }
            else
            {
                lblModpackLastUpdate.Text = "Letzter Sync: -";
            }
        }

        /// <summary>
        /// Sets the bounds before Value so the stored setting can be clamped into them: Minimum
        /// 2048, and Maximum the usable RAM but never below Minimum. Example on 16 GB: max 15360;
        /// RamInGb 1 → 1024, raised to 2048; RamInGb 32 → 32768, lowered to 15360; the max label
        /// shows 15360/1024 = 15 GB by integer division.
        /// </summary>
        private void InitRamSliderFromSettings()
{
    var settings = SettingsManager.Current;

    // Slider-Grenzen dynamisch setzen (2 GB bis physischer RAM – 1 GB, max ~64 GB)
    int maxRamMb = GetMaxUsableRamMb();
    trackRam.Minimum = 2048;
    trackRam.Maximum = Math.Max(trackRam.Minimum, maxRamMb);

    int ramMb = settings.RamInGb * 1024;
    if (ramMb < trackRam.Minimum) ramMb = trackRam.Minimum;
    if (ramMb > trackRam.Maximum) ramMb = trackRam.Maximum;

    trackRam.Value = ramMb;

    // Min-/Max-Beschriftungen in GB
    lblRamMin.Text = $"{trackRam.Minimum / 1024} GB";
    lblRamMax.Text = $"{trackRam.Maximum / 1024} GB";

    lblRamValue.Text = $"{trackRam.Value} MB";
}

        /// <summary>
        /// Runs on every slider change and saves each time. RamInGb is stored in whole gigabytes by
        /// integer division, with a floor of 2: a slider value of 3500 MB stores 3, which
        /// InitRamSliderFromSettings later restores as 3072 MB.
        /// </summary>
        private void UpdateRamFromSlider()
        {
            int mb = trackRam.Value;
            lblRamValue.Text = $"{mb} MB";

            var settings = SettingsManager.Current;
            settings.RamInGb = Math.Max(2, mb / 1024);
            SettingsManager.Save();
        }

        /// <summary>
        /// Optional properties are read by reflection. If DiscordRichPresenceEnabled exists but is
        /// not a bool, the box is checked, while a non-bool QuickStartEnabled leaves its box
        /// unchecked; a missing property leaves the checkbox as the designer set it.
        /// </summary>
        private void ApplySettingsToUi()
        {
            var settings = SettingsManager.Current;

            var discordRpcProp = settings.GetType().GetProperty("DiscordRichPresenceEnabled");
            if (discordRpcProp != null)
            {
                var value = discordRpcProp.GetValue(settings);
                chkDiscordRpc.Checked = value is bool b ? b : true;
            }

            chkAutoUpdate.Checked = settings.AutoUpdate;

            var quickStartProp = settings.GetType().GetProperty("QuickStartEnabled");
            if (quickStartProp != null)
            {
                var value = quickStartProp.GetValue(settings);
                chkQuickStart.Checked = value is bool b ? b : false;
            }

            // Unten-Rechts optionale Statusfelder
            if (!string.IsNullOrWhiteSpace(settings.GameDirectory))
                lblGamePathValue.Text = settings.GameDirectory;
        }

        /// <summary>
        /// Writes all three checkboxes at once, whichever one changed, and then saves; optional
        /// properties are skipped when the settings type lacks them.
        /// </summary>
        private void SaveSettingsFromUi()
        {
            var settings = SettingsManager.Current;

            var discordRpcProp = settings.GetType().GetProperty("DiscordRichPresenceEnabled");
            if (discordRpcProp != null)
                discordRpcProp.SetValue(settings, chkDiscordRpc.Checked);

            settings.AutoUpdate = chkAutoUpdate.Checked;

            var quickStartProp = settings.GetType().GetProperty("QuickStartEnabled");
            if (quickStartProp != null)
                quickStartProp.SetValue(settings, chkQuickStart.Checked);

            SettingsManager.Save();
        }

        /// <summary>
        /// async void because this is an event handler; HandlePlayAsync handles its own errors
        /// internally.
        /// </summary>
        private async void btnPlay_Click(object sender, EventArgs e)
        {
            await HandlePlayAsync();
        }

        /// <summary>
        /// Checking the modpack runs the full sync, not only a version comparison, and releases the
        /// buttons afterwards.
        /// </summary>
        private async void btnCheckModpack_Click(object sender, EventArgs e)
        {
            // Einheitlich: "Prüfen & Synchronisieren" → komplette Sync-Logik
            await SyncModpackAsync();
        }

        private async void btnRepairSync_Click(object sender, EventArgs e)
        {
            await RepairAndSyncAsync();
        }

        /// <summary>
        /// Disposes the designer container when disposing; the base call disposes the child
        /// controls, which also disposes the UUID tooltips through the label's Disposed handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // ---------------- InitializeComponent: Designer ----------------

        private void InitializeComponent()
        {
            // ---------- Objektinitialisierung ----------
            this.lblHeaderPlay = new ReaLTaiizor.Controls.BigLabel();

            // Server
            this.panelServer = new ReaLTaiizor.Controls.Panel();
            this.lblphServer = new ReaLTaiizor.Controls.BigLabel();
            this.lblServerState = new System.Windows.Forms.Label();
            this.lblOnline = new System.Windows.Forms.Label();
            this.lblPing = new System.Windows.Forms.Label();
            this.lblMotd = new System.Windows.Forms.Label();
            this.lblServerAddress = new System.Windows.Forms.Label();

            // Modpack
            this.panelModpack = new ReaLTaiizor.Controls.Panel();
            this.lblphModpack = new ReaLTaiizor.Controls.BigLabel();
            this.lblModpackVersion = new System.Windows.Forms.Label();
            this.lblModpackSync = new System.Windows.Forms.Label();
            this.lblModpackUpdateAvailable = new System.Windows.Forms.Label();
            this.lblModpackLastUpdate = new System.Windows.Forms.Label();
            btnCheckModpack = new ReaLTaiizor.Controls.ForeverButton();

            // Account
            this.panelAccount = new ReaLTaiizor.Controls.Panel();
            this.lblphAccount = new ReaLTaiizor.Controls.BigLabel();
            this.picAvatar = new System.Windows.Forms.PictureBox();
            this.lblAccountUsername = new System.Windows.Forms.Label();
            this.lblAccountUuid = new System.Windows.Forms.Label();
            this.lblLoginState = new System.Windows.Forms.Label();
            this.lblTokenState = new System.Windows.Forms.Label();

            // Einstellungen
            this.panelSettings = new ReaLTaiizor.Controls.Panel();
            this.lblphSettings = new ReaLTaiizor.Controls.BigLabel();
            this.lblRamTitle = new System.Windows.Forms.Label();
            this.trackRam = new ReaLTaiizor.Controls.PoisonTrackBar();
            this.lblRamValue = new System.Windows.Forms.Label();
            this.lblRamMin = new System.Windows.Forms.Label();
            this.lblRamMax = new System.Windows.Forms.Label();

            this.lblGamePathTitle = new System.Windows.Forms.Label();
            this.lblGamePathValue = new System.Windows.Forms.Label();

            this.lblJavaPathTitle = new System.Windows.Forms.Label();
            this.lblJavaPathValue = new System.Windows.Forms.Label();

            this.chkDiscordRpc = new System.Windows.Forms.CheckBox();
            this.chkAutoUpdate = new System.Windows.Forms.CheckBox();
            this.chkQuickStart = new System.Windows.Forms.CheckBox();

            // Buttons
            btnPlay = new ReaLTaiizor.Controls.ForeverButton();
            btnRepairSync = new ReaLTaiizor.Controls.ForeverButton();

            // Logo
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();

            this.panelServer.SuspendLayout();
            this.panelModpack.SuspendLayout();
            this.panelAccount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.picAvatar).BeginInit();
            this.panelSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.pictureBoxLogo).BeginInit();
            this.SuspendLayout();

            // ---------- UserControl-Basis ----------
            // Layout: Seite 990×696; Spalten x=20/340/660, Header 80, zwei Zeilen + Buttonzeile
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = Color.FromArgb(237, 242, 246);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PlayPage";
            this.Size = new System.Drawing.Size(990, 696);

            // ---------- Header ----------
            // x=20, top=15, size=600×45
            this.lblHeaderPlay.BackColor = Color.Transparent;
            this.lblHeaderPlay.Font = new Font("Segoe UI", 20F, FontStyle.Bold);
            this.lblHeaderPlay.ForeColor = Color.FromArgb(30, 41, 59);
            this.lblHeaderPlay.Location = new Point(20, 15);
            this.lblHeaderPlay.Name = "lblHeaderPlay";
            this.lblHeaderPlay.Size = new Size(600, 45);
            this.lblHeaderPlay.TabIndex = 0;
            this.lblHeaderPlay.Text = "Play";
            this.lblHeaderPlay.TextAlign = ContentAlignment.MiddleLeft;

            // ---------- Server-Panel ----------
            // Position: x=20, top=80, w×h = 300×200
            this.panelServer.BackColor = Color.White;
            this.panelServer.EdgeColor = Color.FromArgb(237, 242, 246);
            this.panelServer.ForeColor = Color.Black;
            this.panelServer.Location = new Point(20, 80);
            this.panelServer.Name = "panelServer";
            this.panelServer.Padding = new Padding(16);
            this.panelServer.Size = new Size(300, 200);
            this.panelServer.SmoothingType = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            this.panelServer.TabIndex = 1;

            // Überschrift im Panel
            this.lblphServer.BackColor = Color.Transparent;
            this.lblphServer.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold);
            this.lblphServer.ForeColor = Color.FromArgb(30, 64, 175);
            this.lblphServer.Location = new Point(16, 10);
            this.lblphServer.Name = "lblphServer";
            this.lblphServer.Size = new Size(250, 24);
            this.lblphServer.TabIndex = 0;
            this.lblphServer.Text = "Server";
            this.lblphServer.TextAlign = ContentAlignment.MiddleLeft;

            // Status
            this.lblServerState.AutoSize = true;
            this.lblServerState.Font = new Font("Segoe UI", 9.5F);
            this.lblServerState.ForeColor = Color.FromArgb(15, 23, 42);
            this.lblServerState.Location = new Point(18, 50);
            this.lblServerState.Name = "lblServerState";
            this.lblServerState.Size = new Size(98, 17);
            this.lblServerState.TabIndex = 1;
            this.lblServerState.Text = "Status: OFFLINE";

            // Spieler
            this.lblOnline.AutoSize = true;
            this.lblOnline.Font = new Font("Segoe UI", 9.5F);
            this.lblOnline.ForeColor = Color.FromArgb(51, 65, 85);
            this.lblOnline.Location = new Point(18, 75);
            this.lblOnline.Name = "lblOnline";
            this.lblOnline.Size = new Size(96, 17);
            this.lblOnline.TabIndex = 2;
            this.lblOnline.Text = "Spieler: 0 / 100";

            // Ping
            this.lblPing.AutoSize = true;
            this.lblPing.Font = new Font("Segoe UI", 9.5F);
            this.lblPing.ForeColor = Color.FromArgb(51, 65, 85);
            this.lblPing.Location = new Point(18, 100);
            this.lblPing.Name = "lblPing";
            this.lblPing.Size = new Size(68, 17);
            this.lblPing.TabIndex = 3;
            this.lblPing.Text = "Ping: 0 ms";

            // MOTD
            this.lblMotd.Font = new Font("Segoe UI", 9F);
            this.lblMotd.ForeColor = Color.FromArgb(71, 85, 105);
            this.lblMotd.Location = new Point(18, 130);
            this.lblMotd.MaximumSize = new Size(260, 40);
            this.lblMotd.Name = "lblMotd";
            this.lblMotd.Size = new Size(260, 40);
            this.lblMotd.TabIndex = 4;
            this.lblMotd.Text = "MOTD: -";

            // IP
            this.lblServerAddress.AutoSize = true;
            this.lblServerAddress.Font = new Font("Segoe UI", 9F);
            this.lblServerAddress.ForeColor = Color.FromArgb(71, 85, 105);
            this.lblServerAddress.Location = new Point(18, 175);
            this.lblServerAddress.Name = "lblServerAddress";
            this.lblServerAddress.Size = new Size(139, 15);
            this.lblServerAddress.TabIndex = 5;
            this.lblServerAddress.Text = "IP: play.example";

            // ---------- Modpack-Panel ----------
            // Position: x=340, top=80, w×h = 300×200
            this.panelModpack.BackColor = Color.White;
            this.panelModpack.EdgeColor = Color.FromArgb(237, 242, 246);
            this.panelModpack.ForeColor = Color.Black;
            this.panelModpack.Location = new Point(340, 80);
            this.panelModpack.Name = "panelModpack";
            this.panelModpack.Padding = new Padding(16);
            this.panelModpack.Size = new Size(300, 200);
            this.panelModpack.SmoothingType = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            this.panelModpack.TabIndex = 2;

            // Überschrift im Panel
            this.lblphModpack.BackColor = Color.Transparent;
            this.lblphModpack.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold);
            this.lblphModpack.ForeColor = Color.FromArgb(30, 64, 175);
            this.lblphModpack.Location = new Point(16, 10);
            this.lblphModpack.Name = "lblphModpack";
            this.lblphModpack.Size = new Size(250, 24);
            this.lblphModpack.TabIndex = 0;
            this.lblphModpack.Text = "Modpack";
            this.lblphModpack.TextAlign = ContentAlignment.MiddleLeft;

            // Version
            this.lblModpackVersion.AutoSize = true;
            this.lblModpackVersion.Font = new Font("Segoe UI", 9.5F);
            this.lblModpackVersion.ForeColor = Color.FromArgb(15, 23, 42);
            this.lblModpackVersion.Location = new Point(18, 50);
            this.lblModpackVersion.Name = "lblModpackVersion";
            this.lblModpackVersion.Size = new Size(130, 17);
            this.lblModpackVersion.TabIndex = 1;
            this.lblModpackVersion.Text = "Version: v1.0.0 (lokal)";

            // Sync
            this.lblModpackSync.AutoSize = true;
            this.lblModpackSync.Font = new Font("Segoe UI Semibold", 9.5F, FontStyle.Bold);
            this.lblModpackSync.ForeColor = Color.Green;
            this.lblModpackSync.Location = new Point(18, 75);
            this.lblModpackSync.Name = "lblModpackSync";
            this.lblModpackSync.Size = new Size(61, 17);
            this.lblModpackSync.TabIndex = 2;
            this.lblModpackSync.Text = "Sync: OK";

            // Update-Hinweis
            this.lblModpackUpdateAvailable.AutoSize = true;
            this.lblModpackUpdateAvailable.Font = new Font("Segoe UI", 9.5F);
            this.lblModpackUpdateAvailable.ForeColor = Color.FromArgb(51, 65, 85);
            this.lblModpackUpdateAvailable.Location = new Point(18, 100);
            this.lblModpackUpdateAvailable.Name = "lblModpackUpdateAvailable";
            this.lblModpackUpdateAvailable.Size = new Size(164, 17);
            this.lblModpackUpdateAvailable.TabIndex = 3;
            this.lblModpackUpdateAvailable.Text = "Launcher/Modpack: aktuell";

            // Letzter Sync
            this.lblModpackLastUpdate.AutoSize = true;
            this.lblModpackLastUpdate.Font = new Font("Segoe UI", 9F);
            this.lblModpackLastUpdate.ForeColor = Color.FromArgb(71, 85, 105);
            this.lblModpackLastUpdate.Location = new Point(18, 125);
            this.lblModpackLastUpdate.Name = "lblModpackLastUpdate";
            this.lblModpackLastUpdate.Size = new Size(81, 15);
            this.lblModpackLastUpdate.TabIndex = 4;
            this.lblModpackLastUpdate.Text = "Letzter Sync: -";

            // Modpack prüfen/synchronisieren
            btnCheckModpack.BackColor = Color.Transparent;
            btnCheckModpack.BaseColor = Color.FromArgb(59, 130, 246);
            btnCheckModpack.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnCheckModpack.Location = new Point(18, 155);
            btnCheckModpack.Name = "btnCheckModpack";
            btnCheckModpack.Rounded = false;
            btnCheckModpack.Size = new Size(260, 30);
            btnCheckModpack.TabIndex = 5;
            btnCheckModpack.Text = "Modpack prüfen";
            btnCheckModpack.TextColor = Color.White;

            // ---------- Account-Panel ----------
            // Position: x=660, top=80, w×h = 310×200
            this.panelAccount.BackColor = Color.White;
            this.panelAccount.EdgeColor = Color.FromArgb(237, 242, 246);
            this.panelAccount.ForeColor = Color.Black;
            this.panelAccount.Location = new Point(660, 80);
            this.panelAccount.Name = "panelAccount";
            this.panelAccount.Padding = new Padding(16);
            this.panelAccount.Size = new Size(310, 200);
            this.panelAccount.SmoothingType = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            this.panelAccount.TabIndex = 3;

            // Überschrift im Panel
            this.lblphAccount.BackColor = Color.Transparent;
            this.lblphAccount.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold);
            this.lblphAccount.ForeColor = Color.FromArgb(30, 64, 175);
            this.lblphAccount.Location = new Point(16, 10);
            this.lblphAccount.Name = "lblphAccount";
            this.lblphAccount.Size = new Size(250, 24);
            this.lblphAccount.TabIndex = 0;
            this.lblphAccount.Text = "Account";
            this.lblphAccount.TextAlign = ContentAlignment.MiddleLeft;

            // Avatar (64×64)
            this.picAvatar.Location = new Point(20, 50);
            this.picAvatar.Name = "picAvatar";
            this.picAvatar.Size = new Size(64, 64);
            this.picAvatar.SizeMode = PictureBoxSizeMode.Zoom;
            this.picAvatar.TabIndex = 1;
            this.picAvatar.TabStop = false;

            // Benutzername (Zeile 1)
            this.lblAccountUsername.AutoSize = true;
            this.lblAccountUsername.Font = new Font("Segoe UI", 9.5F);
            this.lblAccountUsername.ForeColor = Color.FromArgb(15, 23, 42);
            this.lblAccountUsername.Location = new Point(100, 55);
            this.lblAccountUsername.Name = "lblAccountUsername";
            this.lblAccountUsername.Size = new Size(70, 17);
            this.lblAccountUsername.TabIndex = 2;
            this.lblAccountUsername.Text = "Benutzer: -";

            // UUID (Zeile 2)
            this.lblAccountUuid.AutoSize = true;
            this.lblAccountUuid.Font = new Font("Segoe UI", 9.5F);
            this.lblAccountUuid.ForeColor = Color.FromArgb(51, 65, 85);
            this.lblAccountUuid.Location = new Point(100, 80);
            this.lblAccountUuid.Name = "lblAccountUuid";
            this.lblAccountUuid.Size = new Size(50, 17);
            this.lblAccountUuid.TabIndex = 3;
            this.lblAccountUuid.Text = "UUID: -";

            // Login-Status (Zeile 4, darunter)
            this.lblLoginState.AutoSize = true;
            this.lblLoginState.Font = new Font("Segoe UI", 9.5F);
            this.lblLoginState.ForeColor = Color.FromArgb(15, 23, 42);
            this.lblLoginState.Location = new Point(20, 125);
            this.lblLoginState.Name = "lblLoginState";
            this.lblLoginState.Size = new Size(85, 17);
            this.lblLoginState.TabIndex = 4;
            this.lblLoginState.Text = "Login: Offline";

            // Token-Status (Zeile 5, darunter)
            this.lblTokenState.AutoSize = true;
            this.lblTokenState.Font = new Font("Segoe UI", 9.5F);
            this.lblTokenState.ForeColor = Color.FromArgb(51, 65, 85);
            this.lblTokenState.Location = new Point(20, 150);
            this.lblTokenState.Name = "lblTokenState";
            this.lblTokenState.Size = new Size(96, 17);
            this.lblTokenState.TabIndex = 5;
            this.lblTokenState.Text = "Token: ungültig";

            // ---------- Einstellungen-Panel ----------
            // Position: x=20, top=300, w×h = 950×220
            this.panelSettings.BackColor = Color.White;
            this.panelSettings.EdgeColor = Color.FromArgb(237, 242, 246);
            this.panelSettings.ForeColor = Color.Black;
            this.panelSettings.Location = new Point(20, 300);
            this.panelSettings.Name = "panelSettings";
            this.panelSettings.Padding = new Padding(16);
            this.panelSettings.Size = new Size(950, 220);
            this.panelSettings.SmoothingType = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            this.panelSettings.TabIndex = 4;

            // Überschrift im Panel
            this.lblphSettings.BackColor = Color.Transparent;
            this.lblphSettings.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold);
            this.lblphSettings.ForeColor = Color.FromArgb(30, 64, 175);
            this.lblphSettings.Location = new Point(16, 10);
            this.lblphSettings.Name = "lblphSettings";
            this.lblphSettings.Size = new Size(250, 24);
            this.lblphSettings.TabIndex = 0;
            this.lblphSettings.Text = "Einstellungen";
            this.lblphSettings.TextAlign = ContentAlignment.MiddleLeft;

            // RAM-Zuweisung (links)
            this.lblRamTitle.AutoSize = true;
            this.lblRamTitle.Font = new Font("Segoe UI", 9.5F);
            this.lblRamTitle.ForeColor = Color.FromArgb(15, 23, 42);
            this.lblRamTitle.Location = new Point(18, 50);
            this.lblRamTitle.Name = "lblRamTitle";
            this.lblRamTitle.Size = new Size(102, 17);
            this.lblRamTitle.TabIndex = 1;
            this.lblRamTitle.Text = "RAM-Zuweisung";

            // Slider (der linke Teil des Einstellungen-Panels)
            // x=21, width=350, y=75
            this.trackRam.BackColor = Color.Transparent;
            this.trackRam.Location = new Point(21, 75);
            this.trackRam.Maximum = 16384;
            this.trackRam.Name = "trackRam";
            this.trackRam.Value = 4096;
            this.trackRam.Size = new Size(350, 23);
            this.trackRam.TabIndex = 2;

            // RAM Wert
            this.lblRamValue.AutoSize = true;
            this.lblRamValue.Font = new Font("Segoe UI Semibold", 9.5F, FontStyle.Bold);
            this.lblRamValue.ForeColor = Color.FromArgb(15, 23, 42);
            this.lblRamValue.Location = new Point(18, 110);
            this.lblRamValue.Name = "lblRamValue";
            this.lblRamValue.Size = new Size(60, 17);
            this.lblRamValue.TabIndex = 3;
            this.lblRamValue.Text = "4096 MB";

            // RAM-Min-/Max-Label
            this.lblRamMin.AutoSize = true;
            this.lblRamMin.Font = new Font("Segoe UI", 8.5F);
            this.lblRamMin.ForeColor = Color.FromArgb(71, 85, 105);
            this.lblRamMin.Location = new Point(21, 95);
            this.lblRamMin.Name = "lblRamMin";
            this.lblRamMin.Size = new Size(31, 15);
            this.lblRamMin.TabIndex = 4;
            this.lblRamMin.Text = "2 GB";

            this.lblRamMax.AutoSize = true;
            this.lblRamMax.Font = new Font("Segoe UI", 8.5F);
            this.lblRamMax.ForeColor = Color.FromArgb(71, 85, 105);
            this.lblRamMax.Location = new Point(315, 95);
            this.lblRamMax.Name = "lblRamMax";
            this.lblRamMax.Size = new Size(37, 15);
            this.lblRamMax.TabIndex = 5;
            this.lblRamMax.Text = "16 GB";

            // Installationspfad
            this.lblGamePathTitle.AutoSize = true;
            this.lblGamePathTitle.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            this.lblGamePathTitle.ForeColor = Color.FromArgb(15, 23, 42);
            this.lblGamePathTitle.Location = new Point(18, 140);
            this.lblGamePathTitle.Name = "lblGamePathTitle";
            this.lblGamePathTitle.Size = new Size(40, 17);
            this.lblGamePathTitle.TabIndex = 6;
            this.lblGamePathTitle.Text = "Pfad:";

            this.lblGamePathValue.AutoSize = true;
            this.lblGamePathValue.Font = new Font("Segoe UI", 9F);
            this.lblGamePathValue.ForeColor = Color.FromArgb(51, 65, 85);
            this.lblGamePathValue.Location = new Point(65, 141);
            this.lblGamePathValue.Name = "lblGamePathValue";
            this.lblGamePathValue.Size = new Size(240, 15);
            this.lblGamePathValue.TabIndex = 7;
            this.lblGamePathValue.Text = "%appdata%/QuameTro/.game";

            // Java-Pfad
            this.lblJavaPathTitle.AutoSize = true;
            this.lblJavaPathTitle.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            this.lblJavaPathTitle.ForeColor = Color.FromArgb(15, 23, 42);
            this.lblJavaPathTitle.Location = new Point(18, 165);
            this.lblJavaPathTitle.Name = "lblJavaPathTitle";
            this.lblJavaPathTitle.Size = new Size(72, 17);
            this.lblJavaPathTitle.TabIndex = 8;
            this.lblJavaPathTitle.Text = "Java-Pfad:";

            this.lblJavaPathValue.AutoSize = true;
            this.lblJavaPathValue.Font = new Font("Segoe UI", 9F);
            this.lblJavaPathValue.ForeColor = Color.FromArgb(51, 65, 85);
            this.lblJavaPathValue.Location = new Point(95, 166);
            this.lblJavaPathValue.Name = "lblJavaPathValue";
            this.lblJavaPathValue.Size = new Size(118, 15);
            this.lblJavaPathValue.TabIndex = 9;
            this.lblJavaPathValue.Text = "Automatisch erkannt";

            // RPC / AutoUpdate / QuickStart
            this.chkDiscordRpc.AutoSize = true;
            this.chkDiscordRpc.Font = new Font("Segoe UI", 9F);
            this.chkDiscordRpc.ForeColor = Color.FromArgb(15, 23, 42);
            this.chkDiscordRpc.Location = new Point(420, 55);
            this.chkDiscordRpc.Name = "chkDiscordRpc";
            this.chkDiscordRpc.Size = new Size(170, 19);
            this.chkDiscordRpc.TabIndex = 10;
            this.chkDiscordRpc.Text = "Discord Rich Presence aktiv";
            this.chkDiscordRpc.UseVisualStyleBackColor = true;

            this.chkAutoUpdate.AutoSize = true;
            this.chkAutoUpdate.Font = new Font("Segoe UI", 9F);
            this.chkAutoUpdate.ForeColor = Color.FromArgb(15, 23, 42);
            this.chkAutoUpdate.Location = new Point(420, 80);
            this.chkAutoUpdate.Name = "chkAutoUpdate";
            this.chkAutoUpdate.Size = new Size(123, 19);
            this.chkAutoUpdate.TabIndex = 11;
            this.chkAutoUpdate.Text = "Auto-Update aktiv";
            this.chkAutoUpdate.UseVisualStyleBackColor = true;

            this.chkQuickStart.AutoSize = true;
            this.chkQuickStart.Font = new Font("Segoe UI", 9F);
            this.chkQuickStart.ForeColor = Color.FromArgb(15, 23, 42);
            this.chkQuickStart.Location = new Point(420, 105);
            this.chkQuickStart.Name = "chkQuickStart";
            this.chkQuickStart.Size = new Size(148, 19);
            this.chkQuickStart.TabIndex = 12;
            this.chkQuickStart.Text = "Schnellstart verwenden";
            this.chkQuickStart.UseVisualStyleBackColor = true;

            // ---------- SPIEL STARTEN ----------
            // unten links: (20,540), Größe 450×60
            btnPlay.BackColor = Color.Transparent;
            btnPlay.BaseColor = Color.FromArgb(16, 185, 129);
            btnPlay.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            btnPlay.Location = new Point(20, 540);
            btnPlay.Name = "btnPlay";
            btnPlay.Rounded = false;
            btnPlay.Size = new Size(450, 60);
            btnPlay.TabIndex = 5;
            btnPlay.Text = "▶ SPIEL STARTEN";
            btnPlay.TextColor = Color.White;
            btnPlay.Click += this.btnPlay_Click;

            // Reparieren & Synchronisieren
            btnRepairSync.BackColor = Color.Transparent;
            btnRepairSync.BaseColor = Color.FromArgb(30, 64, 175);
            btnRepairSync.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            btnRepairSync.Location = new Point(490, 540);
            btnRepairSync.Name = "btnRepairSync";
            btnRepairSync.Rounded = false;
            btnRepairSync.Size = new Size(220, 60);
            btnRepairSync.TabIndex = 6;
            btnRepairSync.Text = "Reparieren & Synchronisieren";
            btnRepairSync.TextColor = Color.White;

            // Logo unten rechts
            this.pictureBoxLogo.BackgroundImage = global::QuameTro.Launcher.Properties.Resources.Logo;
            this.pictureBoxLogo.BackgroundImageLayout = ImageLayout.Zoom;
            this.pictureBoxLogo.Location = new Point(730, 525);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new Size(240, 120);
            this.pictureBoxLogo.TabIndex = 7;
            this.pictureBoxLogo.TabStop = false;

            // ---------- Kontrollhierarchie ----------
            this.Controls.Add(this.lblHeaderPlay);

            // Server
            this.panelServer.Controls.Add(this.lblphServer);
            this.panelServer.Controls.Add(this.lblServerState);
            this.panelServer.Controls.Add(this.lblOnline);
            this.panelServer.Controls.Add(this.lblPing);
            this.panelServer.Controls.Add(this.lblMotd);
            this.panelServer.Controls.Add(this.lblServerAddress);
            this.Controls.Add(this.panelServer);

            // Modpack
            this.panelModpack.Controls.Add(this.lblphModpack);
            this.panelModpack.Controls.Add(this.lblModpackVersion);
            this.panelModpack.Controls.Add(this.lblModpackSync);
            this.panelModpack.Controls.Add(this.lblModpackUpdateAvailable);
            this.panelModpack.Controls.Add(this.lblModpackLastUpdate);
            this.panelModpack.Controls.Add(btnCheckModpack);
            this.Controls.Add(this.panelModpack);

            // Account
            this.panelAccount.Controls.Add(this.lblphAccount);
            this.panelAccount.Controls.Add(this.picAvatar);
            this.panelAccount.Controls.Add(this.lblAccountUsername);
            this.panelAccount.Controls.Add(this.lblAccountUuid);
            this.panelAccount.Controls.Add(this.lblLoginState);
            this.panelAccount.Controls.Add(this.lblTokenState);
            this.Controls.Add(this.panelAccount);

            // Einstellungen-Panel
            this.panelSettings.Controls.Add(this.lblphSettings);
            this.panelSettings.Controls.Add(this.lblRamTitle);
            this.panelSettings.Controls.Add(this.trackRam);
            this.panelSettings.Controls.Add(this.lblRamValue);
            this.panelSettings.Controls.Add(this.lblRamMin);
            this.panelSettings.Controls.Add(this.lblRamMax);
            this.panelSettings.Controls.Add(this.lblGamePathTitle);
            this.panelSettings.Controls.Add(this.lblGamePathValue);
            this.panelSettings.Controls.Add(this.lblJavaPathTitle);
            this.panelSettings.Controls.Add(this.lblJavaPathValue);
            this.panelSettings.Controls.Add(this.chkDiscordRpc);
            this.panelSettings.Controls.Add(this.chkAutoUpdate);
            this.panelSettings.Controls.Add(this.chkQuickStart);
            this.Controls.Add(this.panelSettings);

            // Buttons und Logo
            this.Controls.Add(btnPlay);
            this.Controls.Add(btnRepairSync);
            this.Controls.Add(this.pictureBoxLogo);

            this.panelServer.ResumeLayout(false);
            this.panelServer.PerformLayout();
            this.panelModpack.ResumeLayout(false);
            this.panelModpack.PerformLayout();
            this.panelAccount.ResumeLayout(false);
            this.panelAccount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.picAvatar).EndInit();
            this.panelSettings.ResumeLayout(false);
            this.panelSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.pictureBoxLogo).EndInit();
            this.ResumeLayout(false);
        }
    }
}
