/*
 * Hashes files with SHA-256 and compares the result with an expected hex string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace QuameTro.Launcher.Core.Services
{
    public class HashService
    {

        public string? ComputeSha256(string filePath)
        {
            if (!File.Exists(filePath))
                return null;

            using var stream = File.OpenRead(filePath);
            using var sha = SHA256.Create();

            byte[] hashBytes = sha.ComputeHash(stream);

            var sb = new StringBuilder(hashBytes.Length * 2);
            foreach (var b in hashBytes)
            {
                // Two lowercase hex digits per byte give the 64-character form.
                sb.Append(b.ToString("x2"));
            }

            return sb.ToString();
        }

        public bool VerifyFile(string filePath, string expectedSha256)
        {
            // A blank expected hash or a missing file counts as a mismatch, not as an error.
            if (string.IsNullOrWhiteSpace(expectedSha256))
                return false;

            var actual = ComputeSha256(filePath);
            if (actual == null)
                return false;

            // Case-insensitive, so uppercase hashes in the manifest still match.
            return string.Equals(actual, expectedSha256, StringComparison.OrdinalIgnoreCase);
        }
    }
}
