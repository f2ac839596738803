/*
 * Replaces the running launcher with a newer build in two steps. DownloadLauncherUpdateAsync saves
 * the new file next to the current one under a separate name. StartExternalUpdater then swaps the
 * files, starts the swapped-in file and exits the application. It must only be called after the
 * download has finished.
 */
using QuameTro.Launcher.Core.Settings;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace QuameTro.Launcher.Core.Services
{
    public class LauncherUpdateService
    {
        private readonly LauncherConfig _config;
        private readonly DownloadService _downloadService;

        public LauncherUpdateService(LauncherConfig config, DownloadService downloadService)
        {
            _config = config ?? throw new ArgumentNullException(nameof(config));
            _downloadService = downloadService ?? throw new ArgumentNullException(nameof(downloadService));
        }

        /// <summary>
        /// Lädt die neue Launcher-EXE herunter und gibt den Pfad zurück.
        /// </summary>
        public async Task<string> DownloadLauncherUpdateAsync(
            string launcherUpdatePath,
            IProgress<double>? progress = null,
            CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrWhiteSpace(launcherUpdatePath))
                throw new ArgumentException("LauncherUpdatePath is empty", nameof(launcherUpdatePath));

            // No slash is inserted, so launcherUpdatePath needs a leading one: base X/ and
            // /launcher.exe give X/launcher.exe.
            string url = _config.DownloadBaseUrl.TrimEnd('/') + launcherUpdatePath;

            // Zielpfad neben der aktuellen EXE
            string? currentExe = Assembly.GetEntryAssembly()?.Location;
            if (currentExe == null)
                currentExe = "BlacklightLauncher.exe";

            string currentDir = Path.GetDirectoryName(currentExe)
                                 ?? AppDomain.CurrentDomain.BaseDirectory;

            string newExePath = Path.Combine(
                currentDir,
                "BlacklightLauncher.new.exe"
            );

            // A .new.exe left at this path is replaced once the download completes.
            await _downloadService.DownloadFileAsync(url, newExePath, progress, cancellationToken);

            return newExePath;
        }

        public void StartExternalUpdater(string newExePath)
        {
            // Laufende EXE umbenennen (auch unter Windows erlaubt), neue an ihre Stelle setzen
            string currentExe = Assembly.GetEntryAssembly()!.Location;
            // A .old left by the previous update is removed first, because File.Move cannot
            // overwrite it.
            string oldExe = currentExe + ".old";

            if (File.Exists(oldExe))
                File.Delete(oldExe);

            // Order matters: the current file must be moved away before the new one can take its
            // name.
            File.Move(currentExe, oldExe);
            File.Move(newExePath, currentExe);

            // Neuen Launcher starten, diesen beenden
            Process.Start(currentExe);
            System.Windows.Forms.Application.Exit();
        }
    }
}
