using ReaLTaiizor.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTro.Launcher.UI.Components
{
    partial class AccountPage
    {
        private System.ComponentModel.IContainer components = null;
        private BigLabel lblHeader;
        private ReaLTaiizor.Controls.Panel panelUser;
        private BigLabel lblUserHeader;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtEmail;
        private ReaLTaiizor.Controls.Panel panelSecurity;
        private BigLabel lblSecurityHeader;
        private System.Windows.Forms.Label lblPassword;
        private ForeverButton btnChangePassword;
        private System.Windows.Forms.Label lblAutoLogin;
        private PoisonCheckBox toggleAutoLogin;
        private ForeverButton btnResetToken;
        private ReaLTaiizor.Controls.Panel panelActions;
        private ForeverButton btnLogout;
        private ForeverButton btnDeleteAccount;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblHeader = new BigLabel();
            panelUser = new ReaLTaiizor.Controls.Panel();
            lblUserHeader = new BigLabel();
            lblUsername = new System.Windows.Forms.Label();
            txtUsername = new System.Windows.Forms.TextBox();
            lblEmail = new System.Windows.Forms.Label();
            txtEmail = new System.Windows.Forms.TextBox();
            panelSecurity = new ReaLTaiizor.Controls.Panel();
            lblSecurityHeader = new BigLabel();
            lblPassword = new System.Windows.Forms.Label();
            btnChangePassword = new ForeverButton();
            lblAutoLogin = new System.Windows.Forms.Label();
            toggleAutoLogin = new PoisonCheckBox();
            btnResetToken = new ForeverButton();
            panelActions = new ReaLTaiizor.Controls.Panel();
            btnLogout = new ForeverButton();
            btnDeleteAccount = new ForeverButton();
            panelUser.SuspendLayout();
            panelSecurity.SuspendLayout();
            panelActions.SuspendLayout();
            SuspendLayout();

            // lblHeader
            lblHeader.BackColor = System.Drawing.Color.Transparent;
            lblHeader.Font = new System.Drawing.Font("Segoe UI", 20F, FontStyle.Bold);
            lblHeader.ForeColor = System.Drawing.Color.FromArgb(30, 41, 59);
            lblHeader.Location = new System.Drawing.Point(20, 20);
            lblHeader.Name = "lblHeader";
            lblHeader.Size = new System.Drawing.Size(600, 50);
            lblHeader.TabIndex = 0;
            lblHeader.Text = "Account";
            lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;


            // panelUser
            panelUser.BackColor = System.Drawing.Color.White;
            panelUser.Controls.Add(lblUserHeader);
            panelUser.Controls.Add(lblUsername);
            panelUser.Controls.Add(txtUsername);
            panelUser.Controls.Add(lblEmail);
            panelUser.Controls.Add(txtEmail);
            panelUser.EdgeColor = System.Drawing.Color.FromArgb(237, 242, 246);
            panelUser.Location = new System.Drawing.Point(20, 90);
            panelUser.Name = "panelUser";
            panelUser.Padding = new Padding(16);
            panelUser.Size = new System.Drawing.Size(460, 180);
            panelUser.SmoothingType = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            panelUser.TabIndex = 1;

            // lblUserHeader
            lblUserHeader.BackColor = System.Drawing.Color.Transparent;
            lblUserHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, FontStyle.Bold);
            lblUserHeader.ForeColor = System.Drawing.Color.FromArgb(30, 64, 175);
            lblUserHeader.Location = new System.Drawing.Point(16, 12);
            lblUserHeader.Name = "lblUserHeader";
            lblUserHeader.Size = new System.Drawing.Size(300, 30);
            lblUserHeader.TabIndex = 0;
            lblUserHeader.Text = "Account-Informationen";

            // lblUsername
            lblUsername.Font = new System.Drawing.Font("Segoe UI", 10F);
            lblUsername.ForeColor = System.Drawing.Color.FromArgb(15, 23, 42);
            lblUsername.Location = new System.Drawing.Point(20, 50);
            lblUsername.Name = "lblUsername";
            lblUsername.Size = new System.Drawing.Size(100, 23);
            lblUsername.TabIndex = 1;
            lblUsername.Text = "Benutzername:";

            // txtUsername
            txtUsername.BackColor = System.Drawing.Color.WhiteSmoke;
            txtUsername.Font = new System.Drawing.Font("Segoe UI", 9F);
            txtUsername.Location = new System.Drawing.Point(20, 75);
            txtUsername.Name = "txtUsername";
            txtUsername.ReadOnly = true;
            txtUsername.Size = new System.Drawing.Size(300, 23);
            txtUsername.TabIndex = 2;

            // lblEmail
            lblEmail.Font = new System.Drawing.Font("Segoe UI", 10F);
            lblEmail.ForeColor = System.Drawing.Color.FromArgb(15, 23, 42);
            lblEmail.Location = new System.Drawing.Point(20, 110);
            lblEmail.Name = "lblEmail";
            lblEmail.Size = new System.Drawing.Size(100, 23);
            lblEmail.TabIndex = 3;
            lblEmail.Text = "E-Mail:";

            // txtEmail
            txtEmail.BackColor = System.Drawing.Color.WhiteSmoke;
            txtEmail.Font = new System.Drawing.Font("Segoe UI", 9F);
            txtEmail.Location = new System.Drawing.Point(20, 135);
            txtEmail.Name = "txtEmail";
            txtEmail.ReadOnly = true;
            txtEmail.Size = new System.Drawing.Size(300, 23);
            txtEmail.TabIndex = 4;


            // panelSecurity
            panelSecurity.BackColor = System.Drawing.Color.White;
            panelSecurity.Controls.Add(lblSecurityHeader);
            panelSecurity.Controls.Add(lblPassword);
            panelSecurity.Controls.Add(btnChangePassword);
            panelSecurity.Controls.Add(lblAutoLogin);
            panelSecurity.Controls.Add(toggleAutoLogin);
            panelSecurity.Controls.Add(btnResetToken);
            panelSecurity.EdgeColor = System.Drawing.Color.FromArgb(237, 242, 246);
            panelSecurity.Location = new System.Drawing.Point(500, 90);
            panelSecurity.Name = "panelSecurity";
            panelSecurity.Padding = new Padding(16);
            panelSecurity.Size = new System.Drawing.Size(460, 180);
            panelSecurity.SmoothingType = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            panelSecurity.TabIndex = 2;

            // lblSecurityHeader
            lblSecurityHeader.BackColor = System.Drawing.Color.Transparent;
            lblSecurityHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, FontStyle.Bold);
            lblSecurityHeader.ForeColor = System.Drawing.Color.FromArgb(30, 64, 175);
            lblSecurityHeader.Location = new System.Drawing.Point(16, 12);
            lblSecurityHeader.Name = "lblSecurityHeader";
            lblSecurityHeader.Size = new System.Drawing.Size(300, 30);
            lblSecurityHeader.TabIndex = 0;
            lblSecurityHeader.Text = "Sicherheit";

            // lblPassword
            lblPassword.Font = new System.Drawing.Font("Segoe UI", 10F);
            lblPassword.ForeColor = System.Drawing.Color.FromArgb(15, 23, 42);
            lblPassword.Location = new System.Drawing.Point(20, 50);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new System.Drawing.Size(100, 23);
            lblPassword.TabIndex = 1;
            lblPassword.Text = "Passwort ändern:";

            // btnChangePassword
            btnChangePassword.BackColor = System.Drawing.Color.Transparent;
            btnChangePassword.BaseColor = System.Drawing.Color.FromArgb(59, 130, 246);
            btnChangePassword.Font = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Bold);
            btnChangePassword.Location = new System.Drawing.Point(150, 45);
            btnChangePassword.Name = "btnChangePassword";
            btnChangePassword.Rounded = false;
            btnChangePassword.Size = new System.Drawing.Size(90, 28);
            btnChangePassword.TabIndex = 2;
            btnChangePassword.Text = "Ändern";
            btnChangePassword.TextColor = System.Drawing.Color.White;

            // lblAutoLogin
            lblAutoLogin.Font = new System.Drawing.Font("Segoe UI", 10F);
            lblAutoLogin.ForeColor = System.Drawing.Color.FromArgb(15, 23, 42);
            lblAutoLogin.Location = new System.Drawing.Point(20, 95);
            lblAutoLogin.Name = "lblAutoLogin";
            lblAutoLogin.Size = new System.Drawing.Size(100, 23);
            lblAutoLogin.TabIndex = 3;
            lblAutoLogin.Text = "Auto-Login:";

            // toggleAutoLogin
            toggleAutoLogin.Location = new System.Drawing.Point(150, 95);
            toggleAutoLogin.Name = "toggleAutoLogin";
            toggleAutoLogin.Size = new System.Drawing.Size(50, 20);
            toggleAutoLogin.TabIndex = 4;
            toggleAutoLogin.UseSelectable = true;

            // btnResetToken
            btnResetToken.BackColor = System.Drawing.Color.Transparent;
            btnResetToken.BaseColor = System.Drawing.Color.FromArgb(234, 179, 8);
            btnResetToken.Font = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Bold);
            btnResetToken.Location = new System.Drawing.Point(20, 135);
            btnResetToken.Name = "btnResetToken";
            btnResetToken.Rounded = false;
            btnResetToken.Size = new System.Drawing.Size(200, 32);
            btnResetToken.TabIndex = 5;
            btnResetToken.Text = "Session zurücksetzen";
            btnResetToken.TextColor = System.Drawing.Color.White;


            // panelActions
            panelActions.BackColor = System.Drawing.Color.White;
            panelActions.Controls.Add(btnLogout);
            panelActions.Controls.Add(btnDeleteAccount);
            panelActions.EdgeColor = System.Drawing.Color.FromArgb(237, 242, 246);
            panelActions.Location = new System.Drawing.Point(20, 290);
            panelActions.Name = "panelActions";
            panelActions.Padding = new Padding(16);
            panelActions.Size = new System.Drawing.Size(940, 90);
            panelActions.SmoothingType = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            panelActions.TabIndex = 3;

            // btnLogout
            btnLogout.BackColor = System.Drawing.Color.Transparent;
            btnLogout.BaseColor = System.Drawing.Color.FromArgb(239, 68, 68);
            btnLogout.Font = new System.Drawing.Font("Segoe UI", 10F, FontStyle.Bold);
            btnLogout.Location = new System.Drawing.Point(20, 25);
            btnLogout.Name = "btnLogout";
            btnLogout.Rounded = false;
            btnLogout.Size = new System.Drawing.Size(160, 40);
            btnLogout.TabIndex = 0;
            btnLogout.Text = "Abmelden";
            btnLogout.TextColor = System.Drawing.Color.White;

            // btnDeleteAccount
            btnDeleteAccount.BackColor = System.Drawing.Color.Transparent;
            btnDeleteAccount.BaseColor = System.Drawing.Color.FromArgb(107, 114, 128);
            btnDeleteAccount.Font = new System.Drawing.Font("Segoe UI", 10F, FontStyle.Bold);
            btnDeleteAccount.Location = new System.Drawing.Point(200, 25);
            btnDeleteAccount.Name = "btnDeleteAccount";
            btnDeleteAccount.Rounded = false;
            btnDeleteAccount.Size = new System.Drawing.Size(200, 40);
            btnDeleteAccount.TabIndex = 1;
            btnDeleteAccount.Text = "Account löschen";
            btnDeleteAccount.TextColor = System.Drawing.Color.White;


            // AccountPage
            BackColor = System.Drawing.Color.FromArgb(237, 242, 246);
            Controls.Add(lblHeader);
            Controls.Add(panelUser);
            Controls.Add(panelSecurity);
            Controls.Add(panelActions);
            Name = "AccountPage";
            Size = new System.Drawing.Size(990, 696);

            panelUser.ResumeLayout(false);
            panelUser.PerformLayout();
            panelSecurity.ResumeLayout(false);
            panelActions.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
