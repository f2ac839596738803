/*
 * Updates the launcher itself: asks the update API for the latest version, downloads the new
 * executable when it is newer and starts the external updater that swaps it in. The new version is
 * written to the settings before that handover and put back if starting the updater throws.
 */
using QuameTro.Launcher.Core.Api;
using QuameTro.Launcher.Core.Services;
using QuameTro.Launcher.Core.Settings;
using QuameTro.Launcher.Core.Utils;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace QuameTro.Launcher.Core.Update
{
    public class LauncherSelfUpdater
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly LauncherUpdateApiClient _api = new LauncherUpdateApiClient();

        /// <summary>
        /// Lädt einen neueren Launcher und ersetzt den laufenden. true = Launcher wird ersetzt.
        /// </summary>
        public async Task<bool> UpdateIfNeededAsync()
        {
            var s = SettingsManager.Current;
            var info = await _api.GetLauncherUpdateAsync();

            // The server version must parse; a local version that does not parse counts as older,
            // e.g. local abc with server 1.2.0 updates, while 1.2.0 against 1.2.0 returns false.
            if (info == null || !Version.TryParse(info.Version, out var latest) ||
                (Version.TryParse(s.LauncherVersion, out var local) && latest <= local))
                return false;

            Logger.Log($"Launcher-Update {s.LauncherVersion} -> {info.Version}");

            var updater = new LauncherUpdateService(new LauncherConfig(), new DownloadService(Http));
            string newExe = await updater.DownloadLauncherUpdateAsync(info.DownloadPath);

            string oldVersion = s.LauncherVersion;
            s.LauncherVersion = info.Version;
            SettingsManager.Save();

            try
            {
                updater.StartExternalUpdater(newExe);
            }
            catch
            {
                // Tausch gescheitert: alte Version merken, damit das Update erneut angeboten wird
                s.LauncherVersion = oldVersion;
                SettingsManager.Save();
                // The exception still reaches the caller after the rollback.
                throw;
            }
            return true;
        }
    }
}
