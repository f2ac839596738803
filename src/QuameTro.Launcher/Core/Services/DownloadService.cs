/*
 * Streams one HTTP download to disk through a temporary file and reports percent progress. The
 * body is copied in chunks into the destination name plus .tmp. Only after the whole body is
 * written is the old destination deleted and the temp file moved into place, so a failed or
 * cancelled download leaves the previous file untouched.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;

namespace QuameTro.Launcher.Core.Services
{
    public class DownloadService
    {
        private readonly HttpClient _httpClient;

        public DownloadService(HttpClient httpClient)
        {
            if (httpClient is null)
                throw new ArgumentNullException(nameof(httpClient));

            _httpClient = httpClient;

            // TLS 1.2 force (wichtig für ältere Windows-Versionen)
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Lädt eine Datei herunter und meldet den Fortschritt in Prozent (0–100).
        /// </summary>
        public async Task DownloadFileAsync(
            string url,
            string destinationPath,
            IProgress<double>? progress = null,
            CancellationToken cancellationToken = default)
        {
            // Zielordner anlegen
            Directory.CreateDirectory(Path.GetDirectoryName(destinationPath) ?? ".");

            string tempPath = destinationPath + ".tmp";

            // ResponseHeadersRead returns once the headers arrive, so the body is streamed rather
            // than buffered whole in memory; a non-success status throws before the temp file is
            // created.
            using (var response = await _httpClient.GetAsync(
                url,
                HttpCompletionOption.ResponseHeadersRead,
                cancellationToken))
            {
                response.EnsureSuccessStatusCode();

                // Null when the server sends no Content-Length, and progress is then never
                // reported.
                var contentLength = response.Content.Headers.ContentLength;

                using (var stream = await response.Content.ReadAsStreamAsync())
                using (var fileStream = new FileStream(
                    tempPath,
                    FileMode.Create,
                    FileAccess.Write,
                    FileShare.None))
                {
                    var buffer = new byte[81920];
                    long totalRead = 0;
                    int read;

                    while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, cancellationToken)) > 0)
                    {
                        await fileStream.WriteAsync(buffer, 0, read, cancellationToken);
                        totalRead += read;

                        if (contentLength.HasValue && progress != null)
                        {
                            // Example: 40,960 of 163,840 bytes read gives 25.0.
                            double p = (double)totalRead / contentLength.Value * 100.0;
                            progress.Report(p);
                        }
                    }
                }
            }

            // Datei verschieben, wenn Download erfolgreich war
            if (File.Exists(destinationPath))
                File.Delete(destinationPath);

            // File.Move does not overwrite, which is why the old destination is deleted first.
            File.Move(tempPath, destinationPath);
        }
    }
}
