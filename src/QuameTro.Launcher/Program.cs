/*
 * Runs the launcher's message loop and moves between the login, registration and main windows,
 * which all share one LauncherCore. Each page event hides the current window and builds a new
 * successor window, and exit events end the loop through ExitThread.
 */
using QuameTro.Launcher.Core;
using System;
using System.Windows.Forms;

namespace QuameTro.Launcher
{
    public static class Program
    {
        [STAThread]
        private static void Main()
        {
            // Running a context instead of a form keeps the loop alive while every window is
            // hidden between page switches.
            Application.Run(new AppContext(new LauncherCore()));
        }
    }

    public class AppContext : ApplicationContext
    {
        private readonly LauncherCore _core;
        private UI.Pages.LoginPage? _login;
        private UI.Pages.RegisterPage? _register;
        private UI.MainForm? _main;

        public AppContext(LauncherCore core)
        {
            _core = core;
            ShowLogin();
        }

        private void ShowLogin()
        {
            _login?.Dispose(); // verborgenes Fenster der letzten Anmeldung freigeben
            _login = new UI.Pages.LoginPage(_core);
            _login.OnLoginSuccess += () => { _login.Hide(); ShowMainForm(); };
            _login.OnRequestExit += ExitThread;
            _login.OnRegisterRequest += () => { _login.Hide(); ShowRegister(); };
            _login.Show();
        }

        private void ShowRegister()
        {
            _register?.Dispose();
            _register = new UI.Pages.RegisterPage(_core);
            _register.OnRegistered += () => { _register.Hide(); ShowMainForm(); };
            _register.OnBackToLogin += () => { _register.Hide(); ShowLogin(); };
            _register.OnRequestExit += ExitThread;
            _register.Show();
        }

        private void ShowMainForm()
        {
            // Each switch disposes the earlier instance of that kind first, so at most one form of
            // each kind stays alive.
            _main?.Dispose();
            _main = new UI.MainForm(_core);
            // Logout leads back to ShowLogin, which disposes the hidden login window from the
            // previous sign-in.
            _main.OnLogout += () => { _main.Hide(); ShowLogin(); };
            _main.OnRequestExit += ExitThread;
            _main.Show();
        }
    }
}
