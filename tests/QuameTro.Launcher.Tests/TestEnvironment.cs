/*
 * Sets up a shared test environment and a single UI thread for the launcher tests. LauncherFixture
 * builds a temporary root holding a small modpack and a release file, starts an ApiServer on a
 * free port, and Reset points fresh LauncherSettings at that server by writing SettingsManager's
 * private static field. Ui queues test bodies onto one background STA thread that carries a
 * WindowsFormsSynchronizationContext. Run blocks until a body finishes, Pump processes messages
 * while a test waits, and AnswerMessageBoxes installs timers that Run disposes after each body.
 * Test parallelization is switched off for the assembly.
 */
using QuameTro.Launcher.Core.Settings;
using QuameTro.Stubs;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuameTro.Launcher.Tests
{
    /// <summary>
    /// Gemeinsame Umgebung: eigener Settings-Ordner, API-Stand-in mit einem kleinen Modpack.
    /// </summary>
    public sealed class LauncherFixture : IDisposable
    {
        /// <summary>
        /// A new GUID per fixture keeps each run's files apart, and Dispose deletes this whole
        /// tree.
        /// </summary>
        public string Root { get; } = Path.Combine(Path.GetTempPath(), "quametro-tests-" + Guid.NewGuid().ToString("N"));
        public ServerConfig Config { get; }
        public ApiServer Api { get; }

        public LauncherFixture()
        {
            // Settings und launcher.log landen im Testordner (Mono: ApplicationData = XDG_CONFIG_HOME)
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));

            // Four small text files, passed to the server as ModpackDir, make up the modpack; only
            // their paths and existence matter here.
            string modpack = Path.Combine(Root, "modpack");
            WriteFile(modpack, "mods/core.jar", "core");
            WriteFile(modpack, "config/core.cfg", "cfg");
            WriteFile(modpack, "options.txt", "opts");
            WriteFile(modpack, "libraries/net/minecraft/launchwrapper.jar", "client");

            Config = new ServerConfig
            {
                ApiPort = ServerConfig.FreeTcpPort(),
                DataDir = Path.Combine(Root, "api"),
                ModpackDir = modpack,
                LauncherFile = WriteFile(Root, "release/QuameTro.Launcher.exe", "neuer Launcher"),
                LatestLauncherVersion = "1.0.1",
                LauncherUpdateMandatory = true,
                LatestModpackVersion = "2.0.0"
            };
            Api = new ApiServer(Config) { Log = null };
            Api.Start();
            // Running an empty body triggers Ui's static constructor, so the UI thread and its
            // synchronization context exist before any test body is queued.
            Ui.Run(() => { });
        }

        /// <summary>Frische Settings, die auf den Stand-in zeigen.</summary>
        public LauncherSettings Reset()
        {
            // Each call gets its own game-<guid> folder, so files written by an earlier test never
            // show up in a later one.
            var s = new LauncherSettings
            {
                ApiBaseUrl = Api.ApiBaseUrl,
                ManifestUrl = Api.BaseUrl + "manifest.json",
                DownloadBaseUrl = Api.BaseUrl + "files",
                GameDirectory = Path.Combine(Root, "game-" + Guid.NewGuid().ToString("N"))
            };
            // Replaces the current settings by reflection; if the field is renamed, the
            // null-forgiving GetField result makes this throw.
            typeof(SettingsManager).GetField("_current", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, s);
            return s;
        }

        public static string WriteFile(string dir, string rel, string content)
        {
            string path = Path.Combine(dir, rel);
            // Parent folders of rel are created first, e.g. mods for mods/core.jar, and the full
            // path is returned so a caller can store it, as LauncherFile does.
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            File.WriteAllText(path, content);
            return path;
        }

        public void Dispose()
        {
            Api.Dispose();
            // Deletion errors are swallowed so that a failing delete cannot fail teardown.
            try { Directory.Delete(Root, true); } catch { }
        }
    }

    [CollectionDefinition("Launcher")]
    public class LauncherCollection : ICollectionFixture<LauncherFixture> { }

    public static class Ui
    {
        /// <summary>
        /// Queue of test bodies, taken in order by the single UI thread.
        /// </summary>
        private static readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
        /// <summary>
        /// Timers from AnswerMessageBoxes, which Run disposes after each body; a plain list is
        /// enough while every add and dispose happens on the UI thread inside a body.
        /// </summary>
        private static readonly System.Collections.Generic.List<System.Windows.Forms.Timer> _timers = new();

        static Ui()
        {
            // Ein einziger UI-Thread für alle Tests: Monos WindowsFormsSynchronizationContext
            // stellt Fortsetzungen immer dem Thread zu, der ihn zuerst erzeugt hat.
            var thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                // GetConsumingEnumerable blocks while the queue is empty, so this loop lasts for
                // the whole process; IsBackground still lets the process exit.
                foreach (var work in _work.GetConsumingEnumerable()) work();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>Führt den Testkörper auf dem UI-Thread aus.</summary>
        public static void Run(Action body)
        {
            // Blocks the test thread until the body has run on the UI thread; calling Run from
            // inside a body would wait forever, since that thread is the busy one.
            Exception? error = null;
            using var done = new ManualResetEventSlim();
            _work.Add(() =>
            {
                try { body(); }
                catch (Exception ex) { error = ex; }
                finally
                {
                    // Timers are disposed even when the body throws, so a message-box answerer
                    // never fires during the next test.
                    _timers.ForEach(t => t.Dispose());
                    _timers.Clear();
                    done.Set();
                }
            });
            done.Wait();
            // Capture keeps the body's original stack trace when the failure is rethrown on the
            // test thread.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Nachrichten verarbeiten, bis die Bedingung gilt.</summary>
        public static bool Pump(Func<bool> until, int timeoutMs = 10000)
        {
            // The condition is checked before the timeout, so a condition that already holds
            // returns at once; otherwise DoEvents runs pending messages and timer ticks about
            // every 10 ms until timeoutMs passes.
            var sw = Stopwatch.StartNew();
            while (!until())
            {
                if (sw.ElapsedMilliseconds > timeoutMs) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Beantwortet jede MessageBox (Mono: eigenes Formular) und merkt sich ihren Titel.
        /// </summary>
        public static System.Collections.Generic.List<string> AnswerMessageBoxes(DialogResult answer)
        {
            var seen = new System.Collections.Generic.List<string>();
            // A Windows Forms timer ticks through the thread's message loop, so it answers only
            // while Pump or a modal dialog is processing messages; the returned list fills in
            // later.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (_, __) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    // Boxes are matched by modal state and a type name containing MessageBox;
                    // setting DialogResult closes the box, and break handles at most one per tick.
                    if (f.Modal && f.GetType().Name.Contains("MessageBox"))
                    {
                        seen.Add(f.Text);
                        f.DialogResult = answer;
                        break;
                    }
                }
            };
            timer.Start();
            _timers.Add(timer);
            return seen;
        }

        /// <summary>
        /// Looks only at the runtime type, so private fields declared in a base class are not
        /// found, and a missing name throws through the null-forgiving result.
        /// </summary>
        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)!.GetValue(owner);
    }
}
