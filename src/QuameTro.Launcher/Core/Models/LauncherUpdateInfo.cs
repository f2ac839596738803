namespace QuameTro.Launcher.Core.Models
{
    /// <summary>
    /// Antwort von latest_launcher.php (ohne ApiResult-Hülle).
    /// </summary>
    public class LauncherUpdateInfo
    {
        /// <summary>
        /// Must parse with System.Version, for example "1.2.0", or no update is started.
        /// </summary>
        public string Version { get; set; } = "";

        // relativ zur DownloadBaseUrl, z. B. "/launcher/QuameTro.Launcher.exe"
        public string DownloadPath { get; set; } = "";
    }
}
