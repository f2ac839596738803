/*
 * Appends timestamped lines to one log file in the user's roaming application data folder. Once
 * the file passes about one megabyte it is renamed and a new one begins. Any failure is ignored.
 */
using System;
using System.IO;

namespace QuameTro.Launcher.Core.Utils
{
    public static class Logger
    {
        private static readonly string FolderPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                         "QuameTro");

        private static readonly string LogPath =
            Path.Combine(FolderPath, "launcher.log");

        private const long MaxLogSizeBytes = 1_000_000; // 1 MB

        public static void Log(string message)
        {
            try
            {
                Directory.CreateDirectory(FolderPath);

                // Log rotieren, falls zu groß
                if (File.Exists(LogPath) && new FileInfo(LogPath).Length > MaxLogSizeBytes)
                {
                    // Size is checked before writing, so a file can exceed the limit by one line.
                    // The archive is named launcher_<yyyyMMdd_HHmmss>.log.
                    var archivePath = LogPath.Replace(".log", $"_{DateTime.Now:yyyyMMdd_HHmmss}.log");
                    File.Move(LogPath, archivePath);
                }

                string line = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {message}";

                File.AppendAllLines(LogPath, new[] { line });
            }
            catch 
            {
                // Ein Logger darf nie selbst crashen.
                // Wenn Schreiben fehlschlägt, still ignorieren.
            }
        }
    }
}
