/*
 * The main launcher window is a fixed 1200×720 form with a left navbar of icon buttons and a
 * content panel that shows one page at a time. The constructor builds all six pages, caches them
 * by type and adds them hidden to the content panel. A navbar click cancels any running animation,
 * resets all button colours, slides a purple indicator to the clicked button while fading that
 * button to its active colours, and switches the page only if both animations finish. Logout comes
 * from the core's ForcedLogout event or from the settings and account pages; it raises OnLogout
 * and hides the form. Closing is cancelled and turned into OnRequestExit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using QuameTro.Launcher.Core;
using QuameTro.Launcher.UI.Components;
using QuameTro.Launcher.Core.Settings;
using QuameTro.Launcher.Core.Discord;

namespace QuameTro.Launcher.UI
{
    public class MainForm : MaterialSkin.Controls.MaterialForm
    {
        /// <summary>
        /// Static, so every MainForm shares one presence service. It is started in both the
        /// constructor and OnShown, and disposed in OnFormClosing.
        /// </summary>
        public static DiscordRpcService Rpc = new DiscordRpcService();
        private readonly LauncherCore _core;
        public event Action OnLogout;
        public event Action OnRequestExit;
        /// <summary>
        /// Keyed by the page's runtime type, as CachePage uses GetType(). Holds at most one
        /// instance per type.
        /// </summary>
        private readonly Dictionary<Type, UserControl> _pageCache = new();
        static readonly Color NavBaseBack = Color.FromArgb(30, 41, 59);   // #1E293B Nav-Dark
        static readonly Color NavHoverBack = Color.FromArgb(30, 41, 59);   // #1E293B  (hover == base)
        static readonly Color NavActiveBack = Color.FromArgb(40, 51, 69);   // #283345

        static readonly Color NavBaseFore = Color.FromArgb(208, 213, 216);   // #D0D5D8 Grey-Light
        static readonly Color NavBaseIcon = Color.FromArgb(237, 242, 246);   // #EDF2F6

        static readonly Color NavActiveFore = Color.White;
        static readonly Color NavActiveIcon = Color.White;
        private Panel _navIndicator;
        /// <summary>
        /// Replaced on every navbar click, so only the latest click's animation can run to
        /// completion and show its page.
        /// </summary>
        private CancellationTokenSource _navAnimCts;
        /// <summary>
        /// Null until the first ShowPage. ShowPage compares against it by reference to skip
        /// re-showing the visible page.
        /// </summary>
        private UserControl _currentPage;
        private ModpackPage _modpackPage;
        private PlayPage _playPage;
        private SettingsPage _settingsPage;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Rpc.Start();
        }
        /// <summary>
        /// Order matters here: InitializeComponent creates the panels and buttons that every later
        /// step touches. Pages must be cached before MountCachedPages adds them to the content
        /// panel. SetupNavbar must create _navIndicator before ActivateButton animates it.
        /// </summary>
        public MainForm(LauncherCore core)
        {
            _core = core;
            InitializeComponent();
            Rpc.Start();
            Rpc.SetLauncherIdle();



            // DoubleBuffered is a protected Control property, so it is set through reflection with
            // NonPublic. This reduces flicker while the indicator moves and pages swap.
            typeof(Panel).InvokeMember(
                "DoubleBuffered",
                System.Reflection.BindingFlags.SetProperty |
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic,
                null,
                panelNavbar,
                new object[] { true });


            typeof(Panel).InvokeMember(
                "DoubleBuffered",
                System.Reflection.BindingFlags.SetProperty |
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic,
                null,
                panelNavContent,
                new object[] { true });

            var settings = SettingsManager.Current;


            // Replaces the placeholder text set in InitializeComponent with the versions from the
            // current settings.
            lblVersion.Text = $"Launcher v{settings.LauncherVersion} - Modpack v{settings.ModpackVersion}";

            // Kept in fields so that GetOrCreatePage hands back these same instances for their
            // types.
            _modpackPage = new ModpackPage(_core);
            _playPage = new PlayPage(_core);
            _settingsPage = CreateSettingsPage();

            CachePage(_modpackPage);
            CachePage(_playPage);
            CachePage(_settingsPage);

            CachePage(new DashboardPage(_core));
            CachePage(new NewsPage(_core));
            CachePage(CreateAccountPage());

            MountCachedPages();

            SetupNavbar();
            // ActivateButton is async, so the constructor returns before the dashboard appears.
            // The content panel stays empty until the roughly 180 ms animation ends.
            ActivateButton(btnDashboard, typeof(DashboardPage)); // startseite
            // Unsubscribed in Dispose.
            _core.ForcedLogout += Core_ForcedLogout;
        }

        private void Core_ForcedLogout()
        {
            // The event may be raised off the UI thread. Invoke re-runs this method on the UI
            // thread and blocks the caller until it finishes.
            if (InvokeRequired)
            {
                Invoke(new Action(Core_ForcedLogout));
                return;
            }
            OnLogout?.Invoke();
            Hide();
        }

        private void CachePage(UserControl page)
        {
            _pageCache[page.GetType()] = page;
        }

        private UserControl GetOrCreatePage(Type pageType)
        {
            // The constructor caches all six navbar page types, so for them the switch below is
            // only reached if the cache no longer holds them.
            if (_pageCache.TryGetValue(pageType, out var cachedPage))
            {
                return cachedPage;
            }

            UserControl page = pageType switch
            {
                _ when pageType == typeof(DashboardPage) => new DashboardPage(_core),
                _ when pageType == typeof(NewsPage) => new NewsPage(_core),
                _ when pageType == typeof(ModpackPage) => _modpackPage,
                _ when pageType == typeof(PlayPage) => _playPage,
                _ when pageType == typeof(SettingsPage) => _settingsPage,
                _ when pageType == typeof(AccountPage) => CreateAccountPage(),
                _ => (UserControl)Activator.CreateInstance(pageType, _core)
            };

            _pageCache[pageType] = page;
            return page;
        }

        private void MountCachedPages()
        {
            panelNavContent.SuspendLayout();
            try
            {
                // Clear removes the controls from the panel without disposing them.
                panelNavContent.Controls.Clear();

                foreach (var page in _pageCache.Values)
                {
                    // Every page fills the panel and starts hidden, so they overlap and only
                    // ShowPage makes one visible.
                    page.Dock = DockStyle.Fill;
                    page.Visible = false;
                    panelNavContent.Controls.Add(page);
                }
            }
            finally
            {
                panelNavContent.ResumeLayout(performLayout: true);
            }
        }

        private void ShowPage(Type pageType)
        {
            var page = GetOrCreatePage(pageType);
            if (ReferenceEquals(_currentPage, page))
            {
                return;
            }

            panelNavContent.SuspendLayout();
            try
            {
                if (_currentPage != null)
                {
                    _currentPage.Visible = false;
                }

                // A page created by GetOrCreatePage after MountCachedPages is not in the panel
                // yet, so it is added here before being shown.
                if (!panelNavContent.Controls.Contains(page))
                {
                    page.Dock = DockStyle.Fill;
                    page.Visible = false;
                    panelNavContent.Controls.Add(page);
                }

                page.Visible = true;
                page.BringToFront();
                _currentPage = page;
            }
            finally
            {
                panelNavContent.ResumeLayout(performLayout: true);
            }
        }

        private void SetupNavbar()
        {
            // A 6 px bar placed at the Dashboard button's position and height, so the first
            // animation starts from there.
            _navIndicator = new Panel
            {
                Width = 6,
                Height = btnDashboard.Height,
                Left = 0,
                Top = btnDashboard.Top,
                BackColor = Color.FromArgb(124, 58, 237)
            };

            panelNavbar.Controls.Add(_navIndicator);
            // Buttons also start at x 0, so the bar must be brought to the front to be drawn over
            // them.
            _navIndicator.BringToFront();
            ApplyBaseNavStyles();

            btnDashboard.Click += (s, e) => ActivateButton(btnDashboard, typeof(DashboardPage));
            btnPlay.Click += (s, e) => ActivateButton(btnPlay, typeof(PlayPage));
            btnModpack.Click += (s, e) => ActivateButton(btnModpack, typeof(ModpackPage));
            btnNews.Click += (s, e) => ActivateButton(btnNews, typeof(NewsPage));
            btnSettings.Click += (s, e) => ActivateButton(btnSettings, typeof(SettingsPage));
            btnAccount.Click += (s, e) => ActivateButton(btnAccount, typeof(AccountPage));

        }

        private void ApplyBaseNavStyles()
        {


            foreach (Control c in panelNavbar.Controls)
            {
                if (c is FontAwesome.Sharp.IconButton btn)
                {
                    btn.BackColor = NavBaseBack;
                    btn.ForeColor = NavBaseFore;
                    btn.IconColor = NavBaseIcon;
                }
            }
        }


        private void ResetButtons()
        {
            foreach (Control c in panelNavbar.Controls)
            {
                if (c is FontAwesome.Sharp.IconButton b)
                {
                    b.BackColor = NavBaseBack;
                    b.ForeColor = NavBaseFore;
                    b.IconColor = NavBaseIcon;
                }
            }
        }
        async void ActivateButton(FontAwesome.Sharp.IconButton btn, Type pageType)
        {
            // Cancelling the previous token makes that click's animation throw and return before
            // ShowPage. With rapid clicks only the last one switches pages.
            _navAnimCts?.Cancel();
            _navAnimCts = new CancellationTokenSource();
            var ct = _navAnimCts.Token;

            // After this reset the clicked button also holds the base colours, so its fade always
            // starts from them, e.g. back colour (30,41,59) towards (40,51,69).
            ResetButtons(); // alle Buttons auf den Grundzustand zurücksetzen

            try
            {
                var moveTask = AnimateIndicatorAsync(btn.Top, btn.Height, durationMs: 180, ct);
                var colorTask = AnimateButtonColorsAsync(
                    btn,
                    btn.BackColor, NavActiveBack,
                    btn.ForeColor, NavActiveFore,
                    btn.IconColor, NavActiveIcon,
                    durationMs: 160, ct);


                // Task.Delay throws TaskCanceledException, which derives from
                // OperationCanceledException, so the catch below handles a cancel from either
                // task.
                await Task.WhenAll(moveTask, colorTask);
            }
            catch (OperationCanceledException)
            {
                return; // abgebrochen -> Seite nicht wechseln
            }

            ShowPage(pageType);
        }
        /// <summary>
        /// Starts from wherever the bar currently is, so a cancelled slide is continued from its
        /// midpoint. Example: Top 80 to 400 over 180 ms; at 90 ms t = 0.5, eased to 0.875, so Top =
        /// 80 + 320 × 0.875 = 360.
        /// </summary>
        async Task AnimateIndicatorAsync(int targetTop, int targetHeight, int durationMs, CancellationToken ct)
        {
            int startTop = _navIndicator.Top;
            int startHeight = _navIndicator.Height;

            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < durationMs)
            {
                ct.ThrowIfCancellationRequested();

                float t = (float)sw.ElapsedMilliseconds / durationMs;
                t = EaseOutCubic(t);

                _navIndicator.Top = (int)(startTop + (targetTop - startTop) * t);
                _navIndicator.Height = (int)(startHeight + (targetHeight - startHeight) * t);

                await Task.Delay(16, ct); // ~60fps
            }

            // The loop exits on time rather than at t = 1, and int casts truncate, so the exact
            // target is set afterwards.
            _navIndicator.Top = targetTop;
            _navIndicator.Height = targetHeight;
        }
        /// <summary>
        /// Interpolates R, G and B only; the result is always opaque. Channels truncate, e.g. 30 to
        /// 41 at t = 0.5 gives 35.
        /// </summary>
        static Color Lerp(Color a, Color b, float t)
        {
            int rr = (int)(a.R + (b.R - a.R) * t);
            int gg = (int)(a.G + (b.G - a.G) * t);
            int bb = (int)(a.B + (b.B - a.B) * t);
            return Color.FromArgb(rr, gg, bb);
        }
        /// <summary>
        /// Clamping keeps t within 0..1 even if the elapsed time passes the duration. The curve
        /// starts fast and settles slowly: t = 0.5 gives 1 − 0.5³ = 0.875.
        /// </summary>
        static float EaseOutCubic(float t)
        {
            t = Math.Clamp(t, 0, 1);
            return 1f - (float)Math.Pow(1f - t, 3);
        }
        /// <summary>
        /// Uses the same timed loop as the indicator animation, writing all three colours each
        /// frame, then snaps them to the targets.
        /// </summary>
        async Task AnimateButtonColorsAsync(
       FontAwesome.Sharp.IconButton btn,
       Color fromBack, Color toBack,
       Color fromFore, Color toFore,
       Color fromIcon, Color toIcon,
       int durationMs, CancellationToken ct)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < durationMs)
            {
                ct.ThrowIfCancellationRequested();

                float t = (float)sw.ElapsedMilliseconds / durationMs;
                t = EaseOutCubic(t);

                btn.BackColor = Lerp(fromBack, toBack, t);
                btn.ForeColor = Lerp(fromFore, toFore, t);
                btn.IconColor = Lerp(fromIcon, toIcon, t);

                await Task.Delay(16, ct);
            }

            btn.BackColor = toBack;
            btn.ForeColor = toFore;
            btn.IconColor = toIcon;
        }

        private SettingsPage CreateSettingsPage()
        {
            var page = new SettingsPage(_core);
            // Raises OnLogout before hiding; the form is hidden, not closed or disposed.
            page.OnLogoutRequest += () =>
            {
                OnLogout?.Invoke();
                this.Hide();
            };
            return page;
        }

        private AccountPage CreateAccountPage()
        {
            var page = new AccountPage(_core);
            page.OnLogoutRequest += () =>
            {
                OnLogout?.Invoke();
                this.Hide();
            };
            return page;
        }

        /// <summary>
        /// Cancelling means this form never closes through this path. It disposes the shared
        /// presence service and leaves the exit to the OnRequestExit subscriber.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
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
            // ControlBox is off, so this button and btnClose stand in for the title-bar buttons.
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Never assigned in this class; the null check in Dispose covers that.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel panelNavbar;
        private FontAwesome.Sharp.IconButton btnDashboard;
        private FontAwesome.Sharp.IconButton btnPlay;
        private FontAwesome.Sharp.IconButton btnModpack;
        private FontAwesome.Sharp.IconButton btnAccount;
        private FontAwesome.Sharp.IconButton btnSettings;
        private FontAwesome.Sharp.IconButton btnNews;
        private MaterialSkin.Controls.MaterialLabel lblVersion;
        private Panel panelNavContent;
        private FontAwesome.Sharp.IconButton btnClose;
        private FontAwesome.Sharp.IconButton btnMinimize;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true, so the core stops holding a reference to this
            // form.
            _core.ForcedLogout -= Core_ForcedLogout;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fixed layout: a 210 px navbar with 80 px buttons stacked from y 80 to 480, and the
        /// content panel 24 px down under the form's top padding.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            panelNavbar = new Panel();
            lblVersion = new MaterialSkin.Controls.MaterialLabel();
            btnAccount = new FontAwesome.Sharp.IconButton();
            btnSettings = new FontAwesome.Sharp.IconButton();
            btnNews = new FontAwesome.Sharp.IconButton();
            btnModpack = new FontAwesome.Sharp.IconButton();
            btnPlay = new FontAwesome.Sharp.IconButton();
            btnDashboard = new FontAwesome.Sharp.IconButton();
            panelNavContent = new Panel();
            btnClose = new FontAwesome.Sharp.IconButton();
            btnMinimize = new FontAwesome.Sharp.IconButton();
            panelNavbar.SuspendLayout();
            SuspendLayout();
            // 
            // panelNavbar
            // 
            panelNavbar.BackColor = Color.FromArgb(30, 41, 59);
            panelNavbar.Controls.Add(lblVersion);
            panelNavbar.Controls.Add(btnAccount);
            panelNavbar.Controls.Add(btnSettings);
            panelNavbar.Controls.Add(btnNews);
            panelNavbar.Controls.Add(btnModpack);
            panelNavbar.Controls.Add(btnPlay);
            panelNavbar.Controls.Add(btnDashboard);
            panelNavbar.Location = new Point(0, 0);
            panelNavbar.Margin = new Padding(0);
            panelNavbar.Name = "panelNavbar";
            panelNavbar.Size = new Size(210, 720);
            panelNavbar.TabIndex = 0;
            // 
            // lblVersion
            // 
            lblVersion.Anchor = AnchorStyles.None;
            lblVersion.AutoSize = true;
            lblVersion.BackColor = Color.FromArgb(237, 242, 246);
            lblVersion.Depth = 0;
            lblVersion.Font = new Font("Roboto", 12F, FontStyle.Italic, GraphicsUnit.Pixel);
            lblVersion.FontType = MaterialSkin.MaterialSkinManager.fontType.Body1;
            lblVersion.ForeColor = Color.FromArgb(237, 242, 246);
            lblVersion.HighEmphasis = true;
            lblVersion.Location = new Point(18, 698);
            lblVersion.Margin = new Padding(5);
            lblVersion.MouseState = MaterialSkin.MouseState.HOVER;
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new Size(176, 14);
            lblVersion.TabIndex = 6;
            lblVersion.Text = "Launcher v1.0.0 - Modpack 1.0.0";
            // 
            // btnAccount
            // 
            btnAccount.FlatAppearance.BorderSize = 0;
            btnAccount.FlatAppearance.MouseDownBackColor = Color.FromArgb(40, 51, 69);
            btnAccount.FlatAppearance.MouseOverBackColor = Color.FromArgb(30, 41, 59);
            btnAccount.FlatStyle = FlatStyle.Flat;
            btnAccount.Font = new Font("Segoe UI", 17F, FontStyle.Bold, GraphicsUnit.Pixel);
            btnAccount.ForeColor = Color.FromArgb(208, 213, 216);
            btnAccount.IconChar = FontAwesome.Sharp.IconChar.CircleUser;
            btnAccount.IconColor = Color.FromArgb(237, 242, 246);
            btnAccount.IconFont = FontAwesome.Sharp.IconFont.Auto;
            btnAccount.ImageAlign = ContentAlignment.MiddleLeft;
            btnAccount.Location = new Point(0, 480);
            btnAccount.Margin = new Padding(0);
            btnAccount.Name = "btnAccount";
            btnAccount.Size = new Size(210, 80);
            btnAccount.TabIndex = 5;
            btnAccount.Text = "Account";
            btnAccount.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnAccount.UseVisualStyleBackColor = true;
            // 
            // btnSettings
            // 
            btnSettings.FlatAppearance.BorderSize = 0;
            btnSettings.FlatAppearance.MouseDownBackColor = Color.FromArgb(40, 51, 69);
            btnSettings.FlatAppearance.MouseOverBackColor = Color.FromArgb(30, 41, 59);
            btnSettings.FlatStyle = FlatStyle.Flat;
            btnSettings.Font = new Font("Segoe UI", 17F, FontStyle.Bold, GraphicsUnit.Pixel);
            btnSettings.ForeColor = Color.FromArgb(208, 213, 216);
            btnSettings.IconChar = FontAwesome.Sharp.IconChar.Gear;
            btnSettings.IconColor = Color.FromArgb(237, 242, 246);
            btnSettings.IconFont = FontAwesome.Sharp.IconFont.Auto;
            btnSettings.ImageAlign = ContentAlignment.MiddleLeft;
            btnSettings.Location = new Point(0, 400);
            btnSettings.Margin = new Padding(0);
            btnSettings.Name = "btnSettings";
            btnSettings.Size = new Size(210, 80);
            btnSettings.TabIndex = 4;
            btnSettings.Text = "Einstellungen";
            btnSettings.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnSettings.UseVisualStyleBackColor = true;
            // 
            // btnNews
            // 
            btnNews.FlatAppearance.BorderSize = 0;
            btnNews.FlatAppearance.MouseDownBackColor = Color.FromArgb(40, 51, 69);
            btnNews.FlatAppearance.MouseOverBackColor = Color.FromArgb(30, 41, 59);
            btnNews.FlatStyle = FlatStyle.Flat;
            btnNews.Font = new Font("Segoe UI", 17F, FontStyle.Bold, GraphicsUnit.Pixel);
            btnNews.ForeColor = Color.FromArgb(208, 213, 216);
            btnNews.IconChar = FontAwesome.Sharp.IconChar.Newspaper;
            btnNews.IconColor = Color.FromArgb(237, 242, 246);
            btnNews.IconFont = FontAwesome.Sharp.IconFont.Auto;
            btnNews.ImageAlign = ContentAlignment.MiddleLeft;
            btnNews.Location = new Point(0, 320);
            btnNews.Margin = new Padding(0);
            btnNews.Name = "btnNews";
            btnNews.Size = new Size(210, 80);
            btnNews.TabIndex = 3;
            btnNews.Text = "News";
            btnNews.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnNews.UseVisualStyleBackColor = true;
            // 
            // btnModpack
            // 
            btnModpack.FlatAppearance.BorderSize = 0;
            btnModpack.FlatAppearance.MouseDownBackColor = Color.FromArgb(40, 51, 69);
            btnModpack.FlatAppearance.MouseOverBackColor = Color.FromArgb(30, 41, 59);
            btnModpack.FlatStyle = FlatStyle.Flat;
            btnModpack.Font = new Font("Segoe UI", 17F, FontStyle.Bold, GraphicsUnit.Pixel);
            btnModpack.ForeColor = Color.FromArgb(208, 213, 216);
            btnModpack.IconChar = FontAwesome.Sharp.IconChar.Cubes;
            btnModpack.IconColor = Color.FromArgb(237, 242, 246);
            btnModpack.IconFont = FontAwesome.Sharp.IconFont.Auto;
            btnModpack.ImageAlign = ContentAlignment.MiddleLeft;
            btnModpack.Location = new Point(0, 240);
            btnModpack.Margin = new Padding(0);
            btnModpack.Name = "btnModpack";
            btnModpack.Size = new Size(210, 80);
            btnModpack.TabIndex = 2;
            btnModpack.Text = "Modpack";
            btnModpack.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnModpack.UseVisualStyleBackColor = true;
            // 
            // btnPlay
            // 
            btnPlay.FlatAppearance.BorderSize = 0;
            btnPlay.FlatAppearance.MouseDownBackColor = Color.FromArgb(40, 51, 69);
            btnPlay.FlatAppearance.MouseOverBackColor = Color.FromArgb(30, 41, 59);
            btnPlay.FlatStyle = FlatStyle.Flat;
            btnPlay.Font = new Font("Segoe UI", 17F, FontStyle.Bold, GraphicsUnit.Pixel);
            btnPlay.ForeColor = Color.FromArgb(208, 213, 216);
            btnPlay.IconChar = FontAwesome.Sharp.IconChar.CirclePlay;
            btnPlay.IconColor = Color.FromArgb(237, 242, 246);
            btnPlay.IconFont = FontAwesome.Sharp.IconFont.Auto;
            btnPlay.ImageAlign = ContentAlignment.MiddleLeft;
            btnPlay.Location = new Point(0, 160);
            btnPlay.Margin = new Padding(0);
            btnPlay.Name = "btnPlay";
            btnPlay.Size = new Size(210, 80);
            btnPlay.TabIndex = 1;
            btnPlay.Text = "Play";
            btnPlay.TextAlign = ContentAlignment.MiddleLeft;
            btnPlay.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnPlay.UseVisualStyleBackColor = true;
            // 
            // btnDashboard
            // 
            btnDashboard.BackColor = Color.FromArgb(30, 41, 59);
            btnDashboard.FlatAppearance.BorderSize = 0;
            btnDashboard.FlatAppearance.MouseDownBackColor = Color.FromArgb(40, 51, 69);
            btnDashboard.FlatAppearance.MouseOverBackColor = Color.FromArgb(30, 41, 59);
            btnDashboard.FlatStyle = FlatStyle.Flat;
            btnDashboard.Font = new Font("Segoe UI", 17F, FontStyle.Bold, GraphicsUnit.Pixel);
            btnDashboard.ForeColor = Color.FromArgb(208, 213, 216);
            btnDashboard.IconChar = FontAwesome.Sharp.IconChar.ChartColumn;
            btnDashboard.IconColor = Color.FromArgb(237, 242, 246);
            btnDashboard.IconFont = FontAwesome.Sharp.IconFont.Auto;
            btnDashboard.ImageAlign = ContentAlignment.MiddleLeft;
            btnDashboard.Location = new Point(0, 80);
            btnDashboard.Margin = new Padding(0);
            btnDashboard.Name = "btnDashboard";
            btnDashboard.Size = new Size(210, 80);
            btnDashboard.TabIndex = 0;
            btnDashboard.Text = "Dashboard";
            btnDashboard.TextAlign = ContentAlignment.MiddleRight;
            btnDashboard.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnDashboard.UseVisualStyleBackColor = false;
            // 
            // panelNavContent
            // 
            panelNavContent.BackColor = Color.FromArgb(237, 242, 246);
            panelNavContent.Location = new Point(210, 24);
            panelNavContent.Margin = new Padding(0);
            panelNavContent.Name = "panelNavContent";
            panelNavContent.Size = new Size(990, 696);
            panelNavContent.TabIndex = 1;
            // 
            // btnClose
            // 
            btnClose.BackColor = Color.Red;
            btnClose.FlatAppearance.BorderColor = Color.Yellow;
            btnClose.FlatAppearance.BorderSize = 0;
            btnClose.FlatAppearance.MouseDownBackColor = Color.Yellow;
            btnClose.FlatAppearance.MouseOverBackColor = Color.Yellow;
            btnClose.IconChar = FontAwesome.Sharp.IconChar.Xmark;
            btnClose.IconColor = Color.Red;
            btnClose.IconFont = FontAwesome.Sharp.IconFont.Auto;
            btnClose.IconSize = 10000;
            btnClose.Location = new Point(1177, 2);
            btnClose.Margin = new Padding(0);
            btnClose.Name = "btnClose";
            btnClose.Padding = new Padding(4);
            btnClose.Size = new Size(20, 20);
            btnClose.TabIndex = 12;
            btnClose.UseVisualStyleBackColor = false;
            btnClose.Click += btnClose_Click;
            // 
            // btnMinimize
            // 
            btnMinimize.BackColor = Color.Yellow;
            btnMinimize.FlatAppearance.BorderColor = Color.Yellow;
            btnMinimize.FlatAppearance.BorderSize = 0;
            btnMinimize.FlatAppearance.MouseDownBackColor = Color.Yellow;
            btnMinimize.FlatAppearance.MouseOverBackColor = Color.Yellow;
            btnMinimize.IconChar = FontAwesome.Sharp.IconChar.Xmark;
            btnMinimize.IconColor = Color.Yellow;
            btnMinimize.IconFont = FontAwesome.Sharp.IconFont.Auto;
            btnMinimize.IconSize = 10000;
            btnMinimize.Location = new Point(1157, 2);
            btnMinimize.Margin = new Padding(0);
            btnMinimize.Name = "btnMinimize";
            btnMinimize.Padding = new Padding(4);
            btnMinimize.Size = new Size(20, 20);
            btnMinimize.TabIndex = 11;
            btnMinimize.UseVisualStyleBackColor = false;
            btnMinimize.Click += btnMinimize_Click;
            // 
            // MainForm
            // 
            BackColor = Color.FromArgb(237, 242, 246);
            ClientSize = new Size(1200, 720);
            ControlBox = false;
            Controls.Add(btnClose);
            Controls.Add(btnMinimize);
            Controls.Add(panelNavContent);
            Controls.Add(panelNavbar);
            ForeColor = Color.FromArgb(237, 242, 246);
            FormStyle = FormStyles.ActionBar_None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MaximumSize = new Size(1200, 720);
            MinimumSize = new Size(1200, 720);
            Name = "MainForm";
            Padding = new Padding(3, 24, 3, 3);
            Sizable = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "QuameTro Launcher";
            panelNavbar.ResumeLayout(false);
            panelNavbar.PerformLayout();
            ResumeLayout(false);
        }
    }
}
