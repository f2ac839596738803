/*
 * Thin facade over one AuthManager: every call and result is passed through unchanged, except that
 * the returned tuples lose their Success and ErrorMessage element names.
 */
using QuameTro.Launcher.Core.Api;
using QuameTro.Launcher.Core.Models;
using QuameTro.Launcher.Core.Settings;
using QuameTro.Launcher.Core.Utils;
using System;

namespace QuameTro.Launcher.Core.Auth
{
    public class AuthService
    {
        /// <summary>
        /// Each AuthService owns its own AuthManager, but the session lives in
        /// SettingsManager.Current, so separate instances see the same login state.
        /// </summary>
        private readonly AuthManager _manager = new AuthManager();

        public bool IsLoggedIn => _manager.IsLoggedIn;

        public async System.Threading.Tasks.Task<(bool, string)> LoginAsync(string username, string password, bool remember)
        {
            return await _manager.LoginAsync(username, password, remember);
        }

        public async System.Threading.Tasks.Task<(bool, string)> RegisterAsync(string username, string email, string password, bool remember)
        {
            return await _manager.RegisterAsync(username, email, password, remember);
        }

        public void Logout()
        {
            _manager.Logout();
        }
    }
}
