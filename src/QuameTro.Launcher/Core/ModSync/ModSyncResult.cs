/*
 * Reports a mod pack sync as three lists, new, updated and removed, each starting empty.
 */
using System.Collections.Generic;

namespace QuameTro.Launcher.Core.ModSync
{
    public class ModSyncResult
    {
        public List<string> DownloadedMods { get; set; } = new();
        public List<string> UpdatedMods { get; set; } = new();
        public List<string> RemovedMods { get; set; } = new();
    }
}
