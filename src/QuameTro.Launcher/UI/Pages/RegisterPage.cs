/*
 * Registration window for the launcher. The constructor wires the Register button and the Enter
 * key in the confirm field to HandleRegisterAsync. That method checks the inputs in a fixed order
 * and then calls the core's RegisterAsync. On success it raises OnRegistered and hides the form.
 * The _loading flag and Finish bracket each attempt so the controls are disabled while it runs,
 * and attempts on the early-exit and exception paths end with the controls re-enabled. Closing the
 * window is turned into an OnRequestExit event, and a static presence service shared by all
 * instances is started here.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MaterialSkin;
using MaterialSkin.Controls;
using System.Threading.Tasks;
using System.Net.Mail;
using QuameTro.Launcher.Core;
using QuameTro.Launcher.Core.Settings;
using QuameTro.Launcher.Core.Utils;
using FontAwesome.Sharp;
using QuameTro.Launcher.Core.Discord;

namespace QuameTro.Launcher.UI.Pages;

public class RegisterPage : MaterialForm
{
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(RegisterPage));
        txtUsername = new MaterialTextBox2();
        txtEmail = new MaterialTextBox2();
        txtPassword = new MaterialTextBox2();
        txtPasswordConfirm = new MaterialTextBox2();
        chkAcceptTos = new MaterialCheckbox();
        btnRegister = new MaterialButton();
        btnBackToLogin = new MaterialButton();
        lblStatus = new MaterialLabel();
        panelBranding = new Panel();
        panelRegister = new Panel();
        lblVersion = new MaterialLabel();
        lblHeaderRegister = new MaterialLabel();
        btnMinimize = new IconButton();
        btnClose = new IconButton();
        panelRegister.SuspendLayout();
        SuspendLayout();
        txtUsername.AnimateReadOnly = false;
        txtUsername.BackgroundImageLayout = ImageLayout.None;
        txtUsername.CharacterCasing = CharacterCasing.Normal;
        txtUsername.Depth = 0;
        txtUsername.Font = new Font("Microsoft Sans Serif", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
        txtUsername.HideSelection = true;
        txtUsername.Hint = "Benutzername";
        txtUsername.LeadingIcon = null;
        txtUsername.Location = new Point(108, 200);
        txtUsername.MaxLength = 32767;
        txtUsername.MouseState = MaterialSkin.MouseState.OUT;
        txtUsername.Name = "txtUsername";
        txtUsername.PasswordChar = '\0';
        txtUsername.PrefixSuffixText = null;
        txtUsername.ReadOnly = false;
        txtUsername.RightToLeft = RightToLeft.No;
        txtUsername.SelectedText = "";
        txtUsername.SelectionLength = 0;
        txtUsername.SelectionStart = 0;
        txtUsername.ShortcutsEnabled = true;
        txtUsername.Size = new Size(412, 48);
        txtUsername.TabIndex = 0;
        txtUsername.TabStop = false;
        txtUsername.TextAlign = HorizontalAlignment.Left;
        txtUsername.TrailingIcon = null;
        txtUsername.UseSystemPasswordChar = false;
        txtEmail.AnimateReadOnly = false;
        txtEmail.BackgroundImageLayout = ImageLayout.None;
        txtEmail.CharacterCasing = CharacterCasing.Normal;
        txtEmail.Depth = 0;
        txtEmail.Font = new Font("Microsoft Sans Serif", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
        txtEmail.HideSelection = true;
        txtEmail.Hint = "E-Mail Adresse";
        txtEmail.LeadingIcon = null;
        txtEmail.Location = new Point(108, 260);
        txtEmail.MaxLength = 32767;
        txtEmail.MouseState = MaterialSkin.MouseState.OUT;
        txtEmail.Name = "txtEmail";
        txtEmail.PasswordChar = '\0';
        txtEmail.PrefixSuffixText = null;
        txtEmail.ReadOnly = false;
        txtEmail.RightToLeft = RightToLeft.No;
        txtEmail.SelectedText = "";
        txtEmail.SelectionLength = 0;
        txtEmail.SelectionStart = 0;
        txtEmail.ShortcutsEnabled = true;
        txtEmail.Size = new Size(412, 48);
        txtEmail.TabIndex = 1;
        txtEmail.TabStop = false;
        txtEmail.TextAlign = HorizontalAlignment.Left;
        txtEmail.TrailingIcon = null;
        txtEmail.UseSystemPasswordChar = false;
        txtPassword.AnimateReadOnly = false;
        txtPassword.BackgroundImageLayout = ImageLayout.None;
        txtPassword.CharacterCasing = CharacterCasing.Normal;
        txtPassword.Depth = 0;
        txtPassword.Font = new Font("Microsoft Sans Serif", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
        txtPassword.HideSelection = true;
        txtPassword.Hint = "Passwort";
        txtPassword.LeadingIcon = null;
        txtPassword.Location = new Point(108, 320);
        txtPassword.MaxLength = 32767;
        txtPassword.MouseState = MaterialSkin.MouseState.OUT;
        txtPassword.Name = "txtPassword";
        txtPassword.PasswordChar = '●';
        txtPassword.PrefixSuffixText = null;
        txtPassword.ReadOnly = false;
        txtPassword.RightToLeft = RightToLeft.No;
        txtPassword.SelectedText = "";
        txtPassword.SelectionLength = 0;
        txtPassword.SelectionStart = 0;
        txtPassword.ShortcutsEnabled = true;
        txtPassword.Size = new Size(412, 48);
        txtPassword.TabIndex = 2;
        txtPassword.TabStop = false;
        txtPassword.TextAlign = HorizontalAlignment.Left;
        txtPassword.TrailingIcon = null;
        txtPassword.UseSystemPasswordChar = false;
        txtPasswordConfirm.AnimateReadOnly = false;
        txtPasswordConfirm.BackgroundImageLayout = ImageLayout.None;
        txtPasswordConfirm.CharacterCasing = CharacterCasing.Normal;
        txtPasswordConfirm.Depth = 0;
        txtPasswordConfirm.Font = new Font("Microsoft Sans Serif", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
        txtPasswordConfirm.HideSelection = true;
        txtPasswordConfirm.Hint = "Passwort wiederholen";
        txtPasswordConfirm.LeadingIcon = null;
        txtPasswordConfirm.Location = new Point(108, 380);
        txtPasswordConfirm.MaxLength = 32767;
        txtPasswordConfirm.MouseState = MaterialSkin.MouseState.OUT;
        txtPasswordConfirm.Name = "txtPasswordConfirm";
        txtPasswordConfirm.PasswordChar = '●';
        txtPasswordConfirm.PrefixSuffixText = null;
        txtPasswordConfirm.ReadOnly = false;
        txtPasswordConfirm.RightToLeft = RightToLeft.No;
        txtPasswordConfirm.SelectedText = "";
        txtPasswordConfirm.SelectionLength = 0;
        txtPasswordConfirm.SelectionStart = 0;
        txtPasswordConfirm.ShortcutsEnabled = true;
        txtPasswordConfirm.Size = new Size(412, 48);
        txtPasswordConfirm.TabIndex = 3;
        txtPasswordConfirm.TabStop = false;
        txtPasswordConfirm.TextAlign = HorizontalAlignment.Left;
        txtPasswordConfirm.TrailingIcon = null;
        txtPasswordConfirm.UseSystemPasswordChar = false;
        chkAcceptTos.Depth = 0;
        chkAcceptTos.Location = new Point(108, 440);
        chkAcceptTos.Margin = new Padding(0);
        chkAcceptTos.MouseLocation = new Point(-1, -1);
        chkAcceptTos.MouseState = MaterialSkin.MouseState.HOVER;
        chkAcceptTos.Name = "chkAcceptTos";
        chkAcceptTos.ReadOnly = false;
        chkAcceptTos.Ripple = true;
        chkAcceptTos.Size = new Size(412, 37);
        chkAcceptTos.TabIndex = 4;
        chkAcceptTos.Text = "Ich akzeptiere die Nutzungsbedingungen";
        btnRegister.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        btnRegister.Density = MaterialButton.MaterialButtonDensity.Default;
        btnRegister.Depth = 0;
        btnRegister.HighEmphasis = true;
        btnRegister.Icon = null;
        btnRegister.Location = new Point(399, 490);
        btnRegister.Margin = new Padding(4, 6, 4, 6);
        btnRegister.MouseState = MouseState.HOVER;
        btnRegister.Name = "btnRegister";
        btnRegister.NoAccentTextColor = Color.Empty;
        btnRegister.Size = new Size(121, 36);
        btnRegister.TabIndex = 5;
        btnRegister.Text = "Registrieren";
        btnRegister.Type = MaterialButton.MaterialButtonType.Contained;
        btnRegister.UseAccentColor = false;
        btnBackToLogin.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        btnBackToLogin.Density = MaterialButton.MaterialButtonDensity.Default;
        btnBackToLogin.Depth = 0;
        btnBackToLogin.HighEmphasis = true;
        btnBackToLogin.Icon = null;
        btnBackToLogin.Location = new Point(108, 490);
        btnBackToLogin.Margin = new Padding(4, 6, 4, 6);
        btnBackToLogin.MouseState = MouseState.HOVER;
        btnBackToLogin.Name = "btnBackToLogin";
        btnBackToLogin.NoAccentTextColor = Color.Empty;
        btnBackToLogin.Size = new Size(159, 36);
        btnBackToLogin.TabIndex = 6;
        btnBackToLogin.Text = "Zurück zum Login";
        btnBackToLogin.Type = MaterialButton.MaterialButtonType.Text;
        btnBackToLogin.UseAccentColor = false;
        lblStatus.Depth = 0;
        lblStatus.Font = new Font("Roboto", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
        lblStatus.FontType = MaterialSkinManager.fontType.Subtitle1;
        lblStatus.Location = new Point(108, 532);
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
        panelRegister.BackColor = Color.FromArgb(237, 242, 246);
        panelRegister.Controls.Add(lblHeaderRegister);
        panelRegister.Controls.Add(lblStatus);
        panelRegister.Controls.Add(txtUsername);
        panelRegister.Controls.Add(txtEmail);
        panelRegister.Controls.Add(txtPassword);
        panelRegister.Controls.Add(txtPasswordConfirm);
        panelRegister.Controls.Add(chkAcceptTos);
        panelRegister.Controls.Add(btnRegister);
        panelRegister.Controls.Add(btnBackToLogin);
        panelRegister.Controls.Add(lblVersion);
        panelRegister.Location = new Point(660, 24);
        panelRegister.Name = "panelRegister";
        panelRegister.Size = new Size(620, 696);
        panelRegister.TabIndex = 2;
        lblHeaderRegister.AutoSize = true;
        lblHeaderRegister.Depth = 0;
        lblHeaderRegister.Font = new Font("Roboto Light", 60f, FontStyle.Regular, GraphicsUnit.Pixel);
        lblHeaderRegister.FontType = MaterialSkinManager.fontType.H2;
        lblHeaderRegister.Location = new Point(142, 63);
        lblHeaderRegister.MouseState = MouseState.HOVER;
        lblHeaderRegister.Name = "lblHeaderRegister";
        lblHeaderRegister.Size = new Size(348, 72);
        lblHeaderRegister.TabIndex = 7;
        lblHeaderRegister.Text = "Registrierung";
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
        btnMinimize.FlatAppearance.BorderColor = Color.Yellow;
        btnMinimize.FlatAppearance.BorderSize = 0;
        btnMinimize.FlatAppearance.MouseDownBackColor = Color.Yellow;
        btnMinimize.FlatAppearance.MouseOverBackColor = Color.Yellow;
        btnMinimize.IconChar = IconChar.Xmark;
        btnMinimize.IconColor = Color.Yellow;
        btnMinimize.IconFont = IconFont.Auto;
        btnMinimize.IconSize = 10000;
        btnMinimize.Location = new Point(1237, 1);
        btnMinimize.Margin = new Padding(0);
        btnMinimize.Name = "btnMinimize";
        btnMinimize.Padding = new Padding(4);
        btnMinimize.Size = new Size(20, 20);
        btnMinimize.TabIndex = 4;
        btnMinimize.UseVisualStyleBackColor = false;
        btnMinimize.Click += btnMinimize_Click;
        btnClose.BackColor = Color.Red;
        btnClose.FlatAppearance.BorderColor = Color.Yellow;
        btnClose.FlatAppearance.BorderSize = 0;
        btnClose.FlatAppearance.MouseDownBackColor = Color.Yellow;
        btnClose.FlatAppearance.MouseOverBackColor = Color.Yellow;
        btnClose.IconChar = IconChar.Xmark;
        btnClose.IconColor = Color.Red;
        btnClose.IconFont = IconFont.Auto;
        btnClose.IconSize = 10000;
        btnClose.Location = new Point(1257, 1);
        btnClose.Margin = new Padding(0);
        btnClose.Name = "btnClose";
        btnClose.Padding = new Padding(4);
        btnClose.Size = new Size(20, 20);
        btnClose.TabIndex = 5;
        btnClose.UseVisualStyleBackColor = false;
        btnClose.Click += btnClose_Click;
        BackColor = Color.FromArgb(237, 242, 246);
        ClientSize = new Size(1280, 720);
        ControlBox = false;
        Controls.Add(btnClose);
        Controls.Add(btnMinimize);
        Controls.Add(panelRegister);
        Controls.Add(panelBranding);
        FormStyle = MaterialForm.FormStyles.ActionBar_None;
        Icon = (Icon)resources.GetObject("$this.Icon");
        MaximizeBox = false;
        MaximumSize = new Size(1280, 720);
        MinimizeBox = false;
        MinimumSize = new Size(1280, 720);
        Name = "RegisterPage";
        Padding = new Padding(3, 24, 3, 3);
        Sizable = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "play-portal.example";
        panelRegister.ResumeLayout(false);
        panelRegister.PerformLayout();
        ResumeLayout(false);
    }
    /// <summary>
    /// Blocks a second HandleRegisterAsync while one is running, such as a click followed by an
    /// Enter press. It is set on entry and cleared only in Finish.
    /// </summary>
    private bool _loading;
    private readonly LauncherCore _core = new LauncherCore();

    // Ereignisse
    public event Action? OnRegistered;
    public event Action? OnBackToLogin;
    public event Action? OnRequestExit;

    /// <summary>
    /// Static, so every instance of this page shares one service. OnFormClosing disposes it.
    /// </summary>
    public static DiscordRpcService Rpc = new DiscordRpcService();
    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        Rpc.Start();
    }
    /// <summary>
    /// The passed core replaces the default instance from the field initializer.
    /// InitializeComponent must run before any control below is touched, because it creates them.
    /// </summary>
    public RegisterPage(LauncherCore core)
    {
        _core = core;
        InitializeComponent();
        
        Rpc.Start();
        Rpc.SetLauncherIdle();
        // Status initial leer
        lblStatus.Text = "";

        // Version im Footer
        var settings = SettingsManager.Current;
        // Both numbers come from the current settings, so the designer text is always overwritten.
        lblVersion.Text =
            $"Launcher v{settings.LauncherVersion} - Modpack v{settings.ModpackVersion}";

        // Events
        btnRegister.Click += async (s, e) => await HandleRegisterAsync();
        btnBackToLogin.Click += (s, e) => OnBackToLogin?.Invoke();
        // Pressing Enter in the confirm field submits the same way the button does. The _loading
        // guard ignores repeats while a request is in flight.
        txtPasswordConfirm.KeyDown += async (s, e) =>
        {
            if (e.KeyCode == Keys.Enter)
                await HandleRegisterAsync();
        };

        //MaterialSkin
        var skinManager = MaterialSkinManager.Instance;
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
    //  Hauptmethode für Registrierung
    // -----------------------------
    private async Task HandleRegisterAsync()
    {
        if (_loading) return;
        _loading = true;

        SetUIEnabled(false);
        SetStatus("Bitte warten...", Color.FromArgb(150, 150, 150));

        // All four values are trimmed, passwords included, so leading or trailing spaces are never
        // checked or sent.
        string user  = txtUsername.Text.Trim();
        string email = txtEmail.Text.Trim();
        string pass  = txtPassword.Text.Trim();
        string confirm = txtPasswordConfirm.Text.Trim();

        // Checks stop at the first failure, and only one message is shown. For example, a bad
        // e-mail together with a short password reports only the e-mail.
        if (string.IsNullOrWhiteSpace(user) ||
            string.IsNullOrWhiteSpace(email) ||
            string.IsNullOrWhiteSpace(pass) ||
            string.IsNullOrWhiteSpace(confirm))
        {
            ShowError("Bitte alle Felder ausfüllen.");
            Finish();
            return;
        }

        if (!IsValidEmail(email))
        {
            ShowError("Bitte eine gültige E-Mail-Adresse eingeben.");
            Finish();
            return;
        }

        if (!IsValidUsername(user))
        {
            ShowError("Benutzername ungültig. Erlaubt: Buchstaben, Zahlen, _ , - (3-16 Zeichen).");
            Finish();
            return;
        }

        if (!IsStrongPassword(pass))
        {
            ShowError("Passwort muss min. 8 Zeichen, Groß-/Kleinbuchstaben, Zahl und Sonderzeichen enthalten.");
            Finish();
            return;
        }

        if (pass != confirm)
        {
            ShowError("Die Passwörter stimmen nicht überein.");
            Finish();
            return;
        }

        if (!chkAcceptTos.Checked)
        {
            ShowError("Bitte akzeptiere die Nutzungsbedingungen.");
            Finish();
            return;
        }

        try
        {
            // The core is initialized lazily on the first attempt, and later attempts skip this
            // step.
            if (!_core.IsInitialized)
                await _core.InitializeAsync();

            Logger.Log($"Starte Registrierung für Benutzer: {user}");
            
            var (success, errorMessage) = await _core.RegisterAsync(user, email, pass, true);

            if (!success)
            {
                ShowError(errorMessage ?? "Registrierung fehlgeschlagen.");
                Finish();
                return;
            }

            ShowSuccess("Registrierung erfolgreich! Lade Launcher...");
            // The short pause keeps the success text visible before OnRegistered fires and the
            // form is hidden.
            await Task.Delay(500);
            OnRegistered?.Invoke();
            this.Hide();
        }
        catch (Exception ex)
        {
            // Catches exceptions from both initialization and registration. Finish below then
            // re-enables the controls.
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
    //  Validierungen
    // -----------------------------
    private bool IsValidEmail(string email)
    {
        try
        {
            var addr = new MailAddress(email);
            return addr.Address == email;
        }
        catch { return false; }
    }

    private bool IsValidUsername(string username)
    {
        // 3 to 16 ASCII letters, digits, underscores or hyphens. "ab" fails on length, "Max 99"
        // fails on the space, and "Max_99" passes.
        return Regex.IsMatch(username, @"^[a-zA-Z0-9_-]{3,16}$");
    }

    private bool IsStrongPassword(string password)
    {
        if (password.Length < 8) return false;
        if (!Regex.IsMatch(password, @"[A-Z]")) return false;
        if (!Regex.IsMatch(password, @"[a-z]")) return false;
        if (!Regex.IsMatch(password, @"[0-9]")) return false;
        // Anything other than an ASCII letter or digit counts as special, including a space or an
        // umlaut. "Passwort1!" passes all five checks.
        if (!Regex.IsMatch(password, @"[^a-zA-Z0-9]")) return false;
        return true;
    }

    // -----------------------------
    //  UI Hilfsmethoden
    // -----------------------------
    private void SetUIEnabled(bool enabled)
    {
        txtUsername.Enabled = enabled;
        txtEmail.Enabled = enabled;
        txtPassword.Enabled = enabled;
        txtPasswordConfirm.Enabled = enabled;
        chkAcceptTos.Enabled = enabled;
        btnRegister.Enabled = enabled;
        btnBackToLogin.Enabled = enabled;
    }

    private void ShowError(string msg)
    {
        lblStatus.Text = msg;
        lblStatus.ForeColor = Color.Red;
    }

    private void ShowSuccess(string msg)
    {
        lblStatus.Text = msg;
        lblStatus.ForeColor = Color.FromArgb(0, 150, 0);
    }

    private void SetStatus(string msg, Color c)
    {
        lblStatus.Text = msg;
        lblStatus.ForeColor = c;
    }

    // -----------------------------
    //  OnFormClosing
    // -----------------------------
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        // Closing is always cancelled, so the form stays open. The presence service is disposed,
        // and the subscriber to OnRequestExit decides what happens next.
        e.Cancel = true;
        Rpc.Dispose();
        OnRequestExit?.Invoke();
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
       // Exits the whole application rather than closing only this form.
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
    
    private IContainer? components = null;
    private MaterialTextBox2 txtUsername;
    private MaterialTextBox2 txtEmail;
    private MaterialTextBox2 txtPassword;
    private MaterialTextBox2 txtPasswordConfirm;
    private MaterialCheckbox chkAcceptTos;
    private MaterialButton btnRegister;
    private MaterialButton btnBackToLogin;
    private MaterialLabel lblStatus;
    private Panel panelBranding;
    private Panel panelRegister;
    private MaterialLabel lblVersion;
    private MaterialLabel lblHeaderRegister;
    private IconButton btnMinimize;
    private IconButton btnClose;
}
