/*
 * Shared base for the launcher's JSON HTTP clients: subclasses call GetAsync or PostAsync with a
 * path relative to the configured API base URL. Each call first checks the base URL's scheme and,
 * if the caller asks for it, adds a bearer token from the current settings. It then sends the
 * request through one shared HttpClient with up to three attempts. A non-success status or an
 * unparsable body is logged in full and surfaced to the caller only as a generic exception. The
 * HttpClient and the TLS setting are created once, in the static constructor, and shared by every
 * subclass instance.
 */
using Newtonsoft.Json;
using QuameTro.Launcher.Core.Auth;
using QuameTro.Launcher.Core.Settings;
using QuameTro.Launcher.Core.Utils;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace QuameTro.Launcher.Core.Api
{
    public abstract class ApiClientBase
    {
        /// <summary>
        /// One client for every instance of every subclass, so connections are reused; its
        /// 15-second timeout applies to each attempt in SafeSendAsync separately, not to the whole
        /// retry sequence.
        /// </summary>
        protected static readonly HttpClient Http;

        static ApiClientBase()
        {
            // TLS 1.2 erzwingen
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            Http = new HttpClient
            {
                Timeout = TimeSpan.FromSeconds(15)
            };
            // Default headers go out with every request, so every call advertises JSON as the
            // accepted response type.
            Http.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        protected string BaseUrl => SettingsManager.Current.ApiBaseUrl.TrimEnd('/') + "/";

        /// <summary>
        /// Runs before any request is built, so a rejected URL never receives a token; the test is
        /// a plain string prefix match on the base URL.
        /// </summary>
        private void EnsureHttps()
        {
            var url = BaseUrl;

            // localhost/127.0.0.1 dürfen http

            if (url.StartsWith("http://localhost", StringComparison.OrdinalIgnoreCase) ||
                url.StartsWith("http://127.0.0.1", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            if (!url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                Logger.Log($"Unsichere API-URL erkannt: {url}");
                throw new InvalidOperationException("Unsichere Verbindung! Die API muss über HTTPS laufen.");
            }
        }

        /// <summary>
        /// With auth requested but no stored token, the request is still sent, just without an
        /// Authorization header.
        /// </summary>
        private void AttachAuth(HttpRequestMessage req, bool auth)
        {
            if (!auth) return;

            var token = SettingsManager.Current.AuthToken;
            if (!string.IsNullOrEmpty(token))
            {
                req.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
        }

        /// <summary>
        /// Order is scheme check, build, optional auth, send with retries, status check, then
        /// parse; the using declarations dispose request and response after the body has been read.
        /// </summary>
        protected async Task<T> GetAsync<T>(string relativeUrl, bool auth = false)
        {
            EnsureHttps();

            using var req = new HttpRequestMessage(HttpMethod.Get, BaseUrl + relativeUrl);
            AttachAuth(req, auth);

            using var res = await SafeSendAsync(req);
            await EnsureSuccessWithLogging(res, relativeUrl);

            var json = await res.Content.ReadAsStringAsync();
            return Deserialize<T>(json, relativeUrl);
        }

        protected async Task<T> PostAsync<T>(string relativeUrl, object payload, bool auth = false)
        {
            EnsureHttps();

            // Anonymous payloads serialize with their property names as JSON keys, e.g. new {
            // username, password } becomes {"username":...,"password":...}.
            var json = JsonConvert.SerializeObject(payload);

            using var req = new HttpRequestMessage(HttpMethod.Post, BaseUrl + relativeUrl)
            {
                Content = new StringContent(json, Encoding.UTF8, "application/json")
            };

            AttachAuth(req, auth);

            using var res = await SafeSendAsync(req);
            await EnsureSuccessWithLogging(res, relativeUrl);

            var responseString = await res.Content.ReadAsStringAsync();
            return Deserialize<T>(responseString, relativeUrl);
        }

        /// <summary>
        /// Only timeouts and network-level HttpRequestExceptions are retried; an HTTP error status
        /// is a normal return and goes straight to the status check. It waits 500 ms after the
        /// first failure and 1000 ms after the second, and on the third failure replaces the
        /// original exception with a generic message.
        /// </summary>
        private static async Task<HttpResponseMessage> SafeSendAsync(HttpRequestMessage req)
        {
            const int maxRetries = 3;

            for (int attempt = 1; attempt <= maxRetries; attempt++)
            {
                // Attempts 2 and 3 send a copy from CloneRequest; the original stays with the
                // caller, who disposes it.
                try
                {
                    // eine Anfrage darf nur einmal gesendet werden
                    var current = attempt == 1 ? req : CloneRequest(req);
                    return await Http.SendAsync(current);
                }
                catch (TaskCanceledException ex)
                {
                    // Timeout
                    Logger.Log($"Timeout bei API-Request (Versuch {attempt}): {ex.Message}");

                    if (attempt == maxRetries)
                        throw new Exception("Server nicht erreichbar (Timeout).");
                }
                catch (HttpRequestException ex)
                {
                    Logger.Log($"Netzwerkfehler bei API-Request (Versuch {attempt}): {ex.Message}");
                    if (attempt == maxRetries)
                        throw new Exception("Keine Verbindung zum Server möglich.");
                }

                // kleine Pause vor dem nächsten Versuch
                await Task.Delay(500 * attempt);
            }

            throw new Exception("Unbekannter Fehler beim API-Request.");
        }

        /// <summary>
        /// Copies method, URI and request headers but hands over the same Content instance rather
        /// than a copy of the body; content headers such as Content-Type travel with that shared
        /// object.
        /// </summary>
        private static HttpRequestMessage CloneRequest(HttpRequestMessage req)
        {
            var copy = new HttpRequestMessage(req.Method, req.RequestUri) { Content = req.Content };
            foreach (var header in req.Headers)
                copy.Headers.TryAddWithoutValidation(header.Key, header.Value);
            return copy;
        }

        /// <summary>
        /// Status, reason phrase and full body go only to the log; the caller sees just the number,
        /// e.g. a 503 becomes "Serverfehler (503). Bitte später erneut versuchen."
        /// </summary>
        private static async Task EnsureSuccessWithLogging(HttpResponseMessage res, string endpoint)
        {
            if (res.IsSuccessStatusCode) return;

            var body = await res.Content.ReadAsStringAsync();
            Logger.Log($"API-Fehler {endpoint}: {(int)res.StatusCode} {res.ReasonPhrase} | Body: {body}");

            // generische, nicht zu gesprächige Fehlermeldung nach oben
            throw new Exception($"Serverfehler ({(int)res.StatusCode}). Bitte später erneut versuchen.");
        }

        /// <summary>
        /// Any Json.NET failure is logged together with the raw response text and rethrown as one
        /// generic exception, so callers cannot tell parse errors apart by type.
        /// </summary>
        private static T Deserialize<T>(string json, string endpoint)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception ex)
            {
                Logger.Log($"JSON-Deserialisierungsfehler bei {endpoint}: {ex.Message} | Raw: {json}");
                throw new Exception("Fehler bei der Auswertung der Serverantwort.");
            }
        }
    }
}
