/*
 * The three update flags of one version check, copied by UpdateService from the server reply.
 */
namespace QuameTro.Launcher.Core.Update
{
    public class UpdateCheckResult
    {
        public bool LauncherUpdateAvailable { get; set; }
        public bool LauncherUpdateRequired { get; set; }
        public bool ModpackUpdateAvailable { get; set; }
    }
}
