// Benutzerverwaltung des API-Stand-ins: ersetzt die Benutzertabelle der PHP-API.
// Benutzer liegen in <DataDir>/users.json, Passwörter als gesalzener PBKDF2-Hash (SHA-256).
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace QuameTro.Stubs
{
    public sealed class StoredUser
    {
        public string Username { get; set; } = "";
        public string Email { get; set; } = "";
        public string Uuid { get; set; } = "";
        public string Salt { get; set; } = "";
        public string PasswordHash { get; set; } = "";
        public int Iterations { get; set; }
        public DateTime CreatedUtc { get; set; }
        public DateTime? LastLoginUtc { get; set; }
    }

    public sealed class UserStore
    {
        private const int Iterations = 10000;
        private readonly string _file;
        private readonly object _lock = new object();
        private List<StoredUser> _users;

        public UserStore(string dataDir)
        {
            Directory.CreateDirectory(dataDir);
            _file = Path.Combine(dataDir, "users.json");
            _users = File.Exists(_file)
                ? JsonConvert.DeserializeObject<List<StoredUser>>(File.ReadAllText(_file)) ?? new List<StoredUser>()
                : new List<StoredUser>();
        }

        public string FilePath => _file;

        public int Count { get { lock (_lock) return _users.Count; } }

        /// <summary>Legt einen Benutzer an; liefert null und eine Fehlermeldung, wenn Name oder E-Mail vergeben sind.</summary>
        public StoredUser? Register(string username, string email, string password, out string? error)
        {
            lock (_lock)
            {
                error = _users.Any(u => string.Equals(u.Username, username, StringComparison.OrdinalIgnoreCase)) ? "Benutzername ist bereits vergeben."
                      : _users.Any(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase)) ? "E-Mail-Adresse ist bereits registriert."
                      : null;
                if (error != null) return null;

                var salt = new byte[16];
                using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(salt);
                var user = new StoredUser
                {
                    Username = username, Email = email, Uuid = Guid.NewGuid().ToString(),
                    Salt = Convert.ToBase64String(salt), Iterations = Iterations,
                    PasswordHash = Convert.ToBase64String(Hash(password, salt, Iterations)),
                    CreatedUtc = DateTime.UtcNow, LastLoginUtc = DateTime.UtcNow
                };
                _users.Add(user);
                Save();
                return user;
            }
        }

        /// <summary>Prüft Name (ohne Groß-/Kleinschreibung) und Passwort; null bei Fehlschlag.</summary>
        public StoredUser? Verify(string username, string password)
        {
            lock (_lock)
            {
                var user = _users.FirstOrDefault(u => string.Equals(u.Username, username, StringComparison.OrdinalIgnoreCase));
                if (user == null) return null;
                var expected = Convert.FromBase64String(user.PasswordHash);
                var actual = Hash(password, Convert.FromBase64String(user.Salt), user.Iterations);
                if (!FixedTimeEquals(expected, actual)) return null;
                user.LastLoginUtc = DateTime.UtcNow;
                Save();
                return user;
            }
        }

        private static byte[] Hash(string password, byte[] salt, int iterations)
        {
            using var kdf = new Rfc2898DeriveBytes(password, salt, iterations, HashAlgorithmName.SHA256);
            return kdf.GetBytes(32);
        }

        private static bool FixedTimeEquals(byte[] a, byte[] b)
        {
            if (a.Length != b.Length) return false;
            var diff = 0;
            for (var i = 0; i < a.Length; i++) diff |= a[i] ^ b[i];
            return diff == 0;
        }

        private void Save()
        {
            var tmp = _file + ".tmp";
            File.WriteAllText(tmp, JsonConvert.SerializeObject(_users, Formatting.Indented));
            if (File.Exists(_file)) File.Delete(_file);
            File.Move(tmp, _file);
        }
    }
}
