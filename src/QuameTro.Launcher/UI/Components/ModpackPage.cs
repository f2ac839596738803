/*
 * Builds a modpack management page that compares a downloaded manifest with the files on disk,
 * runs sync or repair through the launcher core, and shows the end of the launcher log. Outside
 * the designer, the constructor wires the events and starts one async load: core initialisation,
 * then the summary, then the file list, then the log preview. The manifest comes through one
 * static HttpClient and is cached for 30 seconds; the summary always bypasses that cache and the
 * file list reuses it. _syncCts doubles as a "sync running" flag, and while it is set the
 * sync-related buttons here and on SettingsPage and PlayPage stay disabled. File rows are built
 * off the UI thread into _allFileItems, and the filter combo and diff checkbox rebuild the visible
 * list from that store.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using QuameTro.Launcher.Core;
using QuameTro.Launcher.Core.ModSync;
using QuameTro.Launcher.Core.Services;
using QuameTro.Launcher.Core.Settings;
using QuameTro.Launcher.Core.Utils;

namespace QuameTro.Launcher.UI.Components;

public class ModpackPage : UserControl
{
    // Ein einziger HttpClient für alle ModpackPage-Requests
    private static readonly HttpClient _http = new HttpClient();

    private readonly LauncherCore _core;
    /// <summary>
    /// Unfiltered result of the last successful scan. ApplyFileListFilterAndRender only reads from
    /// here, so changing a filter never touches the disk again.
    /// </summary>
    private readonly List<FileListItem> _allFileItems = new();

    /// <summary>
    /// Set from just after RunSyncAsync's guard until the end of its finally block; the guard
    /// treats non-null as "sync already running".
    /// </summary>
    private CancellationTokenSource? _syncCts;
    /// <summary>
    /// Last fetched manifest together with _manifestCacheTime, its local fetch time;
    /// GetManifestAsync returns this object while it is under 30 seconds old.
    /// </summary>
    private Core.Models.ManifestRoot? _manifestCache;
    private DateTime _manifestCacheTime;

    /// <summary>
    /// Row under the cursor at the last right click. ListFiles_MouseDown sets it before the menu
    /// opens, and the three menu handlers read it.
    /// </summary>
    private FileListItem? _contextMenuFileItem;

    private const int LogPreviewLines = 150;

    private System.ComponentModel.IContainer? components = null;
    private ReaLTaiizor.Controls.Panel panelHeader;
    private ReaLTaiizor.Controls.BigLabel lblHeader;
    private ReaLTaiizor.Controls.Panel panelLocalInfo;
    private ReaLTaiizor.Controls.BigLabel lblLocalHeader;
    private System.Windows.Forms.Label lblLocalVersion;
    private System.Windows.Forms.Label lblLocalHash;
    private System.Windows.Forms.Label lblLocalSize;
    private ReaLTaiizor.Controls.Panel panelServerInfo;
    private ReaLTaiizor.Controls.BigLabel lblServerHeader;
    private System.Windows.Forms.Label lblServerVersion;
    private System.Windows.Forms.Label lblServerFiles;
    private System.Windows.Forms.Label lblServerUpdated;
    private ReaLTaiizor.Controls.Panel panelSync;
    private ReaLTaiizor.Controls.BigLabel lblSyncHeader;
    private System.Windows.Forms.Label lblSyncStatus;
    private ReaLTaiizor.Controls.PoisonProgressBar progressSync;
    private ReaLTaiizor.Controls.Panel panelFileList;
    private ReaLTaiizor.Controls.BigLabel lblFileListHeader;
    private System.Windows.Forms.ComboBox comboFilter;
    private System.Windows.Forms.CheckBox chkDiffOnly;
    private System.Windows.Forms.ListBox listFiles;
    private ReaLTaiizor.Controls.ForeverButton btnRefreshFiles;
    private ReaLTaiizor.Controls.BigLabel lblLogHeader;
    private System.Windows.Forms.TextBox txtLogPreview;
    private System.Windows.Forms.ContextMenuStrip ctxFileList;
    private System.Windows.Forms.ToolStripMenuItem miOpenFolder;
    private System.Windows.Forms.ToolStripMenuItem miDeleteFile;
    private System.Windows.Forms.ToolStripMenuItem miRepairFile;
    /// <summary>
    /// These buttons are static, so they can be reached without a page instance; every
    /// InitializeComponent call replaces them with the newest page's buttons.
    /// </summary>
    public static ReaLTaiizor.Controls.ForeverButton btnSync;
    public static ReaLTaiizor.Controls.ForeverButton btnRepair;

    public ModpackPage(LauncherCore core)
    {
        _core = core;

        InitializeComponent();

        // Event wiring, owner draw and the background load, which needs _core and disk access, run
        // only at runtime and not on the design surface.
        if (!DesignMode)
        {
            HookEvents();
            ConfigureListBoxOwnerDraw();

            // The task is discarded; LoadInitialAsync catches and logs its own exceptions, so
            // failures still reach the log and the status label.
            _ = LoadInitialAsync();
        }
    }

    #region Event-Setup

    private void HookEvents()
    {
        // Async lambdas on Click run as async void; RunSyncAsync catches errors from its body
        // itself and reports them in a message box.
        btnSync.Click += async (_, _) => await RunSyncAsync(repairMode: false);
        btnRepair.Click += async (_, _) => await RunSyncAsync(repairMode: true);
        btnRefreshFiles.Click += async (_, _) => await RefreshFileListAsync();

        // Both filter inputs only re-render from _allFileItems; neither one rescans files.
        comboFilter.SelectedIndexChanged += (_, _) => ApplyFileListFilterAndRender();
        chkDiffOnly.CheckedChanged += (_, _) => ApplyFileListFilterAndRender();

        listFiles.MouseDown += ListFiles_MouseDown;
        listFiles.ContextMenuStrip = ctxFileList;

        miOpenFolder.Click += MiOpenFolder_Click;
        miDeleteFile.Click += MiDeleteFile_Click;
        miRepairFile.Click += MiRepairFile_Click;
    }

    private void ConfigureListBoxOwnerDraw()
    {
        // Fixed owner draw with height 18 overrides the designer's ItemHeight of 15 and sends all
        // painting to ListFiles_DrawItem, which colours each row by status.
        listFiles.DrawMode = DrawMode.OwnerDrawFixed;
        listFiles.ItemHeight = 18;
        listFiles.DrawItem += ListFiles_DrawItem;
    }

    protected override void OnHandleDestroyed(EventArgs e)
    {
        try
        {
            // Cancels a running sync when the page's handle goes away. The catch absorbs
            // ObjectDisposedException, which Cancel or Dispose throw on a source that has already
            // been disposed.
            _syncCts?.Cancel();
            _syncCts?.Dispose();
        }
        catch
        {
            // egal
        }

        _syncCts = null;

        base.OnHandleDestroyed(e);
    }

    #endregion

    #region Initialladen & Refresh

    /// <summary>
    /// The order matters. The core is initialised before settings are read. The combo gets index 0
    /// before any render, because the filter switch reads SelectedIndex. The summary's forced fetch
    /// fills the cache, so the file list's unforced request a moment later reuses that manifest
    /// instead of downloading it again.
    /// </summary>
    private async Task LoadInitialAsync()
    {
        try
        {
            lblSyncStatus.Text = "Status: Initialisiere...";
            progressSync.Value = 0;

            await _core.InitializeAsync();

            // This fires SelectedIndexChanged, which renders the still empty _allFileItems as
            // "Keine Dateien." until the scan below replaces it.
            comboFilter.SelectedIndex = 0;

            await LoadSummaryAsync();
            await RefreshFileListAsync();
            LoadLogPreview();

            lblSyncStatus.Text = "Status: Bereit.";
        }
        catch (Exception ex)
        {
            Logger.Log("ModpackPage Init Error: " + ex);
            lblSyncStatus.Text = "Status: Fehler bei Initialisierung.";
            txtLogPreview.Text = "Fehler bei Initialisierung. Details im Log.";
        }
    }

    /// <summary>
    /// The local version comes straight from settings. Everything else comes from a forced manifest
    /// fetch followed by a full hash pass. Any failure in either step replaces the server and hash
    /// labels with error placeholders, so a stale value is never left on screen.
    /// </summary>
    private async Task LoadSummaryAsync()
    {
        var settings = SettingsManager.Current;
        // This runs before GetManifestAsync reads ManifestUrl from the same settings object.
        settings.NormalizeUrls();

        lblLocalVersion.Text = $"Version: {settings.ModpackVersion}";

        // Server-Manifest laden
        try
        {
            lblServerVersion.Text = "Modpack-Version: wird geladen...";
            lblServerFiles.Text = "Dateien: wird geladen...";
            lblServerUpdated.Text = "Zuletzt aktualisiert: wird geladen...";

            var manifest = await GetManifestAsync(forceRefresh: true);

            lblServerVersion.Text = $"Modpack-Version: {manifest.ModpackVersion}";
            lblServerFiles.Text = $"Dateien: {manifest.Files.Count}";
            lblServerUpdated.Text = $"Zuletzt aktualisiert: {manifest.Generated.ToLocalTime():dd.MM.yyyy HH:mm}";

            await UpdateLocalStatusAsync(manifest);
        }
        catch (Exception ex)
        {
            Logger.Log("ModpackPage LoadSummary Fehler: " + ex);
            lblServerVersion.Text = "Modpack-Version: Fehler";
            lblServerFiles.Text = "-";
            lblServerUpdated.Text = "-";
            lblLocalHash.Text = "Hash-Status: Fehler";
            lblLocalSize.Text = "Größe: unbekannt";
        }
    }

    /// <summary>
    /// Throws InvalidOperationException when ManifestUrl is blank, and each caller's catch turns
    /// that into error text. When not forced, a manifest fetched 12 s ago is returned as it is. At
    /// 30 s or more, or when forced, a new download replaces both the cache and its timestamp.
    /// </summary>
    private async Task<Core.Models.ManifestRoot> GetManifestAsync(bool forceRefresh = false)
    {
        var settings = SettingsManager.Current;
        if (string.IsNullOrWhiteSpace(settings.ManifestUrl))
            throw new InvalidOperationException("Manifest-URL fehlt in den Settings.");

        if (!forceRefresh && _manifestCache != null)
        {
            var age = (DateTime.Now - _manifestCacheTime).TotalSeconds;
            if (age < 30) // 30s Cache
                return _manifestCache;
        }

        var loader = new ManifestLoader(_http);
        var manifest = await loader.LoadAsync(settings.ManifestUrl);
        _manifestCache = manifest;
        _manifestCacheTime = DateTime.Now;
        return _manifestCache;
    }

    /// <summary>
    /// Hashes every manifest entry on a thread-pool thread. Each entry is counted exactly once:
    /// missing when no file exists, mismatch when VerifyFile returns false or anything throws,
    /// otherwise ok. serverBytes sums the declared size of every entry, while localBytes counts
    /// only files that exist.
    /// </summary>
    private async Task UpdateLocalStatusAsync(Core.Models.ManifestRoot manifest)
    {
        var settings = SettingsManager.Current;
        var paths = new LauncherPaths(settings.GameDirectory);
        var hashService = new HashService();

        lblLocalHash.Text = "Hash-Status: prüfe...";
        lblLocalSize.Text = "Größe: wird berechnet...";

        // The await resumes on the UI thread, so the labels below are set from the deconstructed
        // tuple without marshalling.
        var (okCount, missingCount, mismatchCount, localBytes, serverBytes) = await Task.Run(() =>
        {
            var okCount = 0;
            var missingCount = 0;
            var mismatchCount = 0;
            long localBytes = 0;
            long serverBytes = 0;

            foreach (var f in manifest.Files)
            {
                serverBytes += f.Size;

                var localPath = paths.GetLocalPathForManifestEntry(f.Path);
                if (!File.Exists(localPath))
                {
                    missingCount++;
                    continue;
                }

                // A file that is locked or unreadable counts as a mismatch instead of ending the
                // whole pass; its length may already be in localBytes if the error came from
                // VerifyFile.
                try
                {
                    var fi = new FileInfo(localPath);
                    localBytes += fi.Length;

                    var hashOk = hashService.VerifyFile(localPath, f.Sha256);
                    if (hashOk)
                        okCount++;
                    else
                        mismatchCount++;
                }
                catch
                {
                    mismatchCount++;
                }
            }

            return (okCount, missingCount, mismatchCount, localBytes, serverBytes);
        });

        // UI
        if (manifest.Files.Count == 0)
        {
            lblLocalHash.Text = "Hash-Status: kein Manifest.";
        }
        else if (missingCount == 0 && mismatchCount == 0)
        {
            lblLocalHash.Text = $"Hash-Status: OK ({okCount}/{manifest.Files.Count})";
        }
        else
        {
            lblLocalHash.Text =
                $"Hash-Status: {okCount} OK, {missingCount} fehlen, {mismatchCount} fehlerhaft";
        }

        // Bytes become MiB through two divisions by 1024: 52,428,800 bytes gives 50.0.
        var localMb = localBytes / 1024.0 / 1024.0;
        var serverMb = serverBytes / 1024.0 / 1024.0;
        lblLocalSize.Text = $"Größe: {localMb:F1} / {serverMb:F1} MiB";
    }

    #endregion

    #region Sync / Repair

    /// <summary>
    /// Both modes call the same _core.SyncModsAsync; repairMode only changes the starting status
    /// text. After a success, the summary, the file list and the log preview are reloaded. The
    /// finally block always resets the bar, re-enables the buttons and clears _syncCts, so the next
    /// click can start a new run.
    /// </summary>
    private async Task RunSyncAsync(bool repairMode)
    {
        // Re-entrancy guard. A second click while a sync is awaiting returns silently, because the
        // field stays set until the finally block.
        if (_syncCts != null)
        {
            // Schon ein Sync läuft
            return;
        }

        _syncCts = new CancellationTokenSource();

        try
        {
            SetSyncUiEnabled(false);
            progressSync.Value = 0;
            lblSyncStatus.Text = repairMode
                ? "Status: Reparatur läuft..."
                : "Status: Synchronisation läuft...";

            // Progress<T> is created on the UI thread and posts each report back to it, so labels
            // can be set directly. The try absorbs errors from controls that are already gone. The
            // percent is rounded and clamped into the bar's range: 100.4 becomes 100, and so does
            // 101 when Maximum is 100.
            var progress = new Progress<(string file, double percent)>(p =>
            {
                try
                {
                    var fileName = Path.GetFileName(p.file);
                    lblSyncStatus.Text = $"Status: {fileName} ({p.percent:0}%)";

                    var percentInt = (int)Math.Round(p.percent);
                    if (percentInt < progressSync.Minimum)
                        percentInt = progressSync.Minimum;
                    if (percentInt > progressSync.Maximum)
                        percentInt = progressSync.Maximum;

                    progressSync.Value = percentInt;
                }
                catch
                {
                    // UI close etc.
                }
            });

            // The counts of the result's downloaded, updated and removed lists make up the finish
            // message.
            var result = await _core.SyncModsAsync(progress);

            lblSyncStatus.Text =
                $"Fertig: {result.DownloadedMods.Count} neu, {result.UpdatedMods.Count} aktualisiert, {result.RemovedMods.Count} entfernt.";

            // These reloads sit inside the try, so a failure here is also reported as a sync
            // error.
            await LoadSummaryAsync();
            await RefreshFileListAsync();
            LoadLogPreview();
        }
        catch (Exception ex)
        {
            Logger.Log("Modpack Sync Fehler: " + ex);
            lblSyncStatus.Text = "Status: Sync-Fehler.";

            MessageBox.Show(
                this,
                "Fehler beim Modpack-Sync:\n\n" + ex.Message,
                "Modpack-Sync",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }
        finally
        {
            try
            {
                progressSync.Value = 0;
            }
            catch
            {
                // ignore
            }

            // Placed in finally so the buttons return after success and after failure alike.
            SetSyncUiEnabled(true);

            try
            {
                _syncCts!.Cancel();
                _syncCts!.Dispose();
            }
            catch
            {
            }

            _syncCts = null;
        }
    }

    /// <summary>
    /// Toggles this page's buttons together with the static play, check and sync buttons on
    /// PlayPage and SettingsPage, so none of those actions can start elsewhere while a sync runs.
    /// </summary>
    private void SetSyncUiEnabled(bool enabled)
    {
        btnRefreshFiles.Enabled = enabled;
        SettingsPage.btnModpackSync.Enabled = enabled;
        SettingsPage.btnModpackRepair.Enabled = enabled;
        PlayPage.btnPlay.Enabled = enabled;
        PlayPage.btnRepairSync.Enabled = enabled;
        PlayPage.btnCheckModpack.Enabled = enabled;
        btnRepair.Enabled = enabled;
        btnSync.Enabled = enabled;
    }

    #endregion

    #region Dateiliste laden & anzeigen

    /// <summary>
    /// Shows a placeholder, gets the manifest, possibly from the cache, and scans on a background
    /// thread. Only the swap into _allFileItems and the render happen back on the UI thread. If
    /// anything throws, the list shows an error text, but _allFileItems keeps the previous scan, so
    /// the next filter change shows old rows again.
    /// </summary>
    private async Task RefreshFileListAsync()
    {
        btnRefreshFiles.Enabled = false;
        listFiles.Items.Clear();
        listFiles.Items.Add("Lade Dateiliste...");

        try
        {
            var manifest = await GetManifestAsync(forceRefresh: false);
            var settings = SettingsManager.Current;
            var paths = new LauncherPaths(settings.GameDirectory);
            var hashService = new HashService();

            // The background loop iterates this list copy instead of the collection of the
            // manifest object held in the cache.
            var manifestFiles = manifest.Files.ToList();

            // Heavy-Work im Hintergrund
            var items = await Task.Run(() =>
            {
                var list = new List<FileListItem>();

                // Erst: Dateien aus Manifest (OK/FEHLT/FEHLERHAFT)
                foreach (var f in manifestFiles)
                {
                    var localPath = paths.GetLocalPathForManifestEntry(f.Path);
                    string status;
                    if (!File.Exists(localPath))
                    {
                        status = "FEHLT";
                    }
                    else if (!hashService.VerifyFile(localPath, f.Sha256))
                    {
                        status = "FEHLERHAFT";
                    }
                    else
                    {
                        status = "OK";
                    }

                    list.Add(new FileListItem
                    {
                        ManifestPath = f.Path,
                        LocalPath = localPath,
                        Status = status,
                        Category = GetCategoryFromPath(f.Path),
                        SizeMb = f.Size / 1024.0 / 1024.0,
                        IsExtra = false
                    });
                }

                // Dann: reine EXTRA-Dateien präsentieren (mods/ + config/, die nicht im Manifest sind)
                var manifestSet = new HashSet<string>(manifestFiles.Select(x => x.Path),
                    StringComparer.OrdinalIgnoreCase);

                // mods/
                if (Directory.Exists(paths.ModsDir))
                {
                    // Keys from GetRelativeManifestPath look like "mods/sub/a.jar" and are matched
                    // case-insensitively, so a manifest entry "Mods/A.jar" counts as present and
                    // is not listed as extra.
                    foreach (var filePath in Directory.GetFiles(paths.ModsDir, "*", SearchOption.AllDirectories))
                    {
                        var rel = GetRelativeManifestPath(paths.ModsDir, filePath, "mods");
                        if (!manifestSet.Contains(rel))
                        {
                            list.Add(new FileListItem
                            {
                                ManifestPath = rel,
                                LocalPath = filePath,
                                Status = "EXTRA",
                                Category = "Mod",
                                SizeMb = new FileInfo(filePath).Length / 1024.0 / 1024.0,
                                IsExtra = true
                            });
                        }
                    }
                }

                // config/
                if (Directory.Exists(paths.ConfigDir))
                {
                    foreach (var filePath in Directory.GetFiles(paths.ConfigDir, "*", SearchOption.AllDirectories))
                    {
                        var rel = GetRelativeManifestPath(paths.ConfigDir, filePath, "config");
                        if (!manifestSet.Contains(rel))
                        {
                            list.Add(new FileListItem
                            {
                                ManifestPath = rel,
                                LocalPath = filePath,
                                Status = "EXTRA",
                                Category = "Config",
                                SizeMb = new FileInfo(filePath).Length / 1024.0 / 1024.0,
                                IsExtra = true
                            });
                        }
                    }
                }

                // Reached only when the manifest is empty and no extras exist. The placeholder has
                // an empty LocalPath, which disables its context menu, and category Other, which
                // hides it under every filter except "Alle".
                if (list.Count == 0)
                {
                    list.Add(new FileListItem
                    {
                        ManifestPath = "Keine Dateien im Manifest.",
                        LocalPath = string.Empty,
                        Status = "-",
                        Category = "Other",
                        SizeMb = 0,
                        IsExtra = false
                    });
                }

                return list;
            });

            // Replaced only after the whole scan succeeded, so a failed scan never leaves a
            // partial list here.
            _allFileItems.Clear();
            _allFileItems.AddRange(items);

            ApplyFileListFilterAndRender();
        }
        catch (Exception ex)
        {
            Logger.Log("ModpackPage FileList Fehler: " + ex);
            listFiles.Items.Clear();
            listFiles.Items.Add("Fehler beim Laden der Dateiliste.");
        }
        finally
        {
            btnRefreshFiles.Enabled = true;
        }
    }

    /// <summary>
    /// A forward-slash prefix test: "mods/x.jar" gives Mod, "config/a.toml" gives Config, and
    /// "resourcepacks/b.zip", or any path written with backslashes, gives Other.
    /// </summary>
    private static string GetCategoryFromPath(string path)
    {
        if (path.StartsWith("mods/", StringComparison.OrdinalIgnoreCase))
            return "Mod";

        if (path.StartsWith("config/", StringComparison.OrdinalIgnoreCase))
            return "Config";

        return "Other";
    }

    /// <summary>
    /// fullPath must begin with rootDir, as paths from Directory.GetFiles(rootDir) do. Example:
    /// root C:\g\mods and file C:\g\mods\sub\a.jar give "sub\a.jar" after the cut and trim, then
    /// "mods/sub/a.jar" in manifest form.
    /// </summary>
    private static string GetRelativeManifestPath(string rootDir, string fullPath, string manifestPrefix)
    {
        var rel = fullPath.Substring(rootDir.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        return manifestPrefix + "/" + rel.Replace(Path.DirectorySeparatorChar, '/').Replace(Path.AltDirectorySeparatorChar, '/');
    }

    /// <summary>
    /// The category filter and the diff filter combine with AND: "Nur Mods" plus the checkbox shows
    /// mod rows that are FEHLT, FEHLERHAFT or EXTRA. Index 3 tests Status rather than Category.
    /// Empty results show a plain string row, which DrawItem paints in the default colour.
    /// </summary>
    private void ApplyFileListFilterAndRender()
    {
        listFiles.Items.Clear();

        if (_allFileItems.Count == 0)
        {
            listFiles.Items.Add("Keine Dateien.");
            return;
        }

        IEnumerable<FileListItem> filtered = _allFileItems;

        // Kategorie-Filter
        switch (comboFilter.SelectedIndex)
        {
            case 1: // Nur Mods
                filtered = filtered.Where(x => x.Category == "Mod");
                break;
            case 2: // Nur Configs
                filtered = filtered.Where(x => x.Category == "Config");
                break;
            case 3: // Nur Extras
                filtered = filtered.Where(x => x.Status == "EXTRA");
                break;
            default:
                break;
        }

        // Diff-Filter
        if (chkDiffOnly.Checked)
        {
            filtered = filtered.Where(x => x.Status == "FEHLT" || x.Status == "FEHLERHAFT" || x.Status == "EXTRA");
        }

        var list = filtered.ToList();
        if (list.Count == 0)
        {
            listFiles.Items.Add("Keine Dateien für diesen Filter.");
            return;
        }

        foreach (var f in list)
        {
            listFiles.Items.Add(f);
        }
    }

    /// <summary>
    /// Runs for each visible row. The bounds check covers the index -1 that owner-drawn list boxes
    /// can pass when they are empty. FileListItem rows get a colour per status, unknown statuses
    /// such as "-" get the default colour, and string placeholders are drawn as text.
    /// </summary>
    private void ListFiles_DrawItem(object? sender, DrawItemEventArgs e)
    {
        e.DrawBackground();

        if (e.Index < 0 || e.Index >= listFiles.Items.Count)
            return;

        var item = listFiles.Items[e.Index];
        string text;
        Color color;

        if (item is FileListItem fli)
        {
            text = fli.DisplayText;

            switch (fli.Status)
            {
                case "OK":
                    color = Color.FromArgb(22, 163, 74);
                    break;
                case "FEHLT":
                    color = Color.FromArgb(220, 38, 38);
                    break;
                case "FEHLERHAFT":
                    color = Color.FromArgb(234, 179, 8);
                    break;
                case "EXTRA":
                    color = Color.FromArgb(79, 70, 229);
                    break;
                default:
                    color = Color.FromArgb(31, 41, 55);
                    break;
            }
        }
        else
        {
            text = item?.ToString() ?? string.Empty;
            color = Color.FromArgb(31, 41, 55);
        }

        // A new brush per row, disposed right after drawing.
        using var brush = new SolidBrush(color);
        e.Graphics.DrawString(text, e.Font ?? listFiles.Font, brush, e.Bounds);

        e.DrawFocusRectangle();
    }

    /// <summary>
    /// A right click selects the row under the cursor, so the menu acts on what the user sees. Open
    /// and delete are enabled only if the file exists at click time. Repair stays enabled for
    /// missing files, since the sync it triggers can fetch them. Rows without a LocalPath clear the
    /// target, so every handler returns early.
    /// </summary>
    private void ListFiles_MouseDown(object? sender, MouseEventArgs e)
    {
        if (e.Button != MouseButtons.Right)
            return;

        var index = listFiles.IndexFromPoint(e.Location);
        if (index < 0 || index >= listFiles.Items.Count)
        {
            _contextMenuFileItem = null;
            return;
        }

        listFiles.SelectedIndex = index;

        if (listFiles.Items[index] is FileListItem fli && !string.IsNullOrEmpty(fli.LocalPath))
        {
            _contextMenuFileItem = fli;

            // Kontextmenü-Status
            miOpenFolder.Enabled = File.Exists(fli.LocalPath);
            miDeleteFile.Enabled = File.Exists(fli.LocalPath);
            miRepairFile.Enabled = true;
        }
        else
        {
            _contextMenuFileItem = null;
            miOpenFolder.Enabled = false;
            miDeleteFile.Enabled = false;
            miRepairFile.Enabled = false;
        }
    }

    private void MiOpenFolder_Click(object? sender, EventArgs e)
    {
        if (_contextMenuFileItem == null || string.IsNullOrEmpty(_contextMenuFileItem.LocalPath))
            return;

        try
        {
            if (!File.Exists(_contextMenuFileItem.LocalPath))
                return;

            // Explorer's /select switch with a quoted path opens the containing folder with the
            // file highlighted.
            Process.Start("explorer.exe", "/select,\"" + _contextMenuFileItem.LocalPath + "\"");
        }
        catch (Exception ex)
        {
            Logger.Log("OpenFolder Fehler: " + ex);
        }
    }

    /// <summary>
    /// An async void handler whose try covers the delete and the reload. After deletion a manifest
    /// file shows up as FEHLT, while an extra file drops out of the list.
    /// </summary>
    private async void MiDeleteFile_Click(object? sender, EventArgs e)
    {
        if (_contextMenuFileItem == null || string.IsNullOrEmpty(_contextMenuFileItem.LocalPath))
            return;

        try
        {
            var path = _contextMenuFileItem.LocalPath;
            if (!File.Exists(path))
                return;

            var confirm = MessageBox.Show(
                this,
                "Möchtest du diese Datei wirklich löschen?\n\n" + path,
                "Datei löschen",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);

            if (confirm != DialogResult.Yes)
                return;

            File.Delete(path);
            Logger.Log("Datei lokal gelöscht: " + path);

            await LoadSummaryAsync();
            await RefreshFileListAsync();
            LoadLogPreview();
        }
        catch (Exception ex)
        {
            Logger.Log("DeleteFile Fehler: " + ex);
            MessageBox.Show(
                this,
                "Fehler beim Löschen der Datei:\n\n" + ex.Message,
                "Fehler",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Deletes the local copy if it exists, then runs a full sync in repair mode and relies on that
    /// sync to download the file again. If a sync is already running, RunSyncAsync returns
    /// immediately, and the deleted file is only restored by a later sync.
    /// </summary>
    private async void MiRepairFile_Click(object? sender, EventArgs e)
    {
        if (_contextMenuFileItem == null)
            return;

        try
        {
            // Wir verlassen uns auf den generischen Sync.
            if (!string.IsNullOrEmpty(_contextMenuFileItem.LocalPath) && File.Exists(_contextMenuFileItem.LocalPath))
            {
                File.Delete(_contextMenuFileItem.LocalPath);
                Logger.Log("Datei für Reparatur gelöscht: " + _contextMenuFileItem.LocalPath);
            }

            await RunSyncAsync(repairMode: true);
        }
        catch (Exception ex)
        {
            Logger.Log("RepairFile Fehler: " + ex);
            MessageBox.Show(
                this,
                "Fehler beim Reparieren der Datei:\n\n" + ex.Message,
                "Fehler",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }
    }

    #endregion

    #region Log-Vorschau

    /// <summary>
    /// Reads the whole file at ApplicationData\QuameTro\launcher.log and keeps the last
    /// LogPreviewLines lines. A 40-line log gives start 0, so all of it is shown. A missing file,
    /// an empty file and a read error each get their own message.
    /// </summary>
    private void LoadLogPreview()
    {
        try
        {
            var logPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "QuameTro", "launcher.log");

            if (!File.Exists(logPath))
            {
                txtLogPreview.Text = "Keine Logdatei gefunden.";
                return;
            }

            var lines = File.ReadAllLines(logPath);
            if (lines.Length == 0)
            {
                txtLogPreview.Text = "Logdatei ist leer.";
                return;
            }

            var start = Math.Max(0, lines.Length - LogPreviewLines);

            txtLogPreview.Text = string.Join(Environment.NewLine, lines.Skip(start));
        }
        catch (Exception ex)
        {
            Logger.Log("LogPreview Fehler: " + ex);
            txtLogPreview.Text = "Fehler beim Laden des Logs.";
        }
    }

    #endregion

    #region Designer

    /// <summary>
    /// components holds the context menu; the child controls in Controls are disposed by the base
    /// UserControl.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Absolute positions on a 990x696 surface with AutoScaleMode None; layout stays suspended
    /// until every child control is configured and added.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        panelHeader = new ReaLTaiizor.Controls.Panel();
        lblHeader = new ReaLTaiizor.Controls.BigLabel();
        panelLocalInfo = new ReaLTaiizor.Controls.Panel();
        lblLocalHeader = new ReaLTaiizor.Controls.BigLabel();
        lblLocalVersion = new System.Windows.Forms.Label();
        lblLocalHash = new System.Windows.Forms.Label();
        lblLocalSize = new System.Windows.Forms.Label();
        panelServerInfo = new ReaLTaiizor.Controls.Panel();
        lblServerHeader = new ReaLTaiizor.Controls.BigLabel();
        lblServerVersion = new System.Windows.Forms.Label();
        lblServerFiles = new System.Windows.Forms.Label();
        lblServerUpdated = new System.Windows.Forms.Label();
        panelSync = new ReaLTaiizor.Controls.Panel();
        lblSyncHeader = new ReaLTaiizor.Controls.BigLabel();
        lblSyncStatus = new System.Windows.Forms.Label();
        progressSync = new ReaLTaiizor.Controls.PoisonProgressBar();
        btnSync = new ReaLTaiizor.Controls.ForeverButton();
        btnRepair = new ReaLTaiizor.Controls.ForeverButton();
        panelFileList = new ReaLTaiizor.Controls.Panel();
        lblFileListHeader = new ReaLTaiizor.Controls.BigLabel();
        comboFilter = new System.Windows.Forms.ComboBox();
        chkDiffOnly = new System.Windows.Forms.CheckBox();
        listFiles = new System.Windows.Forms.ListBox();
        ctxFileList = new System.Windows.Forms.ContextMenuStrip(components);
        miOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
        miDeleteFile = new System.Windows.Forms.ToolStripMenuItem();
        miRepairFile = new System.Windows.Forms.ToolStripMenuItem();
        btnRefreshFiles = new ReaLTaiizor.Controls.ForeverButton();
        lblLogHeader = new ReaLTaiizor.Controls.BigLabel();
        txtLogPreview = new System.Windows.Forms.TextBox();
        panelHeader.SuspendLayout();
        panelLocalInfo.SuspendLayout();
        panelServerInfo.SuspendLayout();
        panelSync.SuspendLayout();
        panelFileList.SuspendLayout();
        ctxFileList.SuspendLayout();
        SuspendLayout();
        // 
        // panelHeader
        // 
        panelHeader.BackColor = Color.White;
        panelHeader.Controls.Add(lblHeader);
        panelHeader.EdgeColor = Color.FromArgb(237, 242, 246);
        panelHeader.Location = new Point(20, 20);
        panelHeader.Name = "panelHeader";
        panelHeader.Padding = new Padding(16);
        panelHeader.Size = new Size(950, 70);
        panelHeader.SmoothingType = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        panelHeader.TabIndex = 1;
        // 
        // lblHeader
        // 
        lblHeader.BackColor = Color.Transparent;
        lblHeader.Font = new Font("Segoe UI", 20f, FontStyle.Bold);
        lblHeader.ForeColor = Color.FromArgb(30, 41, 59);
        lblHeader.Location = new Point(16, 8);
        lblHeader.Name = "lblHeader";
        lblHeader.Size = new Size(900, 50);
        lblHeader.TabIndex = 0;
        lblHeader.Text = "Modpack-Verwaltung";
        lblHeader.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // panelLocalInfo
        // 
        panelLocalInfo.BackColor = Color.White;
        panelLocalInfo.Controls.Add(lblLocalHeader);
        panelLocalInfo.Controls.Add(lblLocalVersion);
        panelLocalInfo.Controls.Add(lblLocalHash);
        panelLocalInfo.Controls.Add(lblLocalSize);
        panelLocalInfo.EdgeColor = Color.FromArgb(237, 242, 246);
        panelLocalInfo.Location = new Point(20, 110);
        panelLocalInfo.Name = "panelLocalInfo";
        panelLocalInfo.Padding = new Padding(16);
        panelLocalInfo.Size = new Size(300, 200);
        panelLocalInfo.SmoothingType = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        panelLocalInfo.TabIndex = 2;
        // 
        // lblLocalHeader
        // 
        lblLocalHeader.BackColor = Color.Transparent;
        lblLocalHeader.Font = new Font("Segoe UI Semibold", 12f, FontStyle.Bold);
        lblLocalHeader.ForeColor = Color.FromArgb(30, 64, 175);
        lblLocalHeader.Location = new Point(16, 12);
        lblLocalHeader.Name = "lblLocalHeader";
        lblLocalHeader.Size = new Size(250, 30);
        lblLocalHeader.TabIndex = 0;
        lblLocalHeader.Text = "Lokale Installation";
        // 
        // lblLocalVersion
        // 
        lblLocalVersion.AutoSize = true;
        lblLocalVersion.Font = new Font("Segoe UI", 10f);
        lblLocalVersion.ForeColor = Color.FromArgb(15, 23, 42);
        lblLocalVersion.Location = new Point(18, 50);
        lblLocalVersion.Name = "lblLocalVersion";
        lblLocalVersion.Size = new Size(127, 19);
        lblLocalVersion.TabIndex = 1;
        lblLocalVersion.Text = "Version: unbekannt";
        // 
        // lblLocalHash
        // 
        lblLocalHash.AutoSize = true;
        lblLocalHash.Font = new Font("Segoe UI", 9f);
        lblLocalHash.ForeColor = Color.FromArgb(71, 85, 105);
        lblLocalHash.Location = new Point(18, 80);
        lblLocalHash.Name = "lblLocalHash";
        lblLocalHash.Size = new Size(82, 15);
        lblLocalHash.TabIndex = 2;
        lblLocalHash.Text = "Hash-Status: -";
        // 
        // lblLocalSize
        // 
        lblLocalSize.AutoSize = true;
        lblLocalSize.Font = new Font("Segoe UI", 9f);
        lblLocalSize.ForeColor = Color.FromArgb(71, 85, 105);
        lblLocalSize.Location = new Point(18, 110);
        lblLocalSize.Name = "lblLocalSize";
        lblLocalSize.Size = new Size(50, 15);
        lblLocalSize.TabIndex = 3;
        lblLocalSize.Text = "Größe: -";
        // 
        // panelServerInfo
        // 
        panelServerInfo.BackColor = Color.White;
        panelServerInfo.Controls.Add(lblServerHeader);
        panelServerInfo.Controls.Add(lblServerVersion);
        panelServerInfo.Controls.Add(lblServerFiles);
        panelServerInfo.Controls.Add(lblServerUpdated);
        panelServerInfo.EdgeColor = Color.FromArgb(237, 242, 246);
        panelServerInfo.Location = new Point(340, 110);
        panelServerInfo.Name = "panelServerInfo";
        panelServerInfo.Padding = new Padding(16);
        panelServerInfo.Size = new Size(300, 200);
        panelServerInfo.SmoothingType = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        panelServerInfo.TabIndex = 3;
        // 
        // lblServerHeader
        // 
        lblServerHeader.BackColor = Color.Transparent;
        lblServerHeader.Font = new Font("Segoe UI Semibold", 12f, FontStyle.Bold);
        lblServerHeader.ForeColor = Color.FromArgb(30, 64, 175);
        lblServerHeader.Location = new Point(16, 12);
        lblServerHeader.Name = "lblServerHeader";
        lblServerHeader.Size = new Size(250, 30);
        lblServerHeader.TabIndex = 0;
        lblServerHeader.Text = "Server-Manifest";
        // 
        // lblServerVersion
        // 
        lblServerVersion.AutoSize = true;
        lblServerVersion.Font = new Font("Segoe UI", 10f);
        lblServerVersion.ForeColor = Color.FromArgb(15, 23, 42);
        lblServerVersion.Location = new Point(18, 50);
        lblServerVersion.Name = "lblServerVersion";
        lblServerVersion.Size = new Size(130, 19);
        lblServerVersion.TabIndex = 1;
        lblServerVersion.Text = "Modpack-Version: -";
        // 
        // lblServerFiles
        // 
        lblServerFiles.AutoSize = true;
        lblServerFiles.Font = new Font("Segoe UI", 9f);
        lblServerFiles.ForeColor = Color.FromArgb(71, 85, 105);
        lblServerFiles.Location = new Point(18, 80);
        lblServerFiles.Name = "lblServerFiles";
        lblServerFiles.Size = new Size(58, 15);
        lblServerFiles.TabIndex = 2;
        lblServerFiles.Text = "Dateien: -";
        // 
        // lblServerUpdated
        // 
        lblServerUpdated.AutoSize = true;
        lblServerUpdated.Font = new Font("Segoe UI", 9f);
        lblServerUpdated.ForeColor = Color.FromArgb(71, 85, 105);
        lblServerUpdated.Location = new Point(18, 110);
        lblServerUpdated.Name = "lblServerUpdated";
        lblServerUpdated.Size = new Size(114, 15);
        lblServerUpdated.TabIndex = 3;
        lblServerUpdated.Text = "Zuletzt aktualisiert: -";
        // 
        // panelSync
        // 
        panelSync.BackColor = Color.White;
        panelSync.Controls.Add(lblSyncHeader);
        panelSync.Controls.Add(lblSyncStatus);
        panelSync.Controls.Add(progressSync);
        panelSync.Controls.Add(btnSync);
        panelSync.Controls.Add(btnRepair);
        panelSync.EdgeColor = Color.FromArgb(237, 242, 246);
        panelSync.Location = new Point(660, 110);
        panelSync.Name = "panelSync";
        panelSync.Padding = new Padding(16);
        panelSync.Size = new Size(310, 200);
        panelSync.SmoothingType = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        panelSync.TabIndex = 4;
        // 
        // lblSyncHeader
        // 
        lblSyncHeader.BackColor = Color.Transparent;
        lblSyncHeader.Font = new Font("Segoe UI Semibold", 12f, FontStyle.Bold);
        lblSyncHeader.ForeColor = Color.FromArgb(30, 64, 175);
        lblSyncHeader.Location = new Point(16, 12);
        lblSyncHeader.Name = "lblSyncHeader";
        lblSyncHeader.Size = new Size(250, 30);
        lblSyncHeader.TabIndex = 0;
        lblSyncHeader.Text = "Synchronisation";
        // 
        // lblSyncStatus
        // 
        lblSyncStatus.AutoSize = true;
        lblSyncStatus.Font = new Font("Segoe UI", 9.5f);
        lblSyncStatus.ForeColor = Color.FromArgb(15, 23, 42);
        lblSyncStatus.Location = new Point(18, 55);
        lblSyncStatus.Name = "lblSyncStatus";
        lblSyncStatus.Size = new Size(55, 17);
        lblSyncStatus.TabIndex = 1;
        lblSyncStatus.Text = "Status: -";
        // 
        // progressSync
        // 
        progressSync.Location = new Point(18, 85);
        progressSync.Name = "progressSync";
        progressSync.Size = new Size(270, 20);
        progressSync.Step = 1;
        progressSync.TabIndex = 2;
        // 
        // btnSync
        // 
        btnSync.BackColor = Color.Transparent;
        btnSync.BaseColor = Color.FromArgb(16, 185, 129);
        btnSync.Font = new Font("Segoe UI", 10f, FontStyle.Bold);
        btnSync.Location = new Point(18, 115);
        btnSync.Name = "btnSync";
        btnSync.Rounded = false;
        btnSync.Size = new Size(270, 32);
        btnSync.TabIndex = 3;
        btnSync.Text = "Modpack synchronisieren";
        btnSync.TextColor = Color.White;
        // 
        // btnRepair
        // 
        btnRepair.BackColor = Color.Transparent;
        btnRepair.BaseColor = Color.FromArgb(30, 64, 175);
        btnRepair.Font = new Font("Segoe UI", 10f, FontStyle.Bold);
        btnRepair.Location = new Point(18, 155);
        btnRepair.Name = "btnRepair";
        btnRepair.Rounded = false;
        btnRepair.Size = new Size(270, 32);
        btnRepair.TabIndex = 4;
        btnRepair.Text = "Reparieren";
        btnRepair.TextColor = Color.White;
        // 
        // panelFileList
        // 
        panelFileList.BackColor = Color.White;
        panelFileList.Controls.Add(lblFileListHeader);
        panelFileList.Controls.Add(comboFilter);
        panelFileList.Controls.Add(chkDiffOnly);
        panelFileList.Controls.Add(listFiles);
        panelFileList.Controls.Add(btnRefreshFiles);
        panelFileList.Controls.Add(lblLogHeader);
        panelFileList.Controls.Add(txtLogPreview);
        panelFileList.EdgeColor = Color.FromArgb(237, 242, 246);
        panelFileList.Location = new Point(20, 330);
        panelFileList.Name = "panelFileList";
        panelFileList.Padding = new Padding(16);
        panelFileList.Size = new Size(950, 330);
        panelFileList.SmoothingType = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        panelFileList.TabIndex = 5;
        // 
        // lblFileListHeader
        // 
        lblFileListHeader.BackColor = Color.Transparent;
        lblFileListHeader.Font = new Font("Segoe UI Semibold", 12f, FontStyle.Bold);
        lblFileListHeader.ForeColor = Color.FromArgb(30, 64, 175);
        lblFileListHeader.Location = new Point(16, 12);
        lblFileListHeader.Name = "lblFileListHeader";
        lblFileListHeader.Size = new Size(300, 21);
        lblFileListHeader.TabIndex = 0;
        lblFileListHeader.Text = "Dateiliste (Mods / Configs)";
        // 
        // comboFilter
        // 
        comboFilter.DropDownStyle = ComboBoxStyle.DropDownList;
        comboFilter.Font = new Font("Segoe UI", 9f);
        comboFilter.Items.AddRange(new object[] { "Alle", "Nur Mods", "Nur Configs", "Nur Extras" });
        comboFilter.Location = new Point(20, 35);
        comboFilter.Name = "comboFilter";
        comboFilter.Size = new Size(150, 23);
        comboFilter.TabIndex = 1;
        // 
        // chkDiffOnly
        // 
        chkDiffOnly.AutoSize = true;
        chkDiffOnly.Font = new Font("Segoe UI", 9f);
        chkDiffOnly.ForeColor = Color.FromArgb(31, 41, 55);
        chkDiffOnly.Location = new Point(190, 36);
        chkDiffOnly.Name = "chkDiffOnly";
        chkDiffOnly.Size = new Size(159, 19);
        chkDiffOnly.TabIndex = 2;
        chkDiffOnly.Text = "Nur Abweichungen (Diff)";
        // 
        // listFiles
        // 
        listFiles.ContextMenuStrip = ctxFileList;
        listFiles.Font = new Font("Segoe UI", 9f);
        listFiles.ForeColor = Color.FromArgb(31, 41, 55);
        listFiles.ItemHeight = 15;
        listFiles.Location = new Point(20, 65);
        listFiles.Name = "listFiles";
        listFiles.Size = new Size(800, 184);
        listFiles.TabIndex = 3;
        // 
        // ctxFileList
        // 
        ctxFileList.Items.AddRange(new ToolStripItem[] { miOpenFolder, miDeleteFile, miRepairFile });
        ctxFileList.Name = "ctxFileList";
        ctxFileList.Size = new Size(250, 70);
        // 
        // miOpenFolder
        // 
        miOpenFolder.Name = "miOpenFolder";
        miOpenFolder.Size = new Size(249, 22);
        miOpenFolder.Text = "Im Explorer öffnen";
        // 
        // miDeleteFile
        // 
        miDeleteFile.Name = "miDeleteFile";
        miDeleteFile.Size = new Size(249, 22);
        miDeleteFile.Text = "Datei löschen (lokal)";
        // 
        // miRepairFile
        // 
        miRepairFile.Name = "miRepairFile";
        miRepairFile.Size = new Size(249, 22);
        miRepairFile.Text = "Datei neu herunterladen/ersetzen";
        // 
        // btnRefreshFiles
        // 
        btnRefreshFiles.BackColor = Color.Transparent;
        btnRefreshFiles.BaseColor = Color.FromArgb(59, 130, 246);
        btnRefreshFiles.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
        btnRefreshFiles.Location = new Point(830, 65);
        btnRefreshFiles.Name = "btnRefreshFiles";
        btnRefreshFiles.Rounded = false;
        btnRefreshFiles.Size = new Size(100, 30);
        btnRefreshFiles.TabIndex = 4;
        btnRefreshFiles.Text = "Neu laden";
        btnRefreshFiles.TextColor = Color.White;
        // 
        // lblLogHeader
        // 
        lblLogHeader.BackColor = Color.Transparent;
        lblLogHeader.Font = new Font("Segoe UI Semibold", 10f, FontStyle.Bold);
        lblLogHeader.ForeColor = Color.FromArgb(30, 64, 175);
        lblLogHeader.Location = new Point(18, 260);
        lblLogHeader.Name = "lblLogHeader";
        lblLogHeader.Size = new Size(300, 20);
        lblLogHeader.TabIndex = 5;
        lblLogHeader.Text = "Launcher-Log (letzte Einträge)";
        // 
        // txtLogPreview
        // 
        txtLogPreview.BorderStyle = BorderStyle.FixedSingle;
        txtLogPreview.Font = new Font("Consolas", 8.5f);
        txtLogPreview.ForeColor = Color.FromArgb(31, 41, 55);
        txtLogPreview.Location = new Point(20, 280);
        txtLogPreview.Multiline = true;
        txtLogPreview.Name = "txtLogPreview";
        txtLogPreview.ReadOnly = true;
        txtLogPreview.ScrollBars = ScrollBars.Vertical;
        txtLogPreview.Size = new Size(910, 40);
        txtLogPreview.TabIndex = 6;
        // 
        // ModpackPage
        // 
        AutoScaleMode = AutoScaleMode.None;
        BackColor = Color.FromArgb(237, 242, 246);
        Controls.Add(panelHeader);
        Controls.Add(panelLocalInfo);
        Controls.Add(panelServerInfo);
        Controls.Add(panelSync);
        Controls.Add(panelFileList);
        Name = "ModpackPage";
        Size = new Size(990, 696);
        panelHeader.ResumeLayout(false);
        panelLocalInfo.ResumeLayout(false);
        panelLocalInfo.PerformLayout();
        panelServerInfo.ResumeLayout(false);
        panelServerInfo.PerformLayout();
        panelSync.ResumeLayout(false);
        panelSync.PerformLayout();
        panelFileList.ResumeLayout(false);
        panelFileList.PerformLayout();
        ctxFileList.ResumeLayout(false);
        ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// One row per manifest entry or per extra disk file. Status is one of OK, FEHLT, FEHLERHAFT,
    /// EXTRA or the placeholder "-", and filtering and drawing compare these as plain strings.
    /// </summary>
    private class FileListItem
    {
        public string ManifestPath { get; set; } = string.Empty;
        public string LocalPath { get; set; } = string.Empty;
        public string Status { get; set; } = string.Empty;
        public string Category { get; set; } = "Other";
        public double SizeMb { get; set; }
        public bool IsExtra { get; set; }

        /// <summary>
        /// With F1 formatting, 2,621,440 bytes shows as "[OK] mods/a.jar (2.5 MiB)".
        /// </summary>
        public string DisplayText => $"[{Status}] {ManifestPath} ({SizeMb:F1} MiB)";

        /// <summary>
        /// Returns DisplayText, so default list text and item?.ToString() in DrawItem produce the
        /// same line.
        /// </summary>
        public override string ToString()
        {
            return DisplayText;
        }
    }
}
