/*
 * Starts a Forge 1.12.2 client as a separate Java process built from the settings and the game
 * directory. Every .jar below the libraries folder goes on the class path, the stored user and
 * token become launch arguments, and quick start adds the server to join. The process is started
 * synchronously, so the returned task is already complete.
 */
using QuameTro.Launcher.Core.Settings;
using QuameTro.Launcher.Core.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace QuameTro.Launcher.Core.Game
{
    /// <summary>
    /// Startet Minecraft 1.12.2 (Forge) mit den Dateien aus dem Spielverzeichnis.
    /// </summary>
    public class GameService
    {
        private const string MainClass = "net.minecraft.launchwrapper.Launch";

        public Task<Process?> LaunchGameAsync()
        {
            var s = SettingsManager.Current;
            // Throws before any file access when no user is stored.
            var user = s.User ?? throw new InvalidOperationException("Nicht eingeloggt.");
            string gameDir = s.GameDirectory;

            // Klassenpfad: alle Bibliotheken, die der Modpack-Sync geliefert hat
            string libraries = Path.Combine(gameDir, "libraries");
            // The search is recursive, so jars in nested folders all join the class path, in the
            // order the file system returns them.
            var jars = Directory.Exists(libraries)
                ? Directory.GetFiles(libraries, "*.jar", SearchOption.AllDirectories)
                : new string[0];

            // A missing libraries folder and an empty one both end here.
            if (jars.Length == 0)
                throw new FileNotFoundException("Keine Spieldateien gefunden. Bitte zuerst das Modpack synchronisieren.");

            // The heap limit comes straight from RamInGb, e.g. 4 gives -Xmx4G.
            var args = new List<string>
            {
                $"-Xmx{s.RamInGb}G",
                "-Djava.library.path=" + Path.Combine(gameDir, "natives"),
                "-cp", string.Join(Path.PathSeparator.ToString(), jars),
                MainClass,
                "--username", user.Username,
                "--version", "1.12.2-forge",
                "--gameDir", gameDir,
                "--assetsDir", Path.Combine(gameDir, "assets"),
                "--assetIndex", "1.12",
                "--uuid", user.Uuid,
                "--accessToken", s.AuthToken ?? "",
                "--userType", "mojang",
                "--tweakClass", "net.minecraftforge.fml.common.launcher.FMLTweaker",
                "--versionType", "Forge"
            };

            // Schnellstart: direkt auf den Server verbinden
            if (s.QuickStartEnabled)
                args.AddRange(new[] { "--server", s.MinecraftServerIp, "--port", s.MinecraftServerPort.ToString() });

            string java = string.IsNullOrWhiteSpace(s.JavaPath) ? "java" : s.JavaPath!;
            // Empty arguments and those containing a space are wrapped in double quotes, e.g. a
            // missing token is passed as two quote marks and a game directory with a space stays
            // one argument; all others are joined unchanged.
            var psi = new ProcessStartInfo(java, string.Join(" ", args.Select(a => a.Length == 0 || a.Contains(' ') ? "\"" + a + "\"" : a)))
            {
                UseShellExecute = false,
                WorkingDirectory = gameDir
            };

            Logger.Log($"Starte Minecraft: {java} ({s.RamInGb} GB, Benutzer {user.Username})");
            return Task.FromResult<Process?>(Process.Start(psi));
        }
    }
}
