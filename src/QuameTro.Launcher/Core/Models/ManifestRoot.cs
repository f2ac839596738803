/*
 * Shape of the mod pack manifest: version, generation time and file list, each file with path,
 * SHA-256, size and a Required flag defaulting to true.
 */
using System;
using System.Collections.Generic;

namespace QuameTro.Launcher.Core.Models
{
    public class ManifestRoot
    {
        public string ModpackVersion { get; set; } = "";
        public DateTime Generated { get; set; }
        public List<ManifestFile> Files { get; set; } = new();
    }

    public class ManifestFile
    {
        public string Path { get; set; } = "";
        public string Sha256 { get; set; } = "";
        public long Size { get; set; }
        public bool Required { get; set; } = true;
    }
}
