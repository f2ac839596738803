using ReaLTaiizor.Controls;
using Panel = ReaLTaiizor.Controls.Panel;
using QuameTro.Launcher.UI.Components;

namespace QuameTro.Launcher.UI.Components
{
    partial class DashboardPage
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            lblHeaderDashboard = new BigLabel();
            panelUser = new Panel();
            lblphLauncherStatus = new BigLabel();
            lblUsername = new System.Windows.Forms.Label();
            lblUUID = new System.Windows.Forms.Label();
            lblLauncherVersion = new System.Windows.Forms.Label();
            lblModpackVersion = new System.Windows.Forms.Label();
            lblSyncState = new System.Windows.Forms.Label();
            panelServerStatus = new Panel();
            lblphServerStatus = new BigLabel();
            lblServerState = new System.Windows.Forms.Label();
            lblOnlinePlayers = new System.Windows.Forms.Label();
            lblServerPing = new System.Windows.Forms.Label();
            pictureBoxLogo = new System.Windows.Forms.PictureBox();
            webViewChangelog = new Microsoft.Web.WebView2.WinForms.WebView2();
            panelUser.SuspendLayout();
            panelServerStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxLogo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)webViewChangelog).BeginInit();
            SuspendLayout();
            // 
            // lblHeaderDashboard
            // 
            lblHeaderDashboard.BackColor = System.Drawing.Color.Transparent;
            lblHeaderDashboard.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            lblHeaderDashboard.ForeColor = System.Drawing.Color.FromArgb(30, 41, 59);
            lblHeaderDashboard.Location = new System.Drawing.Point(20, 15);
            lblHeaderDashboard.Name = "lblHeaderDashboard";
            lblHeaderDashboard.Size = new System.Drawing.Size(600, 45);
            lblHeaderDashboard.TabIndex = 0;
            lblHeaderDashboard.Text = "Dashboard";
            lblHeaderDashboard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelUser
            // 
            panelUser.BackColor = System.Drawing.Color.White;
            panelUser.Controls.Add(lblphLauncherStatus);
            panelUser.Controls.Add(lblUsername);
            panelUser.Controls.Add(lblUUID);
            panelUser.Controls.Add(lblLauncherVersion);
            panelUser.Controls.Add(lblModpackVersion);
            panelUser.Controls.Add(lblSyncState);
            panelUser.EdgeColor = System.Drawing.Color.FromArgb(237, 242, 246);
            panelUser.ForeColor = System.Drawing.Color.Black;
            panelUser.Location = new System.Drawing.Point(20, 80);
            panelUser.Name = "panelUser";
            panelUser.Padding = new System.Windows.Forms.Padding(16);
            panelUser.Size = new System.Drawing.Size(290, 210);
            panelUser.SmoothingType = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            panelUser.TabIndex = 1;
            // 
            // lblphLauncherStatus
            // 
            lblphLauncherStatus.BackColor = System.Drawing.Color.Transparent;
            lblphLauncherStatus.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold);
            lblphLauncherStatus.ForeColor = System.Drawing.Color.FromArgb(30, 64, 175);
            lblphLauncherStatus.Location = new System.Drawing.Point(16, 12);
            lblphLauncherStatus.Name = "lblphLauncherStatus";
            lblphLauncherStatus.Size = new System.Drawing.Size(250, 24);
            lblphLauncherStatus.TabIndex = 0;
            lblphLauncherStatus.Text = "Launcher Status";
            lblphLauncherStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUsername
            // 
            lblUsername.AutoSize = true;
            lblUsername.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            lblUsername.ForeColor = System.Drawing.Color.FromArgb(15, 23, 42);
            lblUsername.Location = new System.Drawing.Point(18, 55);
            lblUsername.Name = "lblUsername";
            lblUsername.Size = new System.Drawing.Size(79, 17);
            lblUsername.TabIndex = 1;
            lblUsername.Text = "Username: -";
            // 
            // lblUUID
            // 
            lblUUID.AutoSize = true;
            lblUUID.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            lblUUID.ForeColor = System.Drawing.Color.FromArgb(51, 65, 85);
            lblUUID.Location = new System.Drawing.Point(18, 80);
            lblUUID.Name = "lblUUID";
            lblUUID.Size = new System.Drawing.Size(50, 17);
            lblUUID.TabIndex = 2;
            lblUUID.Text = "UUID: -";
            // 
            // lblLauncherVersion
            // 
            lblLauncherVersion.AutoSize = true;
            lblLauncherVersion.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            lblLauncherVersion.ForeColor = System.Drawing.Color.FromArgb(51, 65, 85);
            lblLauncherVersion.Location = new System.Drawing.Point(18, 112);
            lblLauncherVersion.Name = "lblLauncherVersion";
            lblLauncherVersion.Size = new System.Drawing.Size(100, 17);
            lblLauncherVersion.TabIndex = 3;
            lblLauncherVersion.Text = "Launcher: v1.0.0";
            // 
            // lblModpackVersion
            // 
            lblModpackVersion.AutoSize = true;
            lblModpackVersion.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            lblModpackVersion.ForeColor = System.Drawing.Color.FromArgb(51, 65, 85);
            lblModpackVersion.Location = new System.Drawing.Point(18, 137);
            lblModpackVersion.Name = "lblModpackVersion";
            lblModpackVersion.Size = new System.Drawing.Size(103, 17);
            lblModpackVersion.TabIndex = 4;
            lblModpackVersion.Text = "Modpack: v1.0.0";
            // 
            // lblSyncState
            // 
            lblSyncState.AutoSize = true;
            lblSyncState.Font = new System.Drawing.Font("Segoe UI Semibold", 9.5F, System.Drawing.FontStyle.Bold);
            lblSyncState.ForeColor = System.Drawing.Color.Green;
            lblSyncState.Location = new System.Drawing.Point(18, 165);
            lblSyncState.Name = "lblSyncState";
            lblSyncState.Size = new System.Drawing.Size(61, 17);
            lblSyncState.TabIndex = 5;
            lblSyncState.Text = "Sync: OK";
            // 
            // panelServerStatus
            // 
            panelServerStatus.BackColor = System.Drawing.Color.White;
            panelServerStatus.Controls.Add(lblphServerStatus);
            panelServerStatus.Controls.Add(lblServerState);
            panelServerStatus.Controls.Add(lblOnlinePlayers);
            panelServerStatus.Controls.Add(lblServerPing);
            panelServerStatus.EdgeColor = System.Drawing.Color.FromArgb(237, 242, 246);
            panelServerStatus.ForeColor = System.Drawing.Color.Black;
            panelServerStatus.Location = new System.Drawing.Point(680, 80);
            panelServerStatus.Name = "panelServerStatus";
            panelServerStatus.Padding = new System.Windows.Forms.Padding(16);
            panelServerStatus.Size = new System.Drawing.Size(290, 210);
            panelServerStatus.SmoothingType = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            panelServerStatus.TabIndex = 2;
            // 
            // lblphServerStatus
            // 
            lblphServerStatus.BackColor = System.Drawing.Color.Transparent;
            lblphServerStatus.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold);
            lblphServerStatus.ForeColor = System.Drawing.Color.FromArgb(30, 64, 175);
            lblphServerStatus.Location = new System.Drawing.Point(16, 12);
            lblphServerStatus.Name = "lblphServerStatus";
            lblphServerStatus.Size = new System.Drawing.Size(250, 24);
            lblphServerStatus.TabIndex = 0;
            lblphServerStatus.Text = "Server Status";
            lblphServerStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblServerState
            // 
            lblServerState.AutoSize = true;
            lblServerState.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            lblServerState.ForeColor = System.Drawing.Color.FromArgb(15, 23, 42);
            lblServerState.Location = new System.Drawing.Point(18, 55);
            lblServerState.Name = "lblServerState";
            lblServerState.Size = new System.Drawing.Size(98, 17);
            lblServerState.TabIndex = 1;
            lblServerState.Text = "Status: OFFLINE";
            // 
            // lblOnlinePlayers
            // 
            lblOnlinePlayers.AutoSize = true;
            lblOnlinePlayers.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            lblOnlinePlayers.ForeColor = System.Drawing.Color.FromArgb(51, 65, 85);
            lblOnlinePlayers.Location = new System.Drawing.Point(18, 85);
            lblOnlinePlayers.Name = "lblOnlinePlayers";
            lblOnlinePlayers.Size = new System.Drawing.Size(96, 17);
            lblOnlinePlayers.TabIndex = 2;
            lblOnlinePlayers.Text = "Spieler: 0 / 100";
            // 
            // lblServerPing
            // 
            lblServerPing.AutoSize = true;
            lblServerPing.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            lblServerPing.ForeColor = System.Drawing.Color.FromArgb(51, 65, 85);
            lblServerPing.Location = new System.Drawing.Point(18, 115);
            lblServerPing.Name = "lblServerPing";
            lblServerPing.Size = new System.Drawing.Size(68, 17);
            lblServerPing.TabIndex = 3;
            lblServerPing.Text = "Ping: 0 ms";
            // 
            // pictureBoxLogo
            // 
            pictureBoxLogo.BackgroundImage = Properties.Resources.Logo;
            pictureBoxLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            pictureBoxLogo.Location = new System.Drawing.Point(330, 80);
            pictureBoxLogo.Name = "pictureBoxLogo";
            pictureBoxLogo.Size = new System.Drawing.Size(340, 210);
            pictureBoxLogo.TabIndex = 3;
            pictureBoxLogo.TabStop = false;
            // 
            // webViewChangelog
            // 
            webViewChangelog.AllowExternalDrop = true;
            webViewChangelog.CreationProperties = null;
            webViewChangelog.DefaultBackgroundColor = System.Drawing.Color.White;
            webViewChangelog.Location = new System.Drawing.Point(0, 318);
            webViewChangelog.Name = "webViewChangelog";
            webViewChangelog.Size = new System.Drawing.Size(990, 378);
            webViewChangelog.Source = new System.Uri("https://changelog-portal.example/changelog_embed.php", System.UriKind.Absolute);
            webViewChangelog.TabIndex = 1;
            webViewChangelog.ZoomFactor = 1D;
            // 
            // DashboardPage
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.FromArgb(237, 242, 246);
            Controls.Add(webViewChangelog);
            Controls.Add(lblHeaderDashboard);
            Controls.Add(panelUser);
            Controls.Add(pictureBoxLogo);
            Controls.Add(panelServerStatus);
            Margin = new System.Windows.Forms.Padding(0);
            Name = "DashboardPage";
            Size = new System.Drawing.Size(990, 696);
            panelUser.ResumeLayout(false);
            panelUser.PerformLayout();
            panelServerStatus.ResumeLayout(false);
            panelServerStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxLogo).EndInit();
            ((System.ComponentModel.ISupportInitialize)webViewChangelog).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private BigLabel lblHeaderDashboard;
        private Panel panelUser;
        private Panel panelServerStatus;
        private BigLabel lblphLauncherStatus;
        private BigLabel lblphServerStatus;
        private System.Windows.Forms.Label lblSyncState;
        private System.Windows.Forms.Label lblModpackVersion;
        private System.Windows.Forms.Label lblLauncherVersion;
        private System.Windows.Forms.Label lblUUID;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.Label lblServerPing;
        private System.Windows.Forms.Label lblOnlinePlayers;
        private System.Windows.Forms.Label lblServerState;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private Microsoft.Web.WebView2.WinForms.WebView2 webViewChangelog;
    }
}
