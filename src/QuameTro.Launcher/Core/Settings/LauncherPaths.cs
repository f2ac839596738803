/*
 * Derives the mods, config and manifest-entry paths from one game directory fixed at construction;
 * each property recomputes its path on every call.
 */
using System.IO;

namespace QuameTro.Launcher.Core.Settings
{
    /// <summary>
    /// Pfade innerhalb des Spielverzeichnisses.
    /// </summary>
    public class LauncherPaths
    {
        public LauncherPaths(string gameDirectory)
        {
            GameDirectory = gameDirectory;
        }

        public string GameDirectory { get; }
        public string ModsDir => Path.Combine(GameDirectory, "mods");
        public string ConfigDir => Path.Combine(GameDirectory, "config");
        public string MinecraftRootFilesDir => GameDirectory;

        public void EnsureDirectories()
        {
            // Also creates a missing game directory; existing folders are left as they are.
            Directory.CreateDirectory(ModsDir);
            Directory.CreateDirectory(ConfigDir);
        }

        public string GetLocalPathForManifestEntry(string manifestPath)
        {
            // Leading slashes are removed so Path.Combine does not treat the entry as rooted, e.g.
            // /mods\a.jar becomes mods\a.jar on Windows and ends up below the game directory.
            var rel = manifestPath.Replace('\\', '/').TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
            return Path.Combine(GameDirectory, rel);
        }
    }
}
