/*
 * Runs one mod pack sync: loads the manifest from the configured URL, lets FileSyncService bring
 * the game directory in line with it, then stores the manifest version and sync time in the
 * settings and saves them. One static HttpClient serves both the manifest loader and the download
 * service.
 */
using QuameTro.Launcher.Core.Services;
using QuameTro.Launcher.Core.Settings;
using QuameTro.Launcher.Core.Utils;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace QuameTro.Launcher.Core.ModSync
{
    public class ModSyncService
    {
        private static readonly HttpClient Http = new HttpClient();

        /// <summary>
        /// Manifest laden, Dateien abgleichen und die neue Modpack-Version merken.
        /// </summary>
        public async Task<ModSyncResult> SyncAsync(IProgress<(string, double)>? progress = null)
        {
            var settings = SettingsManager.Current;
            // Normalizing first trims ManifestUrl before it is requested.
            settings.NormalizeUrls();

            // A null manifest stops the sync before any file is touched.
            var manifest = await new ManifestLoader(Http).LoadAsync(settings.ManifestUrl)
                           ?? throw new InvalidOperationException("Manifest ist leer.");

            var sync = new FileSyncService(
                new LauncherPaths(settings.GameDirectory),
                new LauncherConfig(),
                new DownloadService(Http),
                new HashService());

            var result = await sync.SyncAsync(manifest, progress);

            // Reached only after the file sync returns, so if it throws, the previously stored
            // version stays.
            settings.ModpackVersion = manifest.ModpackVersion;
            settings.LastModpackSync = DateTime.Now;
            SettingsManager.Save();

            Logger.Log($"Modpack-Sync {manifest.ModpackVersion}: {result.Downloaded.Count} neu, {result.Updated.Count} aktualisiert, {result.Deleted.Count} entfernt.");

            return new ModSyncResult
            {
                DownloadedMods = result.Downloaded,
                UpdatedMods = result.Updated,
                RemovedMods = result.Deleted
            };
        }
    }
}
