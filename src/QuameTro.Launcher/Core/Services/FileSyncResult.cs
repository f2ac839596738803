/*
 * Holds the manifest paths a sync run put into each outcome: new downloads, replaced files,
 * deletions and entries left alone.
 */
using System.Collections.Generic;

namespace QuameTro.Launcher.Core.Services
{
    public class FileSyncResult
    {
        public List<string> Downloaded { get; } = new();
        public List<string> Updated { get; } = new();
        public List<string> Deleted { get; } = new();
        public List<string> Skipped { get; } = new();
    }
}
