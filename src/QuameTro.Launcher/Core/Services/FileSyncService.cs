/*
 * Brings the local game folders in line with a manifest. Each required entry is checked by SHA-256
 * and is downloaded only when it is missing or different, then checked again. Optional entries are
 * left alone. Once every entry has passed, files in the mods and config trees and loose files in
 * the root folder that the manifest does not list are deleted. Each outcome is recorded by
 * manifest path in a FileSyncResult.
 */
using QuameTro.Launcher.Core.Models;
using QuameTro.Launcher.Core.Settings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuameTro.Launcher.Core.Services
{
    public class FileSyncService
    {
        private readonly LauncherPaths _paths;
        private readonly LauncherConfig _config;
        private readonly DownloadService _downloadService;
        private readonly HashService _hashService;

        public FileSyncService(
            LauncherPaths paths,
            LauncherConfig config,
            DownloadService downloadService,
            HashService hashService)
        {
            _paths = paths ?? throw new ArgumentNullException(nameof(paths));
            _config = config ?? throw new ArgumentNullException(nameof(config));
            _downloadService = downloadService ?? throw new ArgumentNullException(nameof(downloadService));
            _hashService = hashService ?? throw new ArgumentNullException(nameof(hashService));
        }

        public async Task<FileSyncResult> SyncAsync(ManifestRoot manifest,
            IProgress<(string file, double percent)>? progress = null,
            CancellationToken cancellationToken = default)
        {
            if (manifest == null) throw new ArgumentNullException(nameof(manifest));

            _paths.EnsureDirectories();

            var result = new FileSyncResult();

            // Nur required Dateien
            foreach (var file in manifest.Files)
            {
                // Optional entries count as Skipped, but they still belong to the expected set of
                // the delete pass, so a local copy is kept.
                if (!file.Required)
                {
                    result.Skipped.Add(file.Path);
                    continue;
                }

                string localPath = _paths.GetLocalPathForManifestEntry(file.Path);
                string url = BuildRemoteUrl(file.Path);

                bool existedBefore = File.Exists(localPath);
                // A missing file is never hashed; an existing file is hashed in full on every run.
                bool needsUpdate = !existedBefore || !_hashService.VerifyFile(localPath, file.Sha256);

                if (needsUpdate)
                {
                    // Dateiname für die Fortschrittsanzeige
                    var fileNameForProgress = file.Path;

                    // Turns per-file percent into the caller's (file, percent) reports.
                    // Progress<T> posts each report to the synchronization context captured when
                    // it is created.
                    IProgress<double>? downloadProgress = progress == null
                        ? null
                        : new Progress<double>(p => progress.Report((fileNameForProgress, p)));

                    // After the download the hash is checked again; a mismatch throws and ends the
                    // whole sync, so later entries and the delete pass do not run.
                    await _downloadService.DownloadFileAsync(
                        url,
                        localPath,
                        downloadProgress,
                        cancellationToken);

                    // Nach dem Download nochmal prüfen
                    if (!_hashService.VerifyFile(localPath, file.Sha256))
                        throw new IOException($"Hash mismatch after download: {file.Path}");

                    // existedBefore was read before the download, so a stale file counts as
                    // Updated and a missing one as Downloaded.
                    if (!existedBefore)
                        result.Downloaded.Add(file.Path);
                    else
                        result.Updated.Add(file.Path);
                }
                else
                {
                    result.Skipped.Add(file.Path);
                }
            }

            // ---------------------------------------------------------
            // AUTO DELETE UNKNOWN FILES
            // ---------------------------------------------------------
            AutoDeleteUnknownFiles(manifest, result);

            return result;
        }

        private string BuildRemoteUrl(string manifestPath)
        {
            // The trailing slash is trimmed so the join adds exactly one. A null DownloadBaseUrl
            // falls back to a fixed host. The manifest path is appended as it stands.
            var baseUrl = _config.DownloadBaseUrl?.TrimEnd('/') ?? "https://dl.modpack-hub.example";
            return $"{baseUrl}/{manifestPath}";
        }

        // -------------------------------------------------------------
        // Automatische Löschlogik
        // -------------------------------------------------------------
        private void AutoDeleteUnknownFiles(ManifestRoot manifest, FileSyncResult result)
        {
            // Sets vorbereiten (alle erlaubten Pfade)
            var expected = new HashSet<string>(
                manifest.Files.Select(f => Normalize(f.Path)),
                StringComparer.OrdinalIgnoreCase
            );

            // mods/
            DeleteOrphans(_paths.ModsDir, "mods/", expected, result);

            // config/
            DeleteOrphans(_paths.ConfigDir, "config/", expected, result);

            // Root - Dateien (aber NICHT rekursiv!)
            DeleteOrphans(
                _paths.MinecraftRootFilesDir,
                "",
                expected,
                result,
                filesOnlyInRoot: true
            );
        }

        /// <summary>
        /// Makes manifest and local paths comparable: backslashes become slashes and leading
        /// slashes are dropped, e.g. \mods\a.jar becomes mods/a.jar. Case is handled by the set's
        /// comparer.
        /// </summary>
        private static string Normalize(string p)
        {
            return p.Replace('\\', '/').TrimStart('/');
        }

        private void DeleteOrphans(
            string directory,
            string prefix,
            HashSet<string> expected,
            FileSyncResult result,
            bool filesOnlyInRoot = false)
        {
            if (!Directory.Exists(directory))
                return;

            // SUCHOPTIONEN:
            // - mods/, config/ → rekursiv
            // - root einzelne Dateien → NON recursive
            var searchOption = filesOnlyInRoot
                ? SearchOption.TopDirectoryOnly
                : SearchOption.AllDirectories;

            // A file in mods or config at any depth, or a top-level file in the root pass, is
            // deleted unless the manifest lists it under the matching prefix.
            foreach (var file in Directory.EnumerateFiles(directory, "*", searchOption))
            {
                // Relativer Pfad
                string rel = file.Substring(directory.Length)
                                 .TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

                // Example: directory ...\mods and file ...\mods\sub\x.jar give rel sub\x.jar, then
                // mods/sub/x.jar, the form a manifest entry needs for the file to be kept.
                string manifestStylePath =
                    prefix + rel.Replace(Path.DirectorySeparatorChar, '/');

                // Wenn Datei NICHT im Manifest → löschen
                if (!expected.Contains(Normalize(manifestStylePath)))
                {
                    // A locked or read-only file makes File.Delete throw out of SyncAsync. Deleted
                    // records the manifest-style path, not the full local path.
                    File.Delete(file);
                    result.Deleted.Add(manifestStylePath);
                }
            }
        }
    }
}
