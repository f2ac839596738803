/*
 * Drives MainForm and NewsPage on the shared UI thread and checks their state through private
 * fields. Every body goes through Ui.Run, and each wait uses Ui.Pump so that page switches and
 * browser setup can finish.
 */
using FontAwesome.Sharp;
using Microsoft.Web.WebView2.WinForms;
using QuameTro.Launcher.Core;
using QuameTro.Launcher.UI;
using QuameTro.Launcher.UI.Components;
using System;
using System.Windows.Forms;
using Xunit;

namespace QuameTro.Launcher.Tests
{
    [Collection("Launcher")]
    public class UiTests
    {
        /// <summary>
        /// xUnit creates a new instance per test, so each test starts with fresh settings and its
        /// own game folder.
        /// </summary>
        public UiTests(LauncherFixture env) => env.Reset();

        [Fact]
        public void Main_window_holds_six_pages_and_the_navbar_switches_them()
        {
            Ui.Run(() =>
            {
                using var main = new MainForm(new LauncherCore());
                main.Show();

                var pages = new (string Button, Type Page)[]
                {
                    ("btnPlay", typeof(PlayPage)), ("btnModpack", typeof(ModpackPage)), ("btnNews", typeof(NewsPage)),
                    ("btnSettings", typeof(SettingsPage)), ("btnAccount", typeof(AccountPage)), ("btnDashboard", typeof(DashboardPage))
                };
                // The navigation panel must hold exactly six child controls, matching the six
                // entries in pages.
                Assert.Equal(6, Ui.Field<Panel>(main, "panelNavContent").Controls.Count);

                foreach (var (button, page) in pages)
                {
                    Ui.Field<IconButton>(main, button).PerformClick();
                    // Pumping lets the page switch triggered by the click complete, and the button
                    // name becomes the failure message.
                    Assert.True(Ui.Pump(() => Ui.Field<UserControl>(main, "_currentPage")?.GetType() == page), button);
                    Assert.True(Ui.Field<UserControl>(main, "_currentPage").Visible);
                }
                main.Hide();
            });
        }

        [Fact]
        public void News_page_opens_on_the_browser_stand_in_without_an_error()
        {
            Ui.Run(() =>
            {
                var boxes = Ui.AnswerMessageBoxes(DialogResult.OK);
                using var page = new NewsPage(new LauncherCore());
                var web = Ui.Field<WebView2>(page, "webViewNews");

                // Waits up to 3000 ms for the browser core; any message box shown meanwhile is
                // answered with OK and recorded, so an empty list means no error dialog appeared.
                Assert.True(Ui.Pump(() => web.CoreWebView2 != null, 3000));
                Assert.Empty(boxes);
                Assert.Equal("https://www.news-portal.example/changelog_embed.php", web.Source.ToString());
            });
        }
    }
}
