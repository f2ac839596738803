/*
 * Builds the launcher's settings page and keeps its controls in sync with the shared settings
 * object from SettingsManager.Current. The constructor first creates the controls, then runs the
 * Init methods that copy stored settings into them, and only then attaches event handlers, so
 * filling the controls in does not trigger any saving. The RAM slider and the RAM auto button
 * write their value and save at once. Every other option change goes through SaveAll, which copies
 * all control values back and persists them. Settings that may not exist on the settings type are
 * reached by reflection, with a default used when the property is absent. A modpack sync disables
 * the sync and play buttons on this page and on two other pages while it runs, and re-enables them
 * in a finally block.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using ReaLTaiizor.Controls;
using QuameTro.Launcher.Core;
using QuameTro.Launcher.Core.Utils;
using QuameTro.Launcher.Core.Settings;
using System.Threading.Tasks;
using System.Runtime.InteropServices;

namespace QuameTro.Launcher.UI.Components
{
    public class SettingsPage : UserControl
    {
        /// <summary>
        /// Used only for logging out and for running the modpack sync.
        /// </summary>
        private readonly LauncherCore _core;
        /// <summary>
        /// Expression-bodied, so every use reads SettingsManager.Current anew instead of holding
        /// its own reference.
        /// </summary>
        private LauncherSettings _settings => SettingsManager.Current;

        private System.ComponentModel.IContainer components;
        private BigLabel lblHeader;
        private ReaLTaiizor.Controls.Panel panelGame;
        private BigLabel lblGameHeader;
        private System.Windows.Forms.Label lblGameDir;
        private System.Windows.Forms.TextBox txtGameDir;
        private ForeverButton btnBrowseGameDir;
        private System.Windows.Forms.Label lblInstancePathInfo;
        private System.Windows.Forms.Label lblJavaPathCaption;
        private System.Windows.Forms.Label lblJavaPathValue;
        private ReaLTaiizor.Controls.Panel panelRam;
        private BigLabel lblRamHeader;
        private System.Windows.Forms.Label lblRamInfo;
        private System.Windows.Forms.TrackBar sliderRam;
        private System.Windows.Forms.Label lblRamValue;
        private System.Windows.Forms.Label lblRamMin;
        private System.Windows.Forms.Label lblRamMax;
        private ForeverButton btnRamAuto;
        private ReaLTaiizor.Controls.Panel panelAccount;
        private BigLabel lblAccountHeader;
        private System.Windows.Forms.Label lblUserInfo;
        private System.Windows.Forms.Label lblUserUuid;
        private System.Windows.Forms.Label lblAccountToken;
        private ForeverButton btnLogout;
        private ReaLTaiizor.Controls.Panel panelLauncher;
        private BigLabel lblLauncherHeader;
        private System.Windows.Forms.Label lblDiscordRpc;
        private PoisonCheckBox toggleDiscordRpc;
        private System.Windows.Forms.Label lblAutoUpdate;
        private PoisonCheckBox toggleAutoUpdate;
        private System.Windows.Forms.Label lblQuickStart;
        private PoisonCheckBox toggleQuickStart;
        private System.Windows.Forms.Label lblTheme;
        private System.Windows.Forms.ComboBox cbTheme;
        private System.Windows.Forms.Label lblLogLevel;
        private System.Windows.Forms.ComboBox cbLogLevel;
        private ReaLTaiizor.Controls.Panel panelModpack;
        private BigLabel lblModpackHeader;
        private System.Windows.Forms.Label lblModpackVersionInfo;
        private System.Windows.Forms.Label lblModpackLastSync;
        /// <summary>
        /// Static, so other classes can reach these buttons, and each new page's
        /// InitializeComponent overwrites them with its own instances.
        /// </summary>
        public static ForeverButton btnModpackSync;
        public static ForeverButton btnModpackRepair;
        private ReaLTaiizor.Controls.Panel panelSave;
        private System.Windows.Forms.Label lblSaveHint;
        private ForeverButton btnSave;

        /// <summary>
        /// Raised only after the user confirms the logout and the cleared settings have been saved.
        /// </summary>
        public event Action OnLogoutRequest;

        /// <summary>
        /// Win32 call that reports the physically installed RAM in kilobytes and returns false if
        /// it cannot.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool GetPhysicallyInstalledSystemMemory(out long totalMemoryKb);

        /// <summary>
        /// Returns the upper limit for the RAM slider, which is installed GB minus one, clamped to
        /// 2..64. For example, 16,777,216 KB gives 16 GB, so 15. A 2 GB machine gives 1, raised to
        /// 2, and 128 GB is capped at 64. If the call returns false or throws, the result is 8.
        /// </summary>
        private static int GetMaxUsableRamGb()
        {
            try
            {
                // Verfügbaren physischen RAM in KB ermitteln
                if (GetPhysicallyInstalledSystemMemory(out long totalKb))
                {
                    // Integer division truncates, so 8,300,000 KB gives 8105 MB and then 7 GB, not
                    // 8.
                    int totalGb = (int)(totalKb / 1024 / 1024);
                    // System immer ein wenig Reserve lassen (mindestens 1 GB)
                    int maxGb = totalGb - 1;
                    // Mindestens 2 GB, maximal 64 GB für sinnvolle UI
                    maxGb = Math.Max(2, maxGb);
                    maxGb = Math.Min(maxGb, 64);
                    return maxGb;
                }
            }
            catch (Exception ex)
            {
                Logger.Log("RAM-Ermittlung fehlgeschlagen: " + ex);
            }

            // Fallback, falls irgendetwas schiefgeht
            return 8;
        }

        public SettingsPage(LauncherCore core)
        {
            _core = core;
            // Must run first because every Init method writes into controls created here.
            InitializeComponent();

            InitGameDirectory();
            InitJavaPath();
            InitRam();
            InitAccountInfo();
            InitModpackInfo();
            InitLauncherOptions();
            InitLogLevel();

            // Comes after the Init methods, so their programmatic Checked and SelectedIndex
            // assignments do not fire SaveAll.
            RegisterEvents();
        }
        
        // ---------------- Game / Paths ----------------

        private void InitGameDirectory()
        {
            // Ignores any previously stored directory and always sets
            // AppData\QuameTro\.blacklight, saving on every construction. CreateDirectory also
            // creates the QuameTro parent if needed. On an exception the textbox stays empty and
            // the browse button stays visible.
            try
            {
                string gameDir = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "QuameTro",
                    ".blacklight"
                );

                if (!Directory.Exists(gameDir))
                    Directory.CreateDirectory(gameDir);

                // Settings setzen, speichern, Textbox aktualisieren
                _settings.GameDirectory = gameDir;
                SettingsManager.Save();

                txtGameDir.Text = gameDir;

                // Browse-Button deaktivieren
                btnBrowseGameDir.Enabled = false;
                btnBrowseGameDir.Visible = false;
            }
            catch (Exception ex)
            {
                Logger.Log("InitGameDirectory Fehler: " + ex);
            }
        }
        private void InitJavaPath()
        {
            try
            {
                string info = "Automatisch erkannt";

                // JavaPath aus den Settings lesen, falls vorhanden
                var prop = _settings.GetType().GetProperty("JavaPath");
                // Reflection lets this work whether or not the settings type has a JavaPath
                // property. A missing property, a null value or a whitespace value all keep the
                // default text.
                if (prop != null)
                {
                    // The `as string` cast turns a non-string property value into null, which then
                    // falls back to the default text.
                    var val = prop.GetValue(_settings) as string;
                    if (!string.IsNullOrWhiteSpace(val))
                        info = val;
                }

                lblJavaPathValue.Text = info;
            }
            catch (Exception ex)
            {
                Logger.Log("InitJavaPath Fehler: " + ex);
                lblJavaPathValue.Text = "Fehler beim Erkennen";
            }
        }

        // ---------------- RAM ----------------

        private void InitRam()
        {
            try
            {
                // Clamps the stored value into 2..maxRam. A stored 12 with a max of 7 becomes 7,
                // and a stored 0 becomes 2.
                int maxRam = GetMaxUsableRamGb();
                // vorhandener Wert aus Settings, auf sinnvollen Bereich begrenzen (2 ... maxRam)
                int current = Math.Max(2, Math.Min(_settings.RamInGb, maxRam));

                sliderRam.Minimum = 2;
                sliderRam.Maximum = maxRam;
                // Set after Minimum and Maximum so the value is already inside the new range;
                // maxRam is never below 2, so the range is always valid.
                sliderRam.Value = current;

                lblRamMin.Text = $"{sliderRam.Minimum} GB";
                lblRamMax.Text = $"{sliderRam.Maximum} GB";
                lblRamValue.Text = $"{current} GB";
            }
            catch (Exception ex)
            {
                Logger.Log("InitRam Fehler: " + ex);
            }
        }

        // ---------------- Account ----------------

        private void InitAccountInfo()
        {
            try
            {
                // With no user, all three labels show placeholders. Otherwise the token label says
                // a token exists based only on User being non-null.
                if (_settings.User == null)
                {
                    lblUserInfo.Text = "Angemeldet als: -";
                    lblUserUuid.Text = "UUID: -";
                    lblAccountToken.Text = "Autologin-Token: -";
                    return;
                }

                lblUserInfo.Text = "Angemeldet als: " + _settings.User.Username;
                lblUserUuid.Text = "UUID: " + _settings.User.Uuid;
                lblAccountToken.Text = "Autologin-Token: vorhanden";
            }
            catch (Exception ex)
            {
                Logger.Log("InitAccountInfo Fehler: " + ex);
            }
        }

        // ---------------- Modpack ----------------

        private void InitModpackInfo()
        {
            try
            {
                // A null version is shown as 0.0.0.
                string ver = _settings.ModpackVersion ?? "0.0.0";
                lblModpackVersionInfo.Text = "Modpack-Version: " + ver;

                // LastModpackSync sicher über Reflection lesen, falls vorhanden
                var prop = _settings.GetType().GetProperty("LastModpackSync");
                if (prop != null)
                {
                    // The `as DateTime?` cast accepts both DateTime and nullable DateTime
                    // properties; any other type, or null, shows "-". The G format gives the short
                    // date and long time of the current culture.
                    var val = prop.GetValue(_settings) as DateTime?;
                    lblModpackLastSync.Text = val.HasValue
                        ? $"Letzte Synchronisation: {val.Value:G}"
                        : "Letzte Synchronisation: -";
                }
                else
                {
                    lblModpackLastSync.Text = "Letzte Synchronisation: -";
                }
            }
            catch (Exception ex)
            {
                Logger.Log("InitModpackInfo Fehler: " + ex);
            }
        }

        // ---------------- Launcher Options ----------------

        private void InitLauncherOptions()
        {
            try
            {
                // Theme: fest auf Hell, UI deaktiviert
                cbTheme.SelectedIndex = (_settings.Theme == "dark") ? 1 : 0;

                // Auto-Update
                toggleAutoUpdate.Checked = _settings.AutoUpdate;

                // Discord RPC (wenn vorhanden)
                var rpcProp = _settings.GetType().GetProperty("DiscordRichPresenceEnabled");
                // When the property is missing, rich presence defaults to checked, while quick
                // start below defaults to unchecked.
                toggleDiscordRpc.Checked = (rpcProp?.GetValue(_settings) as bool?) ?? true;

                // Schnellstart (wenn vorhanden)
                var quickStartProp = _settings.GetType().GetProperty("QuickStartEnabled");
                toggleQuickStart.Checked = (quickStartProp?.GetValue(_settings) as bool?) ?? false;
            }
            catch (Exception ex)
            {
                Logger.Log("InitLauncherOptions Fehler: " + ex);
            }
        }

        private void InitLogLevel()
        {
            try
            {
                // Falls noch nicht gesetzt, Items hinzufügen
                if (cbLogLevel.Items.Count == 0)
                {
                    // InitializeComponent already fills these items, so this only runs if they
                    // were cleared.
                    cbLogLevel.Items.AddRange(new object[] { "Error", "Warning", "Info", "Debug" });
                }

                var prop = _settings.GetType().GetProperty("LoggingLevel");
                string level = (prop?.GetValue(_settings) as string) ?? "Info";

                // Fallback chain: the stored level, then "Info", then the first item. Matching
                // uses string equality, so a stored "info" does not match and falls back to
                // "Info".
                int idx = cbLogLevel.Items.IndexOf(level);
                if (idx < 0)
                    idx = cbLogLevel.Items.IndexOf("Info");
                if (idx < 0 && cbLogLevel.Items.Count > 0)
                    idx = 0;

                if (idx >= 0)
                    cbLogLevel.SelectedIndex = idx;
            }
            catch (Exception ex)
            {
                Logger.Log("InitLogLevel Fehler: " + ex);
            }
        }

        // ---------------- Events ----------------

        private void RegisterEvents()
        {
            // RAM
            sliderRam.Scroll += (s, e) =>
            {
                // Scroll fires only for user movement, and each step persists immediately, without
                // waiting for the Save button.
                int v = sliderRam.Value;
                lblRamValue.Text = $"{v} GB";
                _settings.RamInGb = v;
                SettingsManager.Save();
            };

            btnRamAuto.Click += (s, e) =>
            {
                int maxRam = GetMaxUsableRamGb();
                // Half of the usable maximum, rounded down and at least 2. For example, 15 gives
                // 7, 3 gives 1 and is raised to 2, and 64 gives 32.
                int recommended = Math.Max(2, (int)Math.Floor(maxRam / 2.0));

                // sicherstellen, dass der Wert nicht über dem konfigurierten Maximum liegt
                if (recommended > sliderRam.Maximum)
                    recommended = sliderRam.Maximum;

                // Setting Value in code does not raise Scroll, so the label and settings are
                // updated by hand here.
                sliderRam.Value = recommended;
                lblRamValue.Text = $"{recommended} GB";
                _settings.RamInGb = recommended;
                SettingsManager.Save();
            };

            // Theme / Optionen speichern
            cbTheme.SelectedIndexChanged += (s, e) => SaveAll();
            // Each toggle or selection change rewrites and saves every option, not just the one
            // that changed.
            toggleAutoUpdate.CheckedChanged += (s, e) => SaveAll();
            toggleDiscordRpc.CheckedChanged += (s, e) => SaveAll();
            toggleQuickStart.CheckedChanged += (s, e) => SaveAll();
            cbLogLevel.SelectedIndexChanged += (s, e) => SaveAll();

            // Modpack
            btnModpackSync.Click += async (s, e) => await SyncModpackAsync();
            btnModpackRepair.Click += async (s, e) => await RepairModpackAsync();

            // Speichern / Logout
            btnSave.Click += (s, e) => SaveAllAndMessage();
            btnLogout.Click += (s, e) => Logout();
        }

        // ---------------- Save / Logout / Actions ----------------

        private bool SaveAll()
        {
            // All values are written into the settings object before Save. A failure partway
            // leaves it partly updated in memory, and the method then returns false after logging.
            try
            {
                // RAM
                _settings.RamInGb = sliderRam.Value;

                // Auto-Update
                _settings.AutoUpdate = toggleAutoUpdate.Checked;

                // Theme – UI ist deaktiviert, aber wir halten es stabil
                _settings.Theme = (cbTheme.SelectedIndex == 1) ? "dark" : "light";

                // Logging-Level
                var propLvl = _settings.GetType().GetProperty("LoggingLevel");
                if (propLvl != null)
                {
                    // With no selection the level stored is "Info".
                    string level = cbLogLevel.SelectedItem as string ?? "Info";
                    propLvl.SetValue(_settings, level);
                }

                // Discord RPC
                _settings.GetType().GetProperty("DiscordRichPresenceEnabled")?.SetValue(_settings, toggleDiscordRpc.Checked);

                // Schnellstart
                _settings.GetType().GetProperty("QuickStartEnabled")?.SetValue(_settings, toggleQuickStart.Checked);

                // GameDirectory ist fix und nicht mehr über UI änderbar.

                SettingsManager.Save();
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log("SaveAll Fehler: " + ex);
                return false;
            }
        }

        /// <summary>
        /// Shows an error or a success dialog depending on the result of SaveAll.
        /// </summary>
        private void SaveAllAndMessage()
        {
            if (!SaveAll())
            {
                MessageBox.Show("Einstellungen konnten nicht gespeichert werden.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show("Einstellungen erfolgreich gespeichert!", "Gespeichert", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void Logout()
        {
            try
            {
                var result = MessageBox.Show(
                    "Möchtest du dich wirklich abmelden?",
                    "Abmelden",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question
                );

                // Any answer other than Yes leaves the account untouched.
                if (result != DialogResult.Yes)
                    return;

                // The order is core logout, clearing the user, saving, and then raising the event,
                // so listeners see the already persisted state. Any exception shows an error
                // dialog and skips the event.
                _core.Logout();          // Token löschen
                _settings.User = null;   // User-Objekt entfernen
                SettingsManager.Save();  // sofort speichern

                OnLogoutRequest?.Invoke(); // Event feuern (wird von UI abgefangen)
            }
            catch (Exception ex)
            {
                Logger.Log("Logout Fehler: " + ex);
                MessageBox.Show("Beim Abmelden ist ein Fehler aufgetreten:\n" + ex.Message,
                                "Fehler",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Disables seven buttons: two here, three on PlayPage and two on ModpackPage. They are
        /// static fields, so the page instances that last assigned them are the ones affected.
        /// </summary>
        private async Task SyncModpackAsync()
        {
            try
            {
                // Buttons sperren (verhindert doppelte Ausführung)
                btnModpackSync.Enabled = false;
                btnModpackRepair.Enabled = false;

                PlayPage.btnPlay.Enabled = false;
                PlayPage.btnRepairSync.Enabled = false;
                PlayPage.btnCheckModpack.Enabled = false;

                ModpackPage.btnRepair.Enabled = false;
                ModpackPage.btnSync.Enabled = false;

                // Fortschritt ins UI schreiben
                var progress = new Progress<(string msg, double percent)>(p =>
                {
                    lblModpackVersionInfo.Text = $"Sync: {p.msg} ({p.percent:0}%)";
                });

                await _core.SyncModsAsync(progress);

                lblModpackVersionInfo.Text = "Sync abgeschlossen";

                // DateTime.ToString() uses the same G format as InitModpackInfo. DateTime.Now is
                // read twice, so the shown and stored times can differ slightly.
                lblModpackLastSync.Text = "Letzte Synchronisation: " + DateTime.Now.ToString();

                // Persistieren
                _settings.GetType().GetProperty("LastModpackSync")
                    ?.SetValue(_settings, DateTime.Now);

                SettingsManager.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler beim Synchronisieren:\n" + ex.Message,
                                "Fehler",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                Logger.Log("SyncModpackAsync Fehler: " + ex);
            }
            finally
            {
                // Buttons wieder freigeben
                btnModpackSync.Enabled = true;
                btnModpackRepair.Enabled = true;

                PlayPage.btnPlay.Enabled = true;
                PlayPage.btnRepairSync.Enabled = true;
                PlayPage.btnCheckModpack.Enabled = true;

                ModpackPage.btnRepair.Enabled = true;
                ModpackPage.btnSync.Enabled = true;
            }
        }

        private async Task RepairModpackAsync()
        {
            // Shows only an information dialog; the actual work is the same SyncModpackAsync call
            // as a plain sync.
            MessageBox.Show("Dies löscht fehlerhafte Dateien und synchronisiert das Modpack komplett neu.",
                            "Reparatur",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);

            await SyncModpackAsync();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the component container if one exists, then the base class, which also
            // disposes child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed-pixel layout (AutoScaleMode.None) with layout suspended until all
        /// controls are added. The slider range 2..16, its value 4 and the RAM labels set here are
        /// placeholders that InitRam replaces.
        /// </summary>
        private void InitializeComponent()
        {
            lblHeader = new BigLabel();
            panelAccount = new ReaLTaiizor.Controls.Panel();
            lblAccountHeader = new BigLabel();
            lblUserInfo = new System.Windows.Forms.Label();
            lblUserUuid = new System.Windows.Forms.Label();
            lblAccountToken = new System.Windows.Forms.Label();
            btnLogout = new ForeverButton();
            panelGame = new ReaLTaiizor.Controls.Panel();
            lblGameHeader = new BigLabel();
            lblGameDir = new System.Windows.Forms.Label();
            txtGameDir = new System.Windows.Forms.TextBox();
            btnBrowseGameDir = new ForeverButton();
            lblInstancePathInfo = new System.Windows.Forms.Label();
            lblJavaPathCaption = new System.Windows.Forms.Label();
            lblJavaPathValue = new System.Windows.Forms.Label();
            panelRam = new ReaLTaiizor.Controls.Panel();
            lblRamHeader = new BigLabel();
            lblRamInfo = new System.Windows.Forms.Label();
            sliderRam = new System.Windows.Forms.TrackBar();
            lblRamMin = new System.Windows.Forms.Label();
            lblRamMax = new System.Windows.Forms.Label();
            lblRamValue = new System.Windows.Forms.Label();
            btnRamAuto = new ForeverButton();
            panelLauncher = new ReaLTaiizor.Controls.Panel();
            lblLauncherHeader = new BigLabel();
            lblDiscordRpc = new System.Windows.Forms.Label();
            toggleDiscordRpc = new PoisonCheckBox();
            lblAutoUpdate = new System.Windows.Forms.Label();
            toggleAutoUpdate = new PoisonCheckBox();
            lblQuickStart = new System.Windows.Forms.Label();
            toggleQuickStart = new PoisonCheckBox();
            lblTheme = new System.Windows.Forms.Label();
            cbTheme = new System.Windows.Forms.ComboBox();
            lblLogLevel = new System.Windows.Forms.Label();
            cbLogLevel = new System.Windows.Forms.ComboBox();
            panelModpack = new ReaLTaiizor.Controls.Panel();
            lblModpackHeader = new BigLabel();
            lblModpackVersionInfo = new System.Windows.Forms.Label();
            lblModpackLastSync = new System.Windows.Forms.Label();
            btnModpackSync = new ForeverButton();
            btnModpackRepair = new ForeverButton();
            panelSave = new ReaLTaiizor.Controls.Panel();
            lblSaveHint = new System.Windows.Forms.Label();
            btnSave = new ForeverButton();
            panelAccount.SuspendLayout();
            panelGame.SuspendLayout();
            panelRam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)sliderRam).BeginInit();
            panelLauncher.SuspendLayout();
            panelModpack.SuspendLayout();
            panelSave.SuspendLayout();
            SuspendLayout();
            // 
            // lblHeader
            // 
            lblHeader.BackColor = Color.Transparent;
            lblHeader.Font = new Font("Segoe UI", 20f, FontStyle.Bold);
            lblHeader.ForeColor = Color.FromArgb(30, 41, 59);
            lblHeader.Location = new Point(20, 20);
            lblHeader.Name = "lblHeader";
            lblHeader.Size = new Size(600, 50);
            lblHeader.TabIndex = 0;
            lblHeader.Text = "Einstellungen";
            lblHeader.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelAccount
            // 
            panelAccount.BackColor = Color.White;
            panelAccount.Controls.Add(lblAccountHeader);
            panelAccount.Controls.Add(lblUserInfo);
            panelAccount.Controls.Add(lblUserUuid);
            panelAccount.Controls.Add(lblAccountToken);
            panelAccount.Controls.Add(btnLogout);
            panelAccount.EdgeColor = Color.FromArgb(237, 242, 246);
            panelAccount.Location = new Point(20, 80);
            panelAccount.Name = "panelAccount";
            panelAccount.Padding = new System.Windows.Forms.Padding(16);
            panelAccount.Size = new Size(460, 180);
            panelAccount.SmoothingType = SmoothingMode.HighQuality;
            panelAccount.TabIndex = 1;
            // 
            // lblAccountHeader
            // 
            lblAccountHeader.BackColor = Color.Transparent;
            lblAccountHeader.Font = new Font("Segoe UI Semibold", 12f, FontStyle.Bold);
            lblAccountHeader.ForeColor = Color.FromArgb(30, 64, 175);
            lblAccountHeader.Location = new Point(0, 0);
            lblAccountHeader.Name = "lblAccountHeader";
            lblAccountHeader.Size = new Size(300, 30);
            lblAccountHeader.TabIndex = 0;
            lblAccountHeader.Text = "Account";
            lblAccountHeader.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblUserInfo
            // 
            lblUserInfo.Font = new Font("Segoe UI", 10f);
            lblUserInfo.ForeColor = Color.FromArgb(15, 23, 42);
            lblUserInfo.Location = new Point(18, 50);
            lblUserInfo.Name = "lblUserInfo";
            lblUserInfo.Size = new Size(420, 23);
            lblUserInfo.TabIndex = 1;
            lblUserInfo.Text = "Angemeldet als: -";
            // 
            // lblUserUuid
            // 
            lblUserUuid.Font = new Font("Segoe UI", 9f);
            lblUserUuid.ForeColor = Color.FromArgb(71, 85, 105);
            lblUserUuid.Location = new Point(18, 75);
            lblUserUuid.Name = "lblUserUuid";
            lblUserUuid.Size = new Size(420, 20);
            lblUserUuid.TabIndex = 2;
            lblUserUuid.Text = "UUID: -";
            // 
            // lblAccountToken
            // 
            lblAccountToken.Font = new Font("Segoe UI", 9f);
            lblAccountToken.ForeColor = Color.FromArgb(71, 85, 105);
            lblAccountToken.Location = new Point(18, 100);
            lblAccountToken.Name = "lblAccountToken";
            lblAccountToken.Size = new Size(420, 20);
            lblAccountToken.TabIndex = 3;
            lblAccountToken.Text = "Autologin-Token: -";
            // 
            // btnLogout
            // 
            btnLogout.BackColor = Color.Transparent;
            btnLogout.BaseColor = Color.FromArgb(239, 68, 68);
            btnLogout.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            btnLogout.Location = new Point(18, 130);
            btnLogout.Name = "btnLogout";
            btnLogout.Rounded = false;
            btnLogout.Size = new Size(130, 32);
            btnLogout.TabIndex = 4;
            btnLogout.Text = "Abmelden";
            btnLogout.TextColor = Color.White;
            // 
            // panelGame
            // 
            panelGame.BackColor = Color.White;
            panelGame.Controls.Add(lblGameHeader);
            panelGame.Controls.Add(lblGameDir);
            panelGame.Controls.Add(txtGameDir);
            panelGame.Controls.Add(btnBrowseGameDir);
            panelGame.Controls.Add(lblInstancePathInfo);
            panelGame.Controls.Add(lblJavaPathCaption);
            panelGame.Controls.Add(lblJavaPathValue);
            panelGame.EdgeColor = Color.FromArgb(237, 242, 246);
            panelGame.Location = new Point(500, 80);
            panelGame.Name = "panelGame";
            panelGame.Padding = new System.Windows.Forms.Padding(16);
            panelGame.Size = new Size(460, 180);
            panelGame.SmoothingType = SmoothingMode.HighQuality;
            panelGame.TabIndex = 2;
            // 
            // lblGameHeader
            // 
            lblGameHeader.BackColor = Color.Transparent;
            lblGameHeader.Font = new Font("Segoe UI Semibold", 12f, FontStyle.Bold);
            lblGameHeader.ForeColor = Color.FromArgb(30, 64, 175);
            lblGameHeader.Location = new Point(0, 0);
            lblGameHeader.Name = "lblGameHeader";
            lblGameHeader.Size = new Size(300, 30);
            lblGameHeader.TabIndex = 0;
            lblGameHeader.Text = "Minecraft-Ordner & Java";
            lblGameHeader.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblGameDir
            // 
            lblGameDir.Font = new Font("Segoe UI", 10f);
            lblGameDir.ForeColor = Color.FromArgb(15, 23, 42);
            lblGameDir.Location = new Point(18, 45);
            lblGameDir.Name = "lblGameDir";
            lblGameDir.Size = new Size(140, 23);
            lblGameDir.TabIndex = 1;
            lblGameDir.Text = "Installationspfad:";
            // 
            // txtGameDir
            // 
            txtGameDir.BackColor = Color.WhiteSmoke;
            txtGameDir.Font = new Font("Segoe UI", 9f);
            txtGameDir.Location = new Point(20, 70);
            txtGameDir.Name = "txtGameDir";
            txtGameDir.ReadOnly = true;
            txtGameDir.Size = new Size(330, 23);
            txtGameDir.TabIndex = 2;
            // 
            // btnBrowseGameDir
            // 
            btnBrowseGameDir.BackColor = Color.Transparent;
            btnBrowseGameDir.BaseColor = Color.FromArgb(59, 130, 246);
            btnBrowseGameDir.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            btnBrowseGameDir.Location = new Point(360, 70);
            btnBrowseGameDir.Name = "btnBrowseGameDir";
            btnBrowseGameDir.Rounded = false;
            btnBrowseGameDir.Size = new Size(80, 25);
            btnBrowseGameDir.TabIndex = 3;
            btnBrowseGameDir.Text = "Ändern";
            btnBrowseGameDir.TextColor = Color.White;
            // 
            // lblInstancePathInfo
            // 
            lblInstancePathInfo.Font = new Font("Segoe UI", 8.5f);
            lblInstancePathInfo.ForeColor = Color.FromArgb(71, 85, 105);
            lblInstancePathInfo.Location = new Point(20, 98);
            lblInstancePathInfo.Name = "lblInstancePathInfo";
            lblInstancePathInfo.Size = new Size(420, 30);
            lblInstancePathInfo.TabIndex = 4;
            lblInstancePathInfo.Text = "Standard:  %appdata%/QuameTro/.blacklight";
            // 
            // lblJavaPathCaption
            // 
            lblJavaPathCaption.Font = new Font("Segoe UI", 10f);
            lblJavaPathCaption.ForeColor = Color.FromArgb(15, 23, 42);
            lblJavaPathCaption.Location = new Point(18, 130);
            lblJavaPathCaption.Name = "lblJavaPathCaption";
            lblJavaPathCaption.Size = new Size(81, 23);
            lblJavaPathCaption.TabIndex = 5;
            lblJavaPathCaption.Text = "Java 8 Pfad:";
            // 
            // lblJavaPathValue
            // 
            lblJavaPathValue.Font = new Font("Segoe UI", 9f);
            lblJavaPathValue.ForeColor = Color.FromArgb(71, 85, 105);
            lblJavaPathValue.Location = new Point(105, 132);
            lblJavaPathValue.Name = "lblJavaPathValue";
            lblJavaPathValue.Size = new Size(335, 23);
            lblJavaPathValue.TabIndex = 6;
            lblJavaPathValue.Text = "Automatisch erkannt";
            // 
            // panelRam
            // 
            panelRam.BackColor = Color.White;
            panelRam.Controls.Add(lblRamHeader);
            panelRam.Controls.Add(lblRamInfo);
            panelRam.Controls.Add(sliderRam);
            panelRam.Controls.Add(lblRamMin);
            panelRam.Controls.Add(lblRamMax);
            panelRam.Controls.Add(lblRamValue);
            panelRam.Controls.Add(btnRamAuto);
            panelRam.EdgeColor = Color.FromArgb(237, 242, 246);
            panelRam.Location = new Point(20, 280);
            panelRam.Name = "panelRam";
            panelRam.Padding = new System.Windows.Forms.Padding(16);
            panelRam.Size = new Size(460, 190);
            panelRam.SmoothingType = SmoothingMode.HighQuality;
            panelRam.TabIndex = 3;
            // 
            // lblRamHeader
            // 
            lblRamHeader.BackColor = Color.Transparent;
            lblRamHeader.Font = new Font("Segoe UI Semibold", 12f, FontStyle.Bold);
            lblRamHeader.ForeColor = Color.FromArgb(30, 64, 175);
            lblRamHeader.Location = new Point(0, 0);
            lblRamHeader.Name = "lblRamHeader";
            lblRamHeader.Size = new Size(300, 30);
            lblRamHeader.TabIndex = 0;
            lblRamHeader.Text = "Speicher (RAM)";
            lblRamHeader.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblRamInfo
            // 
            lblRamInfo.Font = new Font("Segoe UI", 10f);
            lblRamInfo.ForeColor = Color.FromArgb(15, 23, 42);
            lblRamInfo.Location = new Point(18, 45);
            lblRamInfo.Name = "lblRamInfo";
            lblRamInfo.Size = new Size(260, 23);
            lblRamInfo.TabIndex = 1;
            lblRamInfo.Text = "Zugewiesener RAM für Minecraft:";
            // 
            // sliderRam
            // 
            sliderRam.Location = new Point(20, 75);
            sliderRam.Maximum = 16;
            sliderRam.Minimum = 2;
            sliderRam.Name = "sliderRam";
            sliderRam.Size = new Size(320, 45);
            sliderRam.TabIndex = 2;
            sliderRam.Value = 4;
            // 
            // lblRamMin
            // 
            lblRamMin.Font = new Font("Segoe UI", 8.5f);
            lblRamMin.ForeColor = Color.FromArgb(71, 85, 105);
            lblRamMin.Location = new Point(20, 105);
            lblRamMin.Name = "lblRamMin";
            lblRamMin.Size = new Size(60, 18);
            lblRamMin.TabIndex = 3;
            lblRamMin.Text = "2 GB";
            // 
            // lblRamMax
            // 
            lblRamMax.Font = new Font("Segoe UI", 8.5f);
            lblRamMax.ForeColor = Color.FromArgb(71, 85, 105);
            lblRamMax.Location = new Point(280, 105);
            lblRamMax.Name = "lblRamMax";
            lblRamMax.Size = new Size(60, 18);
            lblRamMax.TabIndex = 4;
            lblRamMax.Text = "16 GB";
            lblRamMax.TextAlign = ContentAlignment.TopRight;
            // 
            // lblRamValue
            // 
            lblRamValue.Font = new Font("Segoe UI Semibold", 10f, FontStyle.Bold);
            lblRamValue.ForeColor = Color.FromArgb(15, 23, 42);
            lblRamValue.Location = new Point(350, 75);
            lblRamValue.Name = "lblRamValue";
            lblRamValue.Size = new Size(90, 23);
            lblRamValue.TabIndex = 5;
            lblRamValue.Text = "4 GB";
            lblRamValue.TextAlign = ContentAlignment.MiddleRight;
            // 
            // btnRamAuto
            // 
            btnRamAuto.BackColor = Color.Transparent;
            btnRamAuto.BaseColor = Color.FromArgb(59, 130, 246);
            btnRamAuto.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            btnRamAuto.Location = new Point(280, 135);
            btnRamAuto.Name = "btnRamAuto";
            btnRamAuto.Rounded = false;
            btnRamAuto.Size = new Size(160, 30);
            btnRamAuto.TabIndex = 6;
            btnRamAuto.Text = "Optimal einstellen";
            btnRamAuto.TextColor = Color.White;
            // 
            // panelLauncher
            // 
            panelLauncher.BackColor = Color.White;
            panelLauncher.Controls.Add(lblLauncherHeader);
            panelLauncher.Controls.Add(lblDiscordRpc);
            panelLauncher.Controls.Add(toggleDiscordRpc);
            panelLauncher.Controls.Add(lblAutoUpdate);
            panelLauncher.Controls.Add(toggleAutoUpdate);
            panelLauncher.Controls.Add(lblQuickStart);
            panelLauncher.Controls.Add(toggleQuickStart);
            panelLauncher.Controls.Add(lblTheme);
            panelLauncher.Controls.Add(cbTheme);
            panelLauncher.Controls.Add(lblLogLevel);
            panelLauncher.Controls.Add(cbLogLevel);
            panelLauncher.EdgeColor = Color.FromArgb(237, 242, 246);
            panelLauncher.Location = new Point(500, 280);
            panelLauncher.Name = "panelLauncher";
            panelLauncher.Padding = new System.Windows.Forms.Padding(16);
            panelLauncher.Size = new Size(460, 190);
            panelLauncher.SmoothingType = SmoothingMode.HighQuality;
            panelLauncher.TabIndex = 4;
            // 
            // lblLauncherHeader
            // 
            lblLauncherHeader.BackColor = Color.Transparent;
            lblLauncherHeader.Font = new Font("Segoe UI Semibold", 12f, FontStyle.Bold);
            lblLauncherHeader.ForeColor = Color.FromArgb(30, 64, 175);
            lblLauncherHeader.Location = new Point(0, 0);
            lblLauncherHeader.Name = "lblLauncherHeader";
            lblLauncherHeader.Size = new Size(300, 30);
            lblLauncherHeader.TabIndex = 0;
            lblLauncherHeader.Text = "Launcher-Einstellungen";
            lblLauncherHeader.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDiscordRpc
            // 
            lblDiscordRpc.Font = new Font("Segoe UI", 10f);
            lblDiscordRpc.ForeColor = Color.FromArgb(15, 23, 42);
            lblDiscordRpc.Location = new Point(18, 45);
            lblDiscordRpc.Name = "lblDiscordRpc";
            lblDiscordRpc.Size = new Size(210, 23);
            lblDiscordRpc.TabIndex = 1;
            lblDiscordRpc.Text = "Discord Rich Presence:";
            // 
            // toggleDiscordRpc
            // 
            toggleDiscordRpc.Location = new Point(230, 45);
            toggleDiscordRpc.Name = "toggleDiscordRpc";
            toggleDiscordRpc.Size = new Size(50, 20);
            toggleDiscordRpc.TabIndex = 2;
            toggleDiscordRpc.Text = " ";
            toggleDiscordRpc.UseSelectable = true;
            // 
            // lblAutoUpdate
            // 
            lblAutoUpdate.Font = new Font("Segoe UI", 10f);
            lblAutoUpdate.ForeColor = Color.FromArgb(15, 23, 42);
            lblAutoUpdate.Location = new Point(18, 75);
            lblAutoUpdate.Name = "lblAutoUpdate";
            lblAutoUpdate.Size = new Size(210, 23);
            lblAutoUpdate.TabIndex = 3;
            lblAutoUpdate.Text = "Automatische Updates:";
            // 
            // toggleAutoUpdate
            // 
            toggleAutoUpdate.Location = new Point(230, 75);
            toggleAutoUpdate.Name = "toggleAutoUpdate";
            toggleAutoUpdate.Size = new Size(50, 20);
            toggleAutoUpdate.TabIndex = 4;
            toggleAutoUpdate.Text = " ";
            toggleAutoUpdate.UseSelectable = true;
            // 
            // lblQuickStart
            // 
            lblQuickStart.Font = new Font("Segoe UI", 10f);
            lblQuickStart.ForeColor = Color.FromArgb(15, 23, 42);
            lblQuickStart.Location = new Point(18, 105);
            lblQuickStart.Name = "lblQuickStart";
            lblQuickStart.Size = new Size(210, 23);
            lblQuickStart.TabIndex = 5;
            lblQuickStart.Text = "Schnellstart:";
            // 
            // toggleQuickStart
            // 
            toggleQuickStart.Location = new Point(230, 105);
            toggleQuickStart.Name = "toggleQuickStart";
            toggleQuickStart.Size = new Size(50, 20);
            toggleQuickStart.TabIndex = 6;
            toggleQuickStart.Text = " ";
            toggleQuickStart.UseSelectable = true;
            // 
            // lblTheme
            // 
            lblTheme.Font = new Font("Segoe UI", 10f);
            lblTheme.ForeColor = Color.FromArgb(15, 23, 42);
            lblTheme.Location = new Point(18, 135);
            lblTheme.Name = "lblTheme";
            lblTheme.Size = new Size(100, 23);
            lblTheme.TabIndex = 7;
            lblTheme.Text = "Theme:";
            // 
            // cbTheme
            // 
            cbTheme.DropDownStyle = ComboBoxStyle.DropDownList;
            cbTheme.Enabled = false;
            cbTheme.Font = new Font("Segoe UI", 9f);
            cbTheme.Items.AddRange(new object[] { "Hell (fest)", "Dunkel (WIP)" });
            cbTheme.Location = new Point(120, 135);
            cbTheme.Name = "cbTheme";
            cbTheme.Size = new Size(140, 23);
            cbTheme.TabIndex = 8;
            // 
            // lblLogLevel
            // 
            lblLogLevel.Font = new Font("Segoe UI", 10f);
            lblLogLevel.ForeColor = Color.FromArgb(15, 23, 42);
            lblLogLevel.Location = new Point(280, 45);
            lblLogLevel.Name = "lblLogLevel";
            lblLogLevel.Size = new Size(80, 23);
            lblLogLevel.TabIndex = 9;
            lblLogLevel.Text = "Log-Level:";
            // 
            // cbLogLevel
            // 
            cbLogLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            cbLogLevel.Font = new Font("Segoe UI", 9f);
            cbLogLevel.Items.AddRange(new object[] { "Error", "Warning", "Info", "Debug" });
            cbLogLevel.Location = new Point(360, 45);
            cbLogLevel.Name = "cbLogLevel";
            cbLogLevel.Size = new Size(80, 23);
            cbLogLevel.TabIndex = 10;
            // 
            // panelModpack
            // 
            panelModpack.BackColor = Color.White;
            panelModpack.Controls.Add(lblModpackHeader);
            panelModpack.Controls.Add(lblModpackVersionInfo);
            panelModpack.Controls.Add(lblModpackLastSync);
            panelModpack.Controls.Add(btnModpackSync);
            panelModpack.Controls.Add(btnModpackRepair);
            panelModpack.EdgeColor = Color.FromArgb(237, 242, 246);
            panelModpack.Location = new Point(20, 480);
            panelModpack.Name = "panelModpack";
            panelModpack.Padding = new System.Windows.Forms.Padding(16);
            panelModpack.Size = new Size(940, 90);
            panelModpack.SmoothingType = SmoothingMode.HighQuality;
            panelModpack.TabIndex = 5;
            // 
            // lblModpackHeader
            // 
            lblModpackHeader.BackColor = Color.Transparent;
            lblModpackHeader.Font = new Font("Segoe UI Semibold", 12f, FontStyle.Bold);
            lblModpackHeader.ForeColor = Color.FromArgb(30, 64, 175);
            lblModpackHeader.Location = new Point(0, 0);
            lblModpackHeader.Name = "lblModpackHeader";
            lblModpackHeader.Size = new Size(300, 30);
            lblModpackHeader.TabIndex = 0;
            lblModpackHeader.Text = "Modpack und Dateien";
            lblModpackHeader.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblModpackVersionInfo
            // 
            lblModpackVersionInfo.Font = new Font("Segoe UI", 9.5f);
            lblModpackVersionInfo.ForeColor = Color.FromArgb(15, 23, 42);
            lblModpackVersionInfo.Location = new Point(18, 40);
            lblModpackVersionInfo.Name = "lblModpackVersionInfo";
            lblModpackVersionInfo.Size = new Size(400, 20);
            lblModpackVersionInfo.TabIndex = 1;
            lblModpackVersionInfo.Text = "Modpack-Version: -";
            // 
            // lblModpackLastSync
            // 
            lblModpackLastSync.Font = new Font("Segoe UI", 9f);
            lblModpackLastSync.ForeColor = Color.FromArgb(71, 85, 105);
            lblModpackLastSync.Location = new Point(18, 60);
            lblModpackLastSync.Name = "lblModpackLastSync";
            lblModpackLastSync.Size = new Size(400, 20);
            lblModpackLastSync.TabIndex = 2;
            lblModpackLastSync.Text = "Letzte Synchronisation: -";
            // 
            // btnModpackSync
            // 
            btnModpackSync.BackColor = Color.Transparent;
            btnModpackSync.BaseColor = Color.FromArgb(59, 130, 246);
            btnModpackSync.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            btnModpackSync.Location = new Point(520, 40);
            btnModpackSync.Name = "btnModpackSync";
            btnModpackSync.Rounded = false;
            btnModpackSync.Size = new Size(190, 30);
            btnModpackSync.TabIndex = 3;
            btnModpackSync.Text = "Modpack synchronisieren";
            btnModpackSync.TextColor = Color.White;
            // 
            // btnModpackRepair
            // 
            btnModpackRepair.BackColor = Color.Transparent;
            btnModpackRepair.BaseColor = Color.FromArgb(30, 64, 175);
            btnModpackRepair.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            btnModpackRepair.Location = new Point(730, 40);
            btnModpackRepair.Name = "btnModpackRepair";
            btnModpackRepair.Rounded = false;
            btnModpackRepair.Size = new Size(190, 30);
            btnModpackRepair.TabIndex = 4;
            btnModpackRepair.Text = "Dateien prüfen / reparieren";
            btnModpackRepair.TextColor = Color.White;
            // 
            // panelSave
            // 
            panelSave.BackColor = Color.Transparent;
            panelSave.Controls.Add(lblSaveHint);
            panelSave.Controls.Add(btnSave);
            panelSave.EdgeColor = Color.FromArgb(32, 41, 50);
            panelSave.Location = new Point(20, 580);
            panelSave.Name = "panelSave";
            panelSave.Padding = new System.Windows.Forms.Padding(10);
            panelSave.Size = new Size(940, 80);
            panelSave.SmoothingType = SmoothingMode.HighQuality;
            panelSave.TabIndex = 6;
            // 
            // lblSaveHint
            // 
            lblSaveHint.Font = new Font("Segoe UI", 9f);
            lblSaveHint.ForeColor = Color.FromArgb(71, 85, 105);
            lblSaveHint.Location = new Point(20, 30);
            lblSaveHint.Name = "lblSaveHint";
            lblSaveHint.Size = new Size(500, 20);
            lblSaveHint.TabIndex = 1;
            lblSaveHint.Text = "Änderungen werden erst nach dem Speichern übernommen.";
            // 
            // btnSave
            // 
            btnSave.BackColor = Color.Transparent;
            btnSave.BaseColor = Color.FromArgb(16, 185, 129);
            btnSave.Font = new Font("Segoe UI", 12f, FontStyle.Bold);
            btnSave.Location = new Point(720, 20);
            btnSave.Name = "btnSave";
            btnSave.Rounded = false;
            btnSave.Size = new Size(200, 40);
            btnSave.TabIndex = 0;
            btnSave.Text = "Speichern";
            btnSave.TextColor = Color.White;
            // 
            // SettingsPage
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(237, 242, 246);
            Controls.Add(lblHeader);
            Controls.Add(panelAccount);
            Controls.Add(panelGame);
            Controls.Add(panelRam);
            Controls.Add(panelLauncher);
            Controls.Add(panelModpack);
            Controls.Add(panelSave);
            Name = "SettingsPage";
            Size = new Size(990, 696);
            panelAccount.ResumeLayout(false);
            panelGame.ResumeLayout(false);
            panelGame.PerformLayout();
            panelRam.ResumeLayout(false);
            panelRam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)sliderRam).EndInit();
            panelLauncher.ResumeLayout(false);
            panelModpack.ResumeLayout(false);
            panelSave.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
