namespace QuameTro.Launcher.Core.Settings
{
    /// <summary>
    /// Download-Konfiguration – liest die URL aus den Settings (keine zweite Kopie).
    /// </summary>
    public class LauncherConfig
    {
        /// <summary>
        /// Read on every access, so changed settings take effect without creating a new instance.
        /// </summary>
        public string DownloadBaseUrl => SettingsManager.Current.DownloadBaseUrl;
    }
}
