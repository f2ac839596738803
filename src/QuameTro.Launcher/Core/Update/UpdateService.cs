/*
 * Asks the version API whether launcher or mod pack updates exist for the locally stored versions
 * and copies the three flags into an UpdateCheckResult; a missing or failed reply throws instead
 * of returning.
 */
using QuameTro.Launcher.Core.Api;
using QuameTro.Launcher.Core.Settings;
using System;
using System.Threading.Tasks;

namespace QuameTro.Launcher.Core.Update
{
    public class UpdateService
    {
        private readonly VersionApiClient _api = new VersionApiClient();

        /// <summary>
        /// Fragt versioncheck.php mit den lokalen Versionen ab.
        /// </summary>
        public async Task<UpdateCheckResult> CheckAsync()
        {
            var s = SettingsManager.Current;
            var result = await _api.GetVersionInfoAsync(s.LauncherVersion, s.ModpackVersion ?? "0.0.0");

            if (result == null || !result.Success || result.Data == null)
                throw new Exception(result?.Message ?? "Versionsprüfung fehlgeschlagen.");

            return new UpdateCheckResult
            {
                LauncherUpdateAvailable = result.Data.LauncherUpdateAvailable,
                LauncherUpdateRequired = result.Data.LauncherUpdateRequired,
                ModpackUpdateAvailable = result.Data.ModpackUpdateAvailable
            };
        }

        public async Task<bool> NeedsUpdateAsync()
        {
            var r = await CheckAsync();
            // True when either Available flag is set.
            return r.LauncherUpdateAvailable || r.ModpackUpdateAvailable;
        }
    }
}
