/*
 * Requests the mod file list with an unauthenticated GET and returns it wrapped in ApiResult as a
 * list of ModFileInfo entries.
 */
using QuameTro.Launcher.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace QuameTro.Launcher.Core.Api
{
    public class ModApiClient : ApiClientBase
    {
        public Task<ApiResult<List<ModFileInfo>>> GetModListAsync()
        {
            return GetAsync<ApiResult<List<ModFileInfo>>>("modlist.php");
        }
    }
}
