/*
 * Holds every launcher setting that SettingsManager saves as JSON: account, versions, URLs, game
 * and launcher options. Properties with an initializer keep that value when the JSON lacks them;
 * the others start as null or false.
 */
using System;
using System.IO;

namespace QuameTro.Launcher.Core.Settings
{
    public class LauncherSettings
    {
        // --------------------------------------------------------------
        // Konto
        // --------------------------------------------------------------
        public string? AuthToken { get; set; }
        /// <summary>
        /// Null means no logged-in user; GameService then refuses to launch.
        /// </summary>
        public UserSettings? User { get; set; }
        public bool RememberMe { get; set; }

        // --------------------------------------------------------------
        // Versionen
        // --------------------------------------------------------------
        public string LauncherVersion { get; set; } = "1.0.0";
        /// <summary>
        /// Nullable, so a JSON null is possible; UpdateService sends 0.0.0 in that case.
        /// </summary>
        public string? ModpackVersion { get; set; } = "0.0.0";
        /// <summary>
        /// Set to local time by ModSyncService after each completed sync.
        /// </summary>
        public DateTime? LastModpackSync { get; set; }

        // --------------------------------------------------------------
        // Server / URLs
        // --------------------------------------------------------------
        public string ApiBaseUrl { get; set; } = "https://api.modpack-hub.example/";
        public string ManifestUrl { get; set; } = "https://dl.modpack-hub.example/manifest.json";
        public string DownloadBaseUrl { get; set; } = "https://dl.modpack-hub.example";
        public string MinecraftServerIp { get; set; } = "play.modpack-hub.example";
        /// <summary>
        /// Passed to the game as --port only when QuickStartEnabled is set.
        /// </summary>
        public int MinecraftServerPort { get; set; } = 25565;

        // --------------------------------------------------------------
        // Spiel
        // --------------------------------------------------------------
        public string GameDirectory { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QuameTro", ".blacklight");
        /// <summary>
        /// Null or blank means java is looked up on the PATH.
        /// </summary>
        public string? JavaPath { get; set; }
        /// <summary>
        /// Used as the -Xmx heap limit in gigabytes.
        /// </summary>
        public int RamInGb { get; set; } = 4;

        // --------------------------------------------------------------
        // Launcher-Optionen
        // --------------------------------------------------------------
        public bool AutoUpdate { get; set; } = true;
        public bool DiscordRichPresenceEnabled { get; set; } = true;
        public bool QuickStartEnabled { get; set; }
        public string Theme { get; set; } = "light";
        public string LoggingLevel { get; set; } = "Info";

        /// <summary>
        /// URLs vereinheitlichen: API-Basis endet mit "/", Download-Basis ohne.
        /// </summary>
        public void NormalizeUrls()
        {
            // Null becomes empty and whitespace is trimmed; all trailing slashes are cut and
            // exactly one is added, e.g. " api// " gives "api/" and an empty value gives "/".
            ApiBaseUrl = (ApiBaseUrl ?? "").Trim().TrimEnd('/') + "/";
            ManifestUrl = (ManifestUrl ?? "").Trim();
            // Here every trailing slash is removed and none is added, e.g. "dl/" gives "dl", so
            // paths starting with a slash can be appended.
            DownloadBaseUrl = (DownloadBaseUrl ?? "").Trim().TrimEnd('/');
        }
    }
}
