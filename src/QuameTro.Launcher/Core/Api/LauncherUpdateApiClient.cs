/*
 * Fetches the latest launcher update information with one unauthenticated GET to a fixed endpoint.
 */
using QuameTro.Launcher.Core.Models;
using System.Threading.Tasks;

namespace QuameTro.Launcher.Core.Api
{
    public class LauncherUpdateApiClient : ApiClientBase
    {
        public Task<LauncherUpdateInfo> GetLauncherUpdateAsync()
        {
            // gibt LauncherUpdateInfo zurück, NICHT ApiResult<...>
            return GetAsync<LauncherUpdateInfo>("latest_launcher.php");
        }
    }
}
