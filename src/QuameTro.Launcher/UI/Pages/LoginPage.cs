/*
 * Login window that checks user name and password through LauncherCore and raises OnLoginSuccess
 * when they are accepted, or right after showing when a remembered token exists. A _loading flag
 * plus disabled inputs keep one attempt at a time, and a status label reports progress and errors
 * in color. Close requests are cancelled and passed on as OnRequestExit, and the Discord presence
 * service is a static field shared by all instances.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MaterialSkin;
using MaterialSkin.Controls;
using System.Threading.Tasks;
using QuameTro.Launcher.Core;
using QuameTro.Launcher.Core.Settings;
using QuameTro.Launcher.Core.Utils;
using FontAwesome.Sharp;
using QuameTro.Launcher.Core.Discord;

namespace QuameTro.Launcher.UI.Pages;

public class LoginPage : MaterialForm
{
    /// <summary>
    /// Lays out a fixed 1280 by 720 window: a branding panel on the left 660 pixels and the login
    /// panel on the right, both starting below the 24 pixel top bar.
    /// </summary>
    private void InitializeComponent()
    {
        txtUsername = new MaterialTextBox2();
        txtPassword = new MaterialTextBox2();
        chkRememberMe = new MaterialCheckbox();
        btnLogin = new MaterialButton();
        btnToRegister = new MaterialButton();
        lblStatus = new MaterialLabel();
        panelBranding = new Panel();
        panelLogin = new Panel();
        lblVersion = new MaterialLabel();
        lblHeaderLogin = new MaterialLabel();
        btnMinimize = new IconButton();
        btnClose = new IconButton();
        panelLogin.SuspendLayout();
        SuspendLayout();
        txtUsername.Depth = 0;
        txtUsername.Font = new Font("Microsoft Sans Serif", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
        txtUsername.Hint = "Benutzername";
        txtUsername.Location = new Point(108, 220);
        txtUsername.MouseState = MaterialSkin.MouseState.OUT;
        txtUsername.Name = "txtUsername";
        txtUsername.Size = new Size(412, 48);
        txtUsername.TabIndex = 0;
        txtPassword.Depth = 0;
        txtPassword.Font = new Font("Microsoft Sans Serif", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
        txtPassword.Hint = "Passwort";
        txtPassword.Location = new Point(108, 280);
        txtPassword.MouseState = MaterialSkin.MouseState.OUT;
        txtPassword.Name = "txtPassword";
        txtPassword.PasswordChar = '●';
        txtPassword.Size = new Size(412, 48);
        txtPassword.TabIndex = 1;
        chkRememberMe.Depth = 0;
        chkRememberMe.Location = new Point(108, 340);
        chkRememberMe.Margin = new Padding(0);
        chkRememberMe.MouseState = MaterialSkin.MouseState.HOVER;
        chkRememberMe.Name = "chkRememberMe";
        chkRememberMe.Size = new Size(412, 37);
        chkRememberMe.TabIndex = 2;
        chkRememberMe.Text = "Angemeldet bleiben";
        btnLogin.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        btnLogin.Depth = 0;
        btnLogin.HighEmphasis = true;
        btnLogin.Location = new Point(399, 390);
        btnLogin.Margin = new Padding(4, 6, 4, 6);
        btnLogin.MouseState = MouseState.HOVER;
        btnLogin.Name = "btnLogin";
        btnLogin.Size = new Size(121, 36);
        btnLogin.TabIndex = 3;
        btnLogin.Text = "Anmelden";
        btnLogin.Type = MaterialButton.MaterialButtonType.Contained;
        btnToRegister.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        btnToRegister.Depth = 0;
        btnToRegister.HighEmphasis = true;
        btnToRegister.Location = new Point(108, 390);
        btnToRegister.Margin = new Padding(4, 6, 4, 6);
        btnToRegister.MouseState = MouseState.HOVER;
        btnToRegister.Name = "btnToRegister";
        btnToRegister.Size = new Size(159, 36);
        btnToRegister.TabIndex = 4;
        btnToRegister.Text = "Registrieren";
        btnToRegister.Type = MaterialButton.MaterialButtonType.Text;
        lblStatus.Depth = 0;
        lblStatus.Font = new Font("Roboto", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
        lblStatus.FontType = MaterialSkinManager.fontType.Subtitle1;
        lblStatus.Location = new Point(108, 440);
        lblStatus.MouseState = MouseState.HOVER;
        lblStatus.Name = "lblStatus";
        lblStatus.Size = new Size(412, 97);
        lblStatus.TabIndex = 5;
        panelBranding.BackColor = Color.FromArgb(237, 242, 246);
        panelBranding.BackgroundImage = Properties.Resources.Logo;
        panelBranding.BackgroundImageLayout = ImageLayout.Zoom;
        panelBranding.Location = new Point(0, 24);
        panelBranding.Name = "panelBranding";
        panelBranding.Size = new Size(660, 696);
        panelBranding.TabIndex = 0;
        panelLogin.BackColor = Color.FromArgb(237, 242, 246);
        panelLogin.Controls.Add(lblHeaderLogin);
        panelLogin.Controls.Add(lblStatus);
        panelLogin.Controls.Add(txtUsername);
        panelLogin.Controls.Add(txtPassword);
        panelLogin.Controls.Add(chkRememberMe);
        panelLogin.Controls.Add(btnLogin);
        panelLogin.Controls.Add(btnToRegister);
        panelLogin.Controls.Add(lblVersion);
        panelLogin.Location = new Point(660, 24);
        panelLogin.Name = "panelLogin";
        panelLogin.Size = new Size(620, 696);
        panelLogin.TabIndex = 2;
        lblHeaderLogin.AutoSize = true;
        lblHeaderLogin.Depth = 0;
        lblHeaderLogin.Font = new Font("Roboto Light", 60f, FontStyle.Regular, GraphicsUnit.Pixel);
        lblHeaderLogin.FontType = MaterialSkinManager.fontType.H2;
        lblHeaderLogin.Location = new Point(228, 83);
        lblHeaderLogin.MouseState = MouseState.HOVER;
        lblHeaderLogin.Name = "lblHeaderLogin";
        lblHeaderLogin.Size = new Size(172, 72);
        lblHeaderLogin.TabIndex = 7;
        lblHeaderLogin.Text = "Login";
        lblVersion.Anchor = AnchorStyles.None;
        lblVersion.AutoSize = true;
        lblVersion.Depth = 0;
        lblVersion.Font = new Font("Roboto", 12f, FontStyle.Italic, GraphicsUnit.Pixel);
        lblVersion.FontType = MaterialSkinManager.fontType.Body1;
        lblVersion.Location = new Point(436, 674);
        lblVersion.Margin = new Padding(5);
        lblVersion.MouseState = MouseState.HOVER;
        lblVersion.Name = "lblVersion";
        lblVersion.Size = new Size(176, 14);
        lblVersion.TabIndex = 5;
        lblVersion.Text = "Launcher v1.0.0 - Modpack 1.0.0";
        btnMinimize.BackColor = Color.Yellow;
        btnMinimize.FlatAppearance.BorderSize = 0;
        btnMinimize.IconChar = IconChar.Xmark;
        btnMinimize.IconColor = Color.Yellow;
        btnMinimize.IconFont = IconFont.Auto;
        btnMinimize.Location = new Point(1237, 1);
        btnMinimize.Margin = new Padding(0);
        btnMinimize.Name = "btnMinimize";
        btnMinimize.Size = new Size(20, 20);
        btnMinimize.TabIndex = 4;
        btnMinimize.UseVisualStyleBackColor = false;
        btnMinimize.Click += btnMinimize_Click;
        btnClose.BackColor = Color.Red;
        btnClose.FlatAppearance.BorderSize = 0;
        btnClose.IconChar = IconChar.Xmark;
        btnClose.IconColor = Color.Red;
        btnClose.IconFont = IconFont.Auto;
        btnClose.Location = new Point(1257, 1);
        btnClose.Margin = new Padding(0);
        btnClose.Name = "btnClose";
        btnClose.Size = new Size(20, 20);
        btnClose.TabIndex = 5;
        btnClose.UseVisualStyleBackColor = false;
        btnClose.Click += btnClose_Click;
        BackColor = Color.FromArgb(237, 242, 246);
        ClientSize = new Size(1280, 720);
        ControlBox = false;
        Controls.Add(btnClose);
        Controls.Add(btnMinimize);
        Controls.Add(panelLogin);
        Controls.Add(panelBranding);
        FormStyle = MaterialForm.FormStyles.ActionBar_None;
        MaximizeBox = false;
        MaximumSize = new Size(1280, 720);
        MinimizeBox = false;
        MinimumSize = new Size(1280, 720);
        Name = "LoginPage";
        Padding = new Padding(3, 24, 3, 3);
        Sizable = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "play-portal.example";
        panelLogin.ResumeLayout(false);
        panelLogin.PerformLayout();
        ResumeLayout(false);
    }
    private bool _loading;
    private readonly LauncherCore _core;

    // Ereignisse
    public event Action? OnLoginSuccess;
    public event Action? OnRegisterRequest;
    public event Action? OnRequestExit;

    public static DiscordRpcService Rpc = new DiscordRpcService();
    /// <summary>
    /// Auto-login fires OnLoginSuccess without contacting the server, so handlers must be attached
    /// before the form is shown.
    /// </summary>
    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        Rpc.Start();

        // Auto-Login: gespeichertes Token + "Angemeldet bleiben"
        var settings = SettingsManager.Current;
        if (settings.RememberMe && !string.IsNullOrWhiteSpace(settings.AuthToken))
        {
            Logger.Log($"Auto-Login für '{settings.User?.Username}'");
            OnLoginSuccess?.Invoke();
        }
    }
    public LoginPage(LauncherCore core)
    {
        _core = core;
        InitializeComponent();

        Rpc.Start();
        Rpc.SetLauncherIdle();
        // Status initial leer
        lblStatus.Text = "";

        // Version im Footer
        var settings = SettingsManager.Current;
        // With default settings this reads Launcher v1.0.0 - Modpack v0.0.0.
        lblVersion.Text =
            $"Launcher v{settings.LauncherVersion} - Modpack v{settings.ModpackVersion}";

        // Events
        btnLogin.Click += async (s, e) => await HandleLoginAsync();
        btnToRegister.Click += (s, e) => OnRegisterRequest?.Invoke();
        // Enter in the password field starts the same login as the button.
        txtPassword.KeyDown += async (s, e) =>
        {
            if (e.KeyCode == Keys.Enter)
                await HandleLoginAsync();
        };

        //MaterialSkin
        var skinManager = MaterialSkinManager.Instance;
        // Setting Theme and ColorScheme after registering re-skins this form.
        skinManager.AddFormToManage(this);
        skinManager.Theme = MaterialSkinManager.Themes.LIGHT;
        skinManager.ColorScheme = new ColorScheme(
            Primary.BlueGrey800,
            Primary.BlueGrey900,
            Primary.BlueGrey500,
            Accent.LightBlue200,
            TextShade.WHITE
        );
    }

    // -----------------------------
    //  Hauptmethode für Login
    // -----------------------------
    private async Task HandleLoginAsync()
    {
        // A second trigger while one attempt runs, such as Enter during a click, returns at once.
        if (_loading) return;
        _loading = true;

        SetUIEnabled(false);
        SetStatus("Bitte warten...", Color.FromArgb(150, 150, 150));

        string user = txtUsername.Text.Trim();
        // The password is trimmed too, so leading or trailing spaces are never sent.
        string pass = txtPassword.Text.Trim();

        if (string.IsNullOrWhiteSpace(user) || string.IsNullOrWhiteSpace(pass))
        {
            ShowError("Bitte Benutzername und Passwort eingeben.");
            // Early exits call Finish themselves because the return skips the final call.
            Finish();
            return;
        }

        try
        {
            // The core is initialized on the first attempt only.
            if (!_core.IsInitialized)
                await _core.InitializeAsync();

            var (success, errorMessage) = await _core.LoginAsync(user, pass, chkRememberMe.Checked);

            if (!success)
            {
                ShowError(errorMessage ?? "Login fehlgeschlagen.");
                Finish();
                return;
            }

            ShowSuccess("Login erfolgreich! Lade Launcher...");
            // Short pause so the success message is visible before the handover.
            await Task.Delay(500);
            OnLoginSuccess?.Invoke();
            // Hidden rather than closed, since a close would be cancelled and raise OnRequestExit.
            this.Hide();
        }
        catch (Exception ex)
        {
            // Any failure of initialization or login lands here with its message.
            ShowError("API nicht erreichbar: " + ex.Message);
        }

        Finish();
    }

    private void Finish()
    {
        SetUIEnabled(true);
        _loading = false;
    }

    // -----------------------------
    //  UI Hilfsmethoden
    // -----------------------------
    private void SetUIEnabled(bool enabled)
    {
        txtUsername.Enabled = enabled;
        txtPassword.Enabled = enabled;
        chkRememberMe.Enabled = enabled;
        btnLogin.Enabled = enabled;
        btnToRegister.Enabled = enabled;
    }

    private void ShowError(string msg) => SetStatus(msg, Color.Red);

    private void ShowSuccess(string msg) => SetStatus(msg, Color.FromArgb(0, 150, 0));

    private void SetStatus(string msg, Color c)
    {
        lblStatus.Text = msg;
        lblStatus.ForeColor = c;
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        // Every close is cancelled; the presence service is disposed and the subscriber of
        // OnRequestExit decides what follows.
        e.Cancel = true;
        Rpc.Dispose();
        OnRequestExit?.Invoke();
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
        Application.Exit();
    }

    private void btnMinimize_Click(object sender, EventArgs e)
    {
        WindowState = FormWindowState.Minimized;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Never assigned here, so Dispose only reaches the base call.
    /// </summary>
    private IContainer? components = null;
    private MaterialTextBox2 txtUsername;
    private MaterialTextBox2 txtPassword;
    private MaterialCheckbox chkRememberMe;
    private MaterialButton btnLogin;
    private MaterialButton btnToRegister;
    private MaterialLabel lblStatus;
    private Panel panelBranding;
    private Panel panelLogin;
    private MaterialLabel lblVersion;
    private MaterialLabel lblHeaderLogin;
    private IconButton btnMinimize;
    private IconButton btnClose;
}
