/*
 * Keeps one LauncherSettings object for the whole process: loaded from settings.json under roaming
 * application data on the first read of Current, changed in place by callers and written back as
 * indented JSON by Save.
 */
using Newtonsoft.Json;
using QuameTro.Launcher.Core.Utils;
using System;
using System.IO;

namespace QuameTro.Launcher.Core.Settings
{
    public static class SettingsManager
    {
        // Gleicher Ordner wie launcher.log
        private static readonly string FilePath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                         "QuameTro", "settings.json");

        private static readonly object _lock = new object();
        private static LauncherSettings? _current;

        /// <summary>
        /// Later reads return the same object, so every caller sees the others' changes.
        /// </summary>
        public static LauncherSettings Current => _current ??= Load();

        private static LauncherSettings Load()
        {
            try
            {
                // A missing file, one holding JSON null and one that fails to read or parse all
                // give defaults; errors are only logged.
                if (File.Exists(FilePath))
                    return JsonConvert.DeserializeObject<LauncherSettings>(File.ReadAllText(FilePath)) ?? new LauncherSettings();
            }
            catch (Exception ex)
            {
                Logger.Log("Settings konnten nicht geladen werden: " + ex.Message);
            }

            return new LauncherSettings();
        }

        public static void Save()
        {
            lock (_lock)
            {
                // Creates the QuameTro folder on the first save.
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath)!);
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(Current, Formatting.Indented));
            }
        }
    }
}
