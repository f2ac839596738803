/*
 * Fills the read-only account fields from the persisted launcher settings and keeps the auto-login
 * toggle in step with them. Each handler writes its change straight back through
 * SettingsManager.Save. Logout and session reset both clear the token, the user and the
 * remember-me flag, then raise OnLogoutRequest so the host can react. Only logout asks for
 * confirmation first and also calls the core's auth logout.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using ReaLTaiizor.Controls;
using QuameTro.Launcher.Core;
using QuameTro.Launcher.Core.Settings;
using QuameTro.Launcher.Core.Utils;

namespace QuameTro.Launcher.UI.Components
{
    public partial class AccountPage : UserControl
    {
        private readonly LauncherCore _core;

        public event Action OnLogoutRequest;

        public AccountPage(LauncherCore core)
        {
            _core = core;
            InitializeComponent();
            // The returned task is not awaited. If the core still needs initializing and that
            // await yields, the toggle is set only after the handlers below are attached, so that
            // assignment can itself run ToggleAutoLogin_CheckedChanged.
            InitializeAsync();

            btnLogout.Click += BtnLogout_Click;
            btnResetToken.Click += BtnResetToken_Click;
            btnChangePassword.Click += BtnChangePassword_Click;
            toggleAutoLogin.CheckedChanged += ToggleAutoLogin_CheckedChanged;
            btnDeleteAccount.Click += BtnDeleteAccount_Click;
        }

        /// <summary>
        /// Reads SettingsManager.Current on every access, so each handler works on whatever
        /// settings object is current at that moment.
        /// </summary>
        private LauncherSettings _settings => SettingsManager.Current;

        private async Task InitializeAsync()
        {
            try
            {
                if (!_core.IsInitialized)
                {
                    await _core.InitializeAsync();
                }

                var user = _settings.User;
                if (user == null)
                {
                    txtUsername.Text = "(nicht eingeloggt)";
                    txtEmail.Text = "-";
                }
                else
                {
                    txtUsername.Text = user.Username;
                    txtEmail.Text = string.IsNullOrWhiteSpace(user.Email) ? "(Keine E-Mail)" : user.Email;
                }

                // The toggle shows on only when both hold. For example, RememberMe true with a
                // blank token shows unchecked.
                toggleAutoLogin.Checked = _settings.RememberMe && !string.IsNullOrWhiteSpace(_settings.AuthToken);
            }
            catch (Exception ex)
            {
                Logger.Log($"[AccountPage.InitializeAsync] {ex}");
                MessageBox.Show("Fehler beim Laden der Accountdaten.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtnChangePassword_Click(object? sender, EventArgs e)
        {
            MessageBox.Show("Passwort-Änderung folgt später (API-Endpunkt fehlt).",
                "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ToggleAutoLogin_CheckedChanged(object? sender, EventArgs e)
        {
            try
            {
                // Unchecking always clears RememberMe and saves. Checking is kept only when a
                // non-blank token already exists.
                if (!toggleAutoLogin.Checked)
                {
                    _settings.RememberMe = false;
                    SettingsManager.Save();
                    return;
                }

                if (string.IsNullOrWhiteSpace(_settings.AuthToken))
                {
                    MessageBox.Show("AutoLogin kann nur aktiviert werden, wenn bereits ein Login-Token existiert.\nBitte vorher normal einloggen.",
                        "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Resetting Checked re-enters this handler through the unchecked branch, which
                    // stores RememberMe as false.
                    toggleAutoLogin.Checked = false;
                    return;
                }

                _settings.RememberMe = true;
                SettingsManager.Save();
            }
            catch (Exception ex)
            {
                Logger.Log($"[ToggleAutoLogin] {ex}");
            }
        }

        private void BtnResetToken_Click(object? sender, EventArgs e)
        {
            try
            {
                _settings.AuthToken = null;
                _settings.User = null;
                _settings.RememberMe = false;
                SettingsManager.Save();

                // If the toggle was checked, this re-enters ToggleAutoLogin_CheckedChanged, which
                // saves RememberMe as false a second time.
                toggleAutoLogin.Checked = false;
                MessageBox.Show("Token wurde zurückgesetzt. Bitte erneut einloggen.",
                    "Token zurückgesetzt", MessageBoxButtons.OK, MessageBoxIcon.Information);

                OnLogoutRequest?.Invoke();
            }
            catch (Exception ex)
            {
                Logger.Log($"[BtnResetToken] {ex}");
            }
        }

        private void BtnDeleteAccount_Click(object? sender, EventArgs e)
        {
            MessageBox.Show("Die Accountlöschung ist noch nicht implementiert.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void BtnLogout_Click(object? sender, EventArgs e)
        {
            try
            {
                var confirm = MessageBox.Show("Möchtest du dich wirklich abmelden?", "Abmelden",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // Any answer other than Yes leaves the settings and session untouched.
                if (confirm != DialogResult.Yes) return;

                // Runs before the settings are cleared. If it throws, the catch only logs it, the
                // stored token and user remain, and no logout event is raised.
                _core.Auth.Logout();
                _settings.User = null;
                _settings.AuthToken = null;
                _settings.RememberMe = false;
                SettingsManager.Save();

                OnLogoutRequest?.Invoke();
            }
            catch (Exception ex)
            {
                Logger.Log($"[BtnLogout] {ex}");
            }
        }
    }
}
