// Stand-in für Microsoft.Web.WebView2 (das echte Paket läuft unter Mono nicht: WebView2Loader.dll fehlt,
// das Zeichnen stürzt ab). Statt einer Webseite zeigt ein Label an, welche Seite angezeigt würde.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core
{
    // Einstellungen des Browsers (hier nur gespeichert).
    public class CoreWebView2Settings
    {
        public bool AreDefaultContextMenusEnabled { get; set; } = true;
        public bool AreDevToolsEnabled { get; set; } = true;
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        public bool IsSuccess => true;
    }

    // Browser-Kern: Navigate merkt sich die Adresse und meldet sie an das WebView2-Control.
    public class CoreWebView2
    {
        private readonly Action<string> _navigated;

        internal CoreWebView2(Action<string> navigated) => _navigated = navigated;

        public CoreWebView2Settings Settings { get; } = new CoreWebView2Settings();

        public string Source { get; private set; } = "about:blank";

        public void Navigate(string uri)
        {
            Source = uri ?? throw new ArgumentNullException(nameof(uri));
            _navigated(uri);
        }
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    // Erstellungsoptionen (im Stand-in ohne Wirkung).
    public class CoreWebView2CreationProperties
    {
    }

    // WebView2-Ersatz: ein Control mit Label "WebView2-Stand-in: <url>".
    public class WebView2 : Control, ISupportInitialize
    {
        private readonly Label _label;
        private CoreWebView2? _coreWebView2;
        private Uri? _source;

        public WebView2()
        {
            _label = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = Color.DimGray,
                Text = "WebView2-Stand-in: about:blank",
            };
            Controls.Add(_label);
        }

        // Wird nach jeder (simulierten) Navigation ausgelöst.
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs>? NavigationCompleted;

        // Null bis EnsureCoreWebView2Async aufgerufen oder Source gesetzt wurde.
        [Browsable(false)]
        public CoreWebView2? CoreWebView2 => _coreWebView2;

        public CoreWebView2CreationProperties? CreationProperties { get; set; }

        public bool AllowExternalDrop { get; set; } = true;

        public double ZoomFactor { get; set; } = 1d;

        public Color DefaultBackgroundColor
        {
            get => BackColor;
            set => BackColor = value;
        }

        // Setzen der Adresse startet die Navigation (wie beim Original, das dafür den Kern erstellt).
        public Uri? Source
        {
            get => _source;
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                EnsureCore().Navigate(value.AbsoluteUri);
            }
        }

        public Task EnsureCoreWebView2Async()
        {
            EnsureCore();
            return Task.CompletedTask;
        }

        private CoreWebView2 EnsureCore() => _coreWebView2 ??= new CoreWebView2(OnNavigated);

        private void OnNavigated(string uri)
        {
            _source = new Uri(uri);
            _label.Text = "WebView2-Stand-in: " + uri;
            NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs());
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
