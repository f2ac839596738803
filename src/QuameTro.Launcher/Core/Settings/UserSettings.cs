/*
 * Stored user account; Username and Uuid become launch arguments of the game.
 */
namespace QuameTro.Launcher.Core.Settings
{
    public class UserSettings
    {
        public string Username { get; set; } = "";
        public string Uuid { get; set; } = "";
        public string? Email { get; set; }
    }
}
