/*
 * Acts as the single object the UI talks to. It owns one instance each of the auth, update, mod
 * sync, game and self-update services, created along with it, and forwards calls to them
 * unchanged. InitializeAsync runs once and only logs whether the API answers. The other methods do
 * not check IsInitialized, so nothing enforces calling it first. ForcedLogout lets code holding
 * the core tell its subscribers that the session has ended.
 */
using QuameTro.Launcher.Core.Auth;
using QuameTro.Launcher.Core.Game;
using QuameTro.Launcher.Core.ModSync;
using QuameTro.Launcher.Core.Settings;
using QuameTro.Launcher.Core.Update;
using QuameTro.Launcher.Core.Utils;
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace QuameTro.Launcher.Core
{
    public class LauncherCore
    {
        // --------------------------------------------------------------
        // Dienste
        // --------------------------------------------------------------
        public AuthService Auth { get; } = new AuthService();
        public UpdateService Updates { get; } = new UpdateService();
        public ModSyncService ModSync { get; } = new ModSyncService();
        public GameService Game { get; } = new GameService();
        public LauncherSelfUpdater SelfUpdater { get; } = new LauncherSelfUpdater();

        /// <summary>
        /// Set only at the end of InitializeAsync, whether or not the API check succeeded.
        /// </summary>
        public bool IsInitialized { get; private set; }

        // --------------------------------------------------------------
        // Initialisierung
        // --------------------------------------------------------------
        public async Task InitializeAsync()
        {
            // Repeat calls return at once, without another health check.
            if (IsInitialized)
                return;

            Logger.Log("Launcher Initialisierung gestartet...");

            try
            {
                // API erreichbar?
                var api = SettingsManager.Current.ApiBaseUrl + "versioncheck.php";

                using var http = new HttpClient();
                // The response is neither read nor checked for its status. PostAsync throws only
                // on failures such as DNS, connection or timeout errors, so any HTTP answer, even
                // an error status, leads to the OK log line.
                await http.PostAsync(api, new StringContent("{}", Encoding.UTF8, "application/json"));

                Logger.Log("API-Healthcheck OK.");
            }
            catch (Exception ex)
            {
                // The failure is only logged; initialization still completes.
                Logger.Log("API-Healthcheck fehlgeschlagen: " + ex.Message);
            }

            IsInitialized = true;
            Logger.Log("Launcher Initialisierung abgeschlossen.");
        }

        // --------------------------------------------------------------
        // AUTH – Weiterleitungen
        // --------------------------------------------------------------
        public Task<(bool Success, string? ErrorMessage)> LoginAsync(string username, string password, bool remember)
            => Auth.LoginAsync(username, password, remember);

        public Task<(bool Success, string? ErrorMessage)> RegisterAsync(string username, string email, string password, bool remember)
            => Auth.RegisterAsync(username, email, password, remember);

        public void Logout() => Auth.Logout();

        // --------------------------------------------------------------
        // UPDATES
        // --------------------------------------------------------------
        public Task<Update.UpdateCheckResult> CheckForUpdatesAsync()
            => Updates.CheckAsync();

        public Task<bool> HasUpdatesAsync()
            => Updates.NeedsUpdateAsync();

        public Task<bool> UpdateLauncherAsync()
            => SelfUpdater.UpdateIfNeededAsync();

        // --------------------------------------------------------------
        // MODSYNC
        // --------------------------------------------------------------
        public Task<ModSyncResult> SyncModsAsync(IProgress<(string, double)>? progress = null)
            => ModSync.SyncAsync(progress);

        // --------------------------------------------------------------
        // GAME – Minecraft starten
        // --------------------------------------------------------------
        public Task<Process?> LaunchGameAsync()
            => Game.LaunchGameAsync();

        /// <summary>
        /// TriggerForcedLogout raises this synchronously on the caller's thread; with no
        /// subscribers the call does nothing.
        /// </summary>
        public event Action? ForcedLogout;
        public void TriggerForcedLogout() => ForcedLogout?.Invoke();
    }
}
