/*
 * Downloads the manifest JSON as a string and deserializes it with Newtonsoft.Json.
 */
using Newtonsoft.Json;
using QuameTro.Launcher.Core.Models;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace QuameTro.Launcher.Core.Services
{
    public class ManifestLoader
    {
        private readonly HttpClient _httpClient;

        public ManifestLoader(HttpClient httpClient)
        {
            _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        }

        public async Task<ManifestRoot?> LoadAsync(
            string manifestUrl,
            CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrWhiteSpace(manifestUrl))
                throw new ArgumentException("Manifest URL must not be empty.", nameof(manifestUrl));

            // An HTTP error status throws HttpRequestException here; the token cancels the
            // request.
            string json = await _httpClient.GetStringAsync(manifestUrl, cancellationToken);
            // The JSON literal null gives a null result; malformed JSON throws.
            return JsonConvert.DeserializeObject<ManifestRoot>(json);
        }
    }
}
