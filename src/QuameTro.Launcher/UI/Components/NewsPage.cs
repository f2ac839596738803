/*
 * Hosts a WebView2 browser that shows a fixed changelog page in a launcher panel, then turns off
 * its context menus and developer tools.
 */
using QuameTro.Launcher.Core;
using Microsoft.Web.WebView2.WinForms;

namespace QuameTro.Launcher.UI.Components;

public class NewsPage : UserControl
{
    private readonly LauncherCore _core;
    private System.ComponentModel.IContainer components = null;
    private WebView2 webViewNews;

    public NewsPage(LauncherCore core)
    {
        _core = core;
        InitializeComponent();
        if (!DesignMode)
        {
            // Not awaited, so the constructor returns before the browser is ready, and a setup
            // failure shows only as the message box below.
            InitializeBrowserAsync();
        }
    }

    private async Task InitializeBrowserAsync()
    {
        try
        {
            // CoreWebView2 is null until this completes, so the settings below must come after it.
            await webViewNews.EnsureCoreWebView2Async();
            webViewNews.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
            webViewNews.CoreWebView2.Settings.AreDevToolsEnabled = false;
        }
        catch
        {
            MessageBox.Show("Fehler beim initialisieren des News-Fensters.", "NewsPage", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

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
        components = new System.ComponentModel.Container();
        webViewNews = new WebView2();
        ((System.ComponentModel.ISupportInitialize)webViewNews).BeginInit();
        SuspendLayout();
        webViewNews.AllowExternalDrop = false;
        webViewNews.CreationProperties = null;
        webViewNews.DefaultBackgroundColor = Color.White;
        webViewNews.Location = new Point(0, 0);
        webViewNews.Name = "webViewNews";
        webViewNews.Size = new Size(990, 696);
        webViewNews.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        webViewNews.ZoomFactor = 1D;
        webViewNews.Source = new Uri("https://www.news-portal.example/changelog_embed.php", UriKind.Absolute);
        AutoScaleMode = AutoScaleMode.None;
        BackColor = Color.FromArgb(237, 242, 246);
        Controls.Add(webViewNews);
        Name = "NewsPage";
        Size = new Size(990, 696);
        ((System.ComponentModel.ISupportInitialize)webViewNews).EndInit();
        ResumeLayout(false);
    }
}
