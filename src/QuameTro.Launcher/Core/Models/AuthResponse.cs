/*
 * Login reply with token and user; both start non-null.
 */
using QuameTro.Launcher.Core.Settings;

namespace QuameTro.Launcher.Core.Models
{
    public class AuthResponse
    {
        public string Token { get; set; } = "";
        public UserSettings User { get; set; } = new UserSettings();
    }
}
