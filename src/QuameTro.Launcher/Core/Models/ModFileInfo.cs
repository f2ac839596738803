/*
 * Name, size and SHA-256 hash of one mod file.
 */
namespace QuameTro.Launcher.Core.Models
{
    public class ModFileInfo
    {
        public string Name { get; set; } = "";
        public long Size { get; set; }
        public string Sha256 { get; set; } = "";
    }
}
