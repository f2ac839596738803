/*
 * Tests the update check, mod synchronisation, manifest loading, launcher self-update and mod list
 * against what the fixture's API server serves, partly through LauncherCore and partly through the
 * lower-level services and the modpack page. The assertions expect a freshly reset state to be
 * older than the server, and expect a served modpack of four files, among them mods/core.jar with
 * the content core and config/core.cfg with the content cfg.
 */
using QuameTro.Launcher.Core;
using QuameTro.Launcher.Core.Api;
using QuameTro.Launcher.Core.Models;
using QuameTro.Launcher.Core.Services;
using QuameTro.Launcher.Core.Settings;
using QuameTro.Launcher.Core.Update;
using FontAwesome.Sharp;
using QuameTro.Launcher.UI;
using QuameTro.Launcher.UI.Components;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace QuameTro.Launcher.Tests
{
    [Collection("Launcher")]
    public class ModpackTests
    {
        private readonly LauncherFixture _env;
        private readonly LauncherSettings _settings;

        public ModpackTests(LauncherFixture env)
        {
            _env = env;
            _settings = env.Reset();
        }

        [Fact]
        public async Task Update_check_reports_what_is_newer_on_the_server()
        {
            var core = new LauncherCore();

            // Fresh settings are expected to see both a modpack and a launcher update, with the
            // launcher update marked as required.
            var outdated = await core.CheckForUpdatesAsync();
            Assert.True(outdated.ModpackUpdateAvailable);
            Assert.True(outdated.LauncherUpdateAvailable);
            Assert.True(outdated.LauncherUpdateRequired);

            // With the local versions set to the modpack version a sync records (2.0.0) and the
            // launcher version the server offers (1.0.1), HasUpdatesAsync must return false, so
            // equal versions count as up to date.
            _settings.ModpackVersion = "2.0.0";
            _settings.LauncherVersion = "1.0.1";
            Assert.False(await core.HasUpdatesAsync());
        }

        [Fact]
        public async Task Sync_downloads_then_repairs_changed_and_removes_stray_files()
        {
            var core = new LauncherCore();
            string game = _settings.GameDirectory;

            // The first sync downloads all four files into the game directory and records version
            // 2.0.0 and the time of the sync.
            var first = await core.SyncModsAsync();
            Assert.Equal(4, first.DownloadedMods.Count);
            Assert.Equal("core", File.ReadAllText(Path.Combine(game, "mods", "core.jar")));
            Assert.Equal("2.0.0", _settings.ModpackVersion);
            Assert.NotNull(_settings.LastModpackSync);

            // One synced file is then damaged, and two unknown files are added: one under mods and
            // one at the top level of the game directory.
            File.WriteAllText(Path.Combine(game, "mods", "core.jar"), "beschädigt");
            File.WriteAllText(Path.Combine(game, "mods", "fremd.jar"), "x");
            File.WriteAllText(Path.Combine(game, "notiz.txt"), "x");

            // The second sync must download nothing new and fetch again only the file whose
            // content changed. It must also delete both unknown files, wherever they are. Paths
            // are reported relative to the game directory with forward slashes, and RemovedMods is
            // sorted first because its order is not part of the expectation.
            var second = await core.SyncModsAsync();

            Assert.Empty(second.DownloadedMods);
            Assert.Equal(new[] { "mods/core.jar" }, second.UpdatedMods);
            Assert.Equal(new[] { "mods/fremd.jar", "notiz.txt" }, second.RemovedMods.OrderBy(x => x));
            Assert.Equal("core", File.ReadAllText(Path.Combine(game, "mods", "core.jar")));
            Assert.False(File.Exists(Path.Combine(game, "notiz.txt")));
        }

        [Fact]
        public void Modpack_page_syncs_with_percent_progress_and_has_its_context_menu()
        {
            Ui.Run(() =>
            {
                using var main = new MainForm(new LauncherCore());
                main.Show();
                // The page is opened through the main form's Modpack button. The game directory is
                // deleted only after the page reports ready, so the sync has to download every
                // file again.
                Ui.Field<IconButton>(main, "btnModpack").PerformClick();
                var page = Ui.Field<ModpackPage>(main, "_modpackPage");
                Assert.True(Ui.Pump(() => page.Visible));
                var status = Ui.Field<Label>(page, "lblSyncStatus");
                var hash = Ui.Field<Label>(page, "lblLocalHash");
                var seen = new List<string>();
                // Every text lblSyncStatus takes is collected, because progress texts such as
                // "core.jar (100%)" are replaced by later ones and could not be checked
                // afterwards.
                status.TextChanged += (_, __) => seen.Add(status.Text);
                Assert.True(Ui.Pump(() => status.Text == "Status: Bereit."));
                if (Directory.Exists(_settings.GameDirectory)) Directory.Delete(_settings.GameDirectory, true);

                // btnSync is reached through the type name ModpackPage, not through the page
                // instance; the play tests reach the buttons in the same way.
                ModpackPage.btnSync.PerformClick();

                Assert.True(Ui.Pump(() => seen.Contains("Fertig: 4 neu, 0 aktualisiert, 0 entfernt.")), string.Join(" | ", seen));
                Assert.True(Ui.Pump(() => hash.Text == "Hash-Status: OK (4/4)"), hash.Text);
                Assert.True(Ui.Pump(() => seen.Contains("Status: core.jar (100%)")), string.Join(" | ", seen));
                var list = Ui.Field<ListBox>(page, "listFiles");
                // The file list must use ctxFileList as its context menu, and the synced core.jar
                // must appear with the [OK] prefix.
                Assert.Same(Ui.Field<ContextMenuStrip>(page, "ctxFileList"), list.ContextMenuStrip);
                Assert.Contains(list.Items.Cast<object>(), i => i.ToString().StartsWith("[OK] mods/core.jar"));
                main.Hide();
            });
        }

        [Fact]
        public async Task A_file_that_changes_after_the_manifest_fails_the_hash_check()
        {
            using var http = new HttpClient();
            var manifest = await new ManifestLoader(http).LoadAsync(_settings.ManifestUrl);
            string served = Path.Combine(_env.Config.ModpackDir, "config", "core.cfg");
            // FileSyncService is built directly so that SyncAsync can be given the manifest that
            // was loaded before the served file changed.
            var sync = new FileSyncService(new LauncherPaths(_settings.GameDirectory), new LauncherConfig(),
                new DownloadService(http), new HashService());

            // The served copy no longer matches the manifest, so SyncAsync must throw an
            // IOException that names the file's relative path. The finally block writes cfg back
            // so that later tests see the served modpack unchanged.
            File.WriteAllText(served, "anders");
            try
            {
                var ex = await Assert.ThrowsAsync<IOException>(() => sync.SyncAsync(manifest!));
                Assert.Contains("config/core.cfg", ex.Message);
            }
            finally
            {
                File.WriteAllText(served, "cfg");
            }
        }

        [Fact]
        public async Task Sync_without_manifest_url_fails()
        {
            _settings.ManifestUrl = "";

            // With an empty ManifestUrl, SyncModsAsync is expected to fail with ArgumentException.
            await Assert.ThrowsAsync<ArgumentException>(() => new LauncherCore().SyncModsAsync());
        }

        [Fact]
        public async Task Manifest_download_stops_when_cancelled()
        {
            using var http = new HttpClient();
            // The token is already cancelled when passed. ThrowsAnyAsync also accepts subclasses
            // such as TaskCanceledException, so either kind of cancellation passes.
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() =>
                new ManifestLoader(http).LoadAsync(_env.Api.BaseUrl + "manifest.json", new System.Threading.CancellationToken(true)));
        }

        [Fact]
        public async Task Launcher_update_is_offered_only_when_newer()
        {
            // The server offers 1.0.1 at the shown path. With the local launcher at that same
            // version, UpdateIfNeededAsync must return false.
            var info = await new LauncherUpdateApiClient().GetLauncherUpdateAsync();
            Assert.Equal("1.0.1", info.Version);
            Assert.Equal("/launcher/QuameTro.Launcher.exe", info.DownloadPath);

            _settings.LauncherVersion = "1.0.1";
            Assert.False(await new LauncherSelfUpdater().UpdateIfNeededAsync());
        }

        [Fact]
        public async Task Mod_list_names_the_served_mods()
        {
            // A single entry, core.jar, is expected even though a sync fetches four files. Its
            // size of 4 is the byte length of its content, core.
            var result = await new ModApiClient().GetModListAsync();

            Assert.True(result.Success);
            var mod = Assert.Single(result.Data!);
            Assert.Equal("core.jar", mod.Name);
            Assert.Equal(4, mod.Size);
        }
    }
}
