/*
 * Sends login or registration credentials as a JSON POST body to its own endpoint, without a
 * bearer token since auth keeps its false default, and returns the server's wrapped AuthResponse.
 */
using QuameTro.Launcher.Core.Models;
using System.Threading.Tasks;

namespace QuameTro.Launcher.Core.Api
{
    public class AuthApiClient : ApiClientBase
    {
        public Task<ApiResult<AuthResponse>> LoginAsync(string username, string password)
        {
            var payload = new { username, password };
            return PostAsync<ApiResult<AuthResponse>>("login.php", payload);
        }

        public Task<ApiResult<AuthResponse>> RegisterAsync(string username, string email, string password)
        {
            var payload = new { username, email, password };
            return PostAsync<ApiResult<AuthResponse>>("register.php", payload);
        }
    }
}
