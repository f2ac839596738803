/*
 * Posts the installed launcher and modpack versions as JSON keyed launcherVersion and
 * modpackVersion and returns the wrapped version-check result, without authentication.
 */
using QuameTro.Launcher.Core.Models;
using System.Threading.Tasks;

namespace QuameTro.Launcher.Core.Api
{
    public class VersionApiClient : ApiClientBase
    {
        public Task<ApiResult<VersionInfoData>> GetVersionInfoAsync(
            string launcherVersion, string modpackVersion)
        {
            var payload = new { launcherVersion, modpackVersion };
            return PostAsync<ApiResult<VersionInfoData>>("versioncheck.php", payload);
        }
    }
}
