/*
 * Runs login and registration against the auth API and keeps the resulting session in the shared
 * settings. Both flows turn every exception, and every unsuccessful or empty server result, into a
 * (false, message) tuple instead of throwing. On success Apply stores the token, the remember flag
 * and the user data, then saves settings at once. IsLoggedIn and Logout work only on the stored
 * token, with no server call, so a session lasts until Logout clears it.
 */
using QuameTro.Launcher.Core.Api;
using QuameTro.Launcher.Core.Models;
using QuameTro.Launcher.Core.Settings;
using QuameTro.Launcher.Core.Utils;
using System;
using System.Threading.Tasks;

namespace QuameTro.Launcher.Core.Auth
{
    public class AuthManager
    {
        private readonly AuthApiClient _api = new AuthApiClient();

        /// <summary>
        /// True for any non-blank stored token; the token is not checked against the server here.
        /// </summary>
        public bool IsLoggedIn =>
            !string.IsNullOrWhiteSpace(SettingsManager.Current.AuthToken);

        /// <summary>
        /// Versucht einen Login gegen den Server.
        /// </summary>
        public async Task<(bool Success, string ErrorMessage)> LoginAsync(
            string username,
            string password,
            bool remember)
        {
            Logger.Log($"Login-Versuch für Benutzer '{username}'");

            ApiResult<AuthResponse> result;
            // Exception details go only to the log; the user always gets a fixed text here.
            try
            {
                result = await _api.LoginAsync(username, password);
            }
            catch (Exception ex)
            {
                // z. B. Timeout / Netzwerkfehler
                Logger.Log($"Login-Exception: {ex.Message}");
                return (false, "Fehler bei der Anmeldung. Bitte später erneut versuchen.");
            }

            // Counts as success only if the response parsed, reports Success and carries Data; the
            // server's own Message is shown when present, otherwise a fixed fallback text.
            if (result == null || !result.Success || result.Data == null)
            {
                Logger.Log($"Login fehlgeschlagen für '{username}': {result?.Message ?? "Unbekannter Fehler"}");
                return (false, result?.Message ?? "Fehler bei der Anmeldung.");
            }

            Apply(result.Data, remember);
            Logger.Log($"Login erfolgreich für '{username}'");
            return (true, null);
        }

        /// <summary>
        /// Versucht eine Registrierung gegen den Server.
        /// </summary>
        public async Task<(bool Success, string ErrorMessage)> RegisterAsync(
            string username,
            string email,
            string password,
            bool remember)
        {
            Logger.Log($"Registrierungs-Versuch für Benutzer '{username}'");

            ApiResult<AuthResponse> result;
            try
            {
                result = await _api.RegisterAsync(username, email, password);
            }
            catch (Exception ex)
            {
                Logger.Log($"Register-Exception: {ex.Message}");
                return (false, "Fehler bei der Registrierung. Bitte später erneut versuchen.");
            }

            if (result == null || !result.Success || result.Data == null)
            {
                Logger.Log($"Registrierung fehlgeschlagen für '{username}': {result?.Message ?? "Unbekannter Fehler"}");
                return (false, result?.Message ?? "Fehler bei der Registrierung.");
            }

            Apply(result.Data, remember);
            Logger.Log($"Registrierung erfolgreich für '{username}'");
            return (true, null);
        }

        /// <summary>
        /// Overwrites the token and replaces the whole user record with a fresh object built from
        /// the response's user fields, then persists through SettingsManager.Save.
        /// </summary>
        private static void Apply(AuthResponse auth, bool remember)
        {
            var s = SettingsManager.Current;

            s.AuthToken = auth.Token;
            s.RememberMe = remember;
            s.User = new UserSettings
            {
                Username = auth.User.Username,
                Uuid = auth.User.Uuid,
                Email = auth.User.Email
            };

            SettingsManager.Save();
        }
        /// <summary>
        /// Clears token and user but leaves RememberMe unchanged; IsLoggedIn turns false at once.
        /// The log line reads the username before it is cleared.
        /// </summary>
        public void Logout()
        {
            var s = SettingsManager.Current;
            Logger.Log($"Logout von '{s.User?.Username}'");

            s.AuthToken = null;
            s.User = null;

            SettingsManager.Save();
        }
    }
}
