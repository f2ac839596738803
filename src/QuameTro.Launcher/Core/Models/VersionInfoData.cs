/*
 * Version check reply: latest versions, which may be null, and flags for available launcher and
 * mod pack updates and a required launcher update.
 */
namespace QuameTro.Launcher.Core.Models
{
    /// <summary>
    /// Antwort von versioncheck.php.
    /// </summary>
    public class VersionInfoData
    {
        public string? LatestLauncherVersion { get; set; }
        public string? LatestModpackVersion { get; set; }
        public bool LauncherUpdateAvailable { get; set; }
        public bool LauncherUpdateRequired { get; set; }
        public bool ModpackUpdateAvailable { get; set; }
    }
}
