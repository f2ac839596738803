/*
 * Exercises the launcher's login, registration and account pages and the account calls of
 * LauncherCore against the fixture's API server, each test starting from the settings that
 * env.Reset() returns. The window tests create a page, set its text boxes and checkboxes, click
 * its button, then wait for the page's own event (OnLoginSuccess, OnRegistered, OnLogoutRequest)
 * before asserting on the shared LauncherSettings object or on the status label text. Accounts the
 * tests need are registered under fresh random names, while tests about a stored session write
 * token, user and remember-me straight into the settings.
 */
using MaterialSkin.Controls;
using QuameTro.Launcher.Core;
using QuameTro.Launcher.Core.Settings;
using QuameTro.Launcher.UI.Components;
using QuameTro.Launcher.UI.Pages;
using ReaLTaiizor.Controls;
using System.Windows.Forms;
using System;
using System.Threading.Tasks;
using Xunit;

namespace QuameTro.Launcher.Tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one after another, never in parallel, which these
    /// tests need because they all change the same settings object through the shared fixture.
    /// </summary>
    [Collection("Launcher")]
    public class AccountTests
    {
        private readonly LauncherFixture _env;
        private readonly LauncherSettings _settings;

        /// <summary>
        /// xUnit creates a new instance for every test, so Reset runs before each test and
        /// _settings always holds the state that test starts from.
        /// </summary>
        public AccountTests(LauncherFixture env)
        {
            _env = env;
            _settings = env.Reset();
        }

        /// <summary>
        /// Takes "u" plus the first 10 of the 32 hex digits of a new GUID, giving an 11-character
        /// name such as u3f9a0c1b2d. That length fits the 3-16 character rule of the register page,
        /// and the name is new on every call, because a taken name is rejected.
        /// </summary>
        private static string NewName() => "u" + Guid.NewGuid().ToString("N").Substring(0, 10);

        [Fact]
        public async Task Login_window_logs_in_and_keeps_remember_me()
        {
            var core = new LauncherCore();
            string name = NewName();
            // Registering through LauncherCore and then calling Logout leaves an existing account
            // but no session, so only the page's own login can make IsLoggedIn true afterwards.
            await core.RegisterAsync(name, name + "@example.org", "Geheim#123", false);
            core.Logout();
            Ui.Run(() =>
            {
                bool loggedIn = false;

                using var page = new LoginPage(core);
                page.OnLoginSuccess += () => loggedIn = true;
                page.Show();
                Ui.Field<MaterialTextBox2>(page, "txtUsername").Text = name;
                Ui.Field<MaterialTextBox2>(page, "txtPassword").Text = "Geheim#123";
                Ui.Field<MaterialCheckbox>(page, "chkRememberMe").Checked = true;
                Ui.Field<MaterialButton>(page, "btnLogin").PerformClick();

                // The login result is only checked after OnLoginSuccess has fired. The settings
                // are then expected to hold the account name, a non-empty UUID and the ticked
                // remember-me choice.
                Assert.True(Ui.Pump(() => loggedIn));
                Assert.True(core.Auth.IsLoggedIn);
                Assert.Equal(name, _settings.User!.Username);
                Assert.False(string.IsNullOrEmpty(_settings.User.Uuid));
                Assert.True(_settings.RememberMe);
                page.Hide();
            });
        }

        [Fact]
        public void Register_window_creates_the_account()
        {
            Ui.Run(() =>
            {
                string name = NewName();
                bool registered = false;
                using var page = new RegisterPage(new LauncherCore());
                page.OnRegistered += () => registered = true;
                page.Show();

                // Success is signalled by OnRegistered. The settings are then expected to contain
                // the new user's name and e-mail, so registering also stores the account locally.
                Fill(page, name, name + "@example.org", "Geheim#123");

                Assert.True(Ui.Pump(() => registered));
                Assert.Equal(name, _settings.User!.Username);
                Assert.Equal(name + "@example.org", _settings.User.Email);
                page.Hide();
            });
        }

        /// <summary>
        /// Always repeats the password in the confirmation field and ticks the terms checkbox, so a
        /// rejection can only come from the user name, e-mail or password passed in. The final
        /// click starts registration.
        /// </summary>
        private static void Fill(RegisterPage page, string user, string email, string password)
        {
            Ui.Field<MaterialTextBox2>(page, "txtUsername").Text = user;
            Ui.Field<MaterialTextBox2>(page, "txtEmail").Text = email;
            Ui.Field<MaterialTextBox2>(page, "txtPassword").Text = password;
            Ui.Field<MaterialTextBox2>(page, "txtPasswordConfirm").Text = password;
            Ui.Field<MaterialCheckbox>(page, "chkAcceptTos").Checked = true;
            Ui.Field<MaterialButton>(page, "btnRegister").PerformClick();
        }

        [Fact]
        public async Task Wrong_password_and_taken_name_give_the_servers_message()
        {
            var core = new LauncherCore();
            string name = NewName();
            await core.RegisterAsync(name, name + "@example.org", "Geheim#123", false);
            core.Logout();

            // A wrong password must give ok false and exactly the text the server sent back, and
            // must leave the core logged out.
            var (ok, message) = await core.LoginAsync(name, "Falsch#123", false);
            Assert.False(ok);
            Assert.Equal("Benutzername oder Passwort falsch.", message);
            Assert.False(core.Auth.IsLoggedIn);

            // The upper-cased name checks that the clash is found regardless of case. The e-mail
            // gets an extra leading x so that only the name can collide and produce the expected
            // message.
            var (again, taken) = await core.RegisterAsync(name.ToUpperInvariant(), "x" + name + "@example.org", "Geheim#123", false);
            Assert.False(again);
            Assert.Equal("Benutzername ist bereits vergeben.", taken);
        }

        [Fact]
        public void Account_page_logout_clears_the_session_and_auto_login_needs_a_token()
        {
            // Token, remember-me and a stored user are set before the page is built, so the page
            // opens showing a logged-in account with auto-login switched on.
            _settings.AuthToken = "abc";
            _settings.RememberMe = true;
            _settings.User = new UserSettings { Username = "max", Uuid = "1" };
            Ui.Run(() =>
            {
                var boxes = Ui.AnswerMessageBoxes(DialogResult.Yes);
                using var form = new Form();
                // The page is put on a plain Form and shown so that its controls are created and
                // its loading code runs. Disposing the form disposes the page with it, which is
                // why the page has no using.
                var page = new AccountPage(new LauncherCore());
                form.Controls.Add(page);
                form.Show();
                bool loggedOut = false;
                page.OnLogoutRequest += () => loggedOut = true;
                // The username box is expected to be filled from the stored user once the page has
                // loaded.
                Assert.True(Ui.Pump(() => Ui.Field<TextBox>(page, "txtUsername").Text == "max"));
                Assert.True(Ui.Field<PoisonCheckBox>(page, "toggleAutoLogin").Checked);

                Ui.Field<ForeverButton>(page, "btnLogout").PerformClick();

                Assert.True(Ui.Pump(() => loggedOut));
                // Exactly one message box, the logout confirmation, is expected. After it is
                // confirmed, the token, the user and remember-me must all be cleared from the
                // settings.
                Assert.Equal(new[] { "Abmelden" }, boxes);
                Assert.Null(_settings.AuthToken);
                Assert.Null(_settings.User);
                Assert.False(_settings.RememberMe);

                // Setting the toggle to false first makes the following true a real change. With
                // no token left, switching auto-login on is expected to raise a second message box
                // and turn the toggle back off, leaving RememberMe false.
                var toggle = Ui.Field<PoisonCheckBox>(page, "toggleAutoLogin");
                toggle.Checked = false;
                toggle.Checked = true;
                Assert.True(Ui.Pump(() => boxes.Count == 2));
                Assert.False(toggle.Checked);
                Assert.False(_settings.RememberMe);
            });
        }

        [Fact]
        public void Login_window_logs_in_automatically_with_remember_me_and_token()
        {
            Ui.Run(() =>
            {
                // Remember-me together with a saved token must be enough for the page to log in by
                // itself, without any field being filled or any button clicked.
                _settings.RememberMe = true;
                _settings.AuthToken = "gespeichert";
                bool loggedIn = false;

                using var page = new LoginPage(new LauncherCore());
                page.OnLoginSuccess += () => loggedIn = true;
                page.Show();

                Assert.True(Ui.Pump(() => loggedIn, 3000));
                page.Hide();
            });
        }

        [Fact]
        public void Logout_and_login_again_free_the_old_windows()
        {
            // Remember-me, token and user are preset so that AppContext can pass the login page
            // and open the main window without input. The first assertion waits for that window to
            // exist.
            _settings.RememberMe = true;
            _settings.AuthToken = "gespeichert";
            _settings.User = new UserSettings { Username = "max", Uuid = "1" };
            Ui.Run(() =>
            {
                var core = new LauncherCore();
                var app = new AppContext(core);
                bool exited = false;
                // exited records whether AppContext raised ThreadExit. The logout round trip must
                // not end the application.
                app.ThreadExit += (_, __) => exited = true;
                Assert.True(Ui.Pump(() => Ui.Field<UI.MainForm>(app, "_main") != null));
                var firstLogin = Ui.Field<LoginPage>(app, "_login");
                var firstMain = Ui.Field<UI.MainForm>(app, "_main");

                core.TriggerForcedLogout(); // zurück zum Login, das sich mit dem Token wieder anmeldet

                // A new main window must replace the first one, and both the first login page and
                // the first main window must be disposed, so a logout does not leave hidden
                // windows behind.
                Assert.True(Ui.Pump(() => Ui.Field<UI.MainForm>(app, "_main") != firstMain));
                Assert.True(firstLogin.IsDisposed && firstMain.IsDisposed);
                Assert.False(exited);
                // The second pair of windows is disposed by the test itself, because app is not
                // disposed here.
                Ui.Field<UI.MainForm>(app, "_main").Dispose();
                Ui.Field<LoginPage>(app, "_login").Dispose();
            });
        }

        [Fact]
        public void Login_window_stays_without_remember_me_and_checks_empty_fields()
        {
            Ui.Run(() =>
            {
                // A saved token without RememberMe must not log in by itself. Clicking Login with
                // both fields empty must show the prompt in lblStatus and must not raise
                // OnLoginSuccess.
                _settings.AuthToken = "gespeichert";
                bool loggedIn = false;

                using var page = new LoginPage(new LauncherCore());
                page.OnLoginSuccess += () => loggedIn = true;
                page.Show();
                Ui.Field<MaterialButton>(page, "btnLogin").PerformClick();
                var status = Ui.Field<MaterialLabel>(page, "lblStatus");

                Assert.True(Ui.Pump(() => status.Text == "Bitte Benutzername und Passwort eingeben."));
                Assert.False(loggedIn);
                page.Hide();
            });
        }

        /// <summary>
        /// Each row breaks a single rule while the others hold: an e-mail without an at sign, a
        /// 7-character all-lowercase password, and a one-letter user name. The page must show that
        /// rule's message and must not raise OnRegistered.
        /// </summary>
        [Theory]
        [InlineData("neu_1", "keine-mail", "Geheim#123", "Bitte eine gültige E-Mail-Adresse eingeben.")]
        [InlineData("neu_1", "neu@example.org", "schwach", "Passwort muss min. 8 Zeichen, Groß-/Kleinbuchstaben, Zahl und Sonderzeichen enthalten.")]
        [InlineData("x", "neu@example.org", "Geheim#123", "Benutzername ungültig. Erlaubt: Buchstaben, Zahlen, _ , - (3-16 Zeichen).")]
        public void Register_window_rejects_invalid_input(string user, string email, string password, string expected)
        {
            Ui.Run(() =>
            {
                bool registered = false;
                using var page = new RegisterPage(new LauncherCore());
                page.OnRegistered += () => registered = true;
                page.Show();

                Fill(page, user, email, password);
                var status = Ui.Field<MaterialLabel>(page, "lblStatus");

                // The second argument puts the label's actual text into the failure message when
                // the expected text never appears.
                Assert.True(Ui.Pump(() => status.Text == expected), status.Text);
                Assert.False(registered);
                page.Hide();
            });
        }
    }
}
