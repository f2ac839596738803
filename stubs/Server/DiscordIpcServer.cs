// Stand-in für den Discord-Client: lauscht auf dem Unix-Socket discord-ipc-0, den das NuGet-Paket
// DiscordRichPresence (Core/Discord/DiscordRpcService.cs) unter Linux sucht, und spricht dessen IPC-Protokoll
// (Rahmen: int32 LE Opcode, int32 LE Länge, UTF-8-JSON). Merkt sich die gesetzten Rich-Presence-Aktivitäten.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace QuameTro.Stubs
{
    /// <summary>
    /// Accepts each connection on the Unix socket in its own thread, answers the handshake with a
    /// READY dispatch, and for command frames records SET_ACTIVITY details in Presences and raises
    /// PresenceReceived. Several client threads write at once, so Presences is copied under a lock
    /// and Connections is read with a volatile read.
    /// </summary>
    public sealed class DiscordIpcServer : IDisposable
    {
        private const int OpHandshake = 0, OpFrame = 1, OpClose = 2, OpPing = 3, OpPong = 4;
        private readonly List<string?> _presences = new List<string?>();
        private Socket? _listener;
        private int _connections;

        public DiscordIpcServer(string? socketPath = null)
        {
            SocketPath = string.IsNullOrEmpty(socketPath) ? DefaultSocketPath() : Path.GetFullPath(socketPath);
        }

        public string SocketPath { get; }
        public TextWriter? Log { get; set; } = Console.Out;
        public int Connections => Volatile.Read(ref _connections);

        /// <summary>Details jeder SET_ACTIVITY-Nachricht in Eingangsreihenfolge; null = Presence gelöscht.</summary>
        public IReadOnlyList<string?> Presences { get { lock (_presences) return _presences.ToArray(); } }

        /// <summary>Wird nach jeder SET_ACTIVITY-Nachricht mit der Aktivität (oder null) ausgelöst.</summary>
        public event Action<JObject?>? PresenceReceived;

        /// <summary>
        /// Der Ordner, den DiscordRichPresence 1.6.1.70 zuerst durchsucht: XDG_RUNTIME_DIR, TMPDIR, TMP, TEMP.
        /// Ist keine davon gesetzt, sucht der Client in "/temp" (sic) – dann /tmp verwenden und TMPDIR=/tmp setzen.
        /// </summary>
        public static string DefaultSocketPath()
        {
            foreach (var name in new[] { "XDG_RUNTIME_DIR", "TMPDIR", "TMP", "TEMP" })
            {
                var dir = Environment.GetEnvironmentVariable(name);
                if (!string.IsNullOrEmpty(dir)) return Path.Combine(dir, "discord-ipc-0");
            }
            return "/tmp/discord-ipc-0";
        }

        public void Start()
        {
            if (_listener != null) return;
            if (File.Exists(SocketPath)) File.Delete(SocketPath); // verwaister Socket eines früheren Laufs
            var socket = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);
            socket.Bind(new UnixEndPoint(SocketPath));
            socket.Listen(4);
            _listener = socket;
            new Thread(AcceptLoop) { IsBackground = true, Name = "DiscordIpcServer" }.Start();
        }

        public void Dispose()
        {
            var socket = Interlocked.Exchange(ref _listener, null);
            if (socket == null) return;
            try { socket.Close(); } catch { }
            try { File.Delete(SocketPath); } catch { }
        }

        private void AcceptLoop()
        {
            var listener = _listener;
            while (listener != null)
            {
                Socket client;
                try { client = listener.Accept(); }
                catch { break; }
                new Thread(() => Serve(client)) { IsBackground = true, Name = "DiscordIpcClient" }.Start();
            }
        }

        private void Serve(Socket socket)
        {
            var id = Interlocked.Increment(ref _connections);
            try
            {
                using var stream = new NetworkStream(socket, true);
                while (ReadFrame(stream, out var opcode, out var payload))
                {
                    switch (opcode)
                    {
                        case OpHandshake:
                            var hello = JObject.Parse(payload);
                            Log?.WriteLine($"[discord] Verbindung {id}: Handshake v{hello["v"]}, client_id {hello["client_id"]}");
                            // The READY event carries a fixed user with id 1 and name StandIn,
                            // whereas the Discord client sends the signed-in account; the
                            // client_id from the handshake is only logged, never checked.
                            WriteFrame(stream, OpFrame, new JObject
                            {
                                ["cmd"] = "DISPATCH", ["evt"] = "READY",
                                ["data"] = new JObject
                                {
                                    ["v"] = 1,
                                    ["config"] = new JObject { ["cdn_host"] = "cdn.discordapp.com", ["api_endpoint"] = "//discord.com/api", ["environment"] = "production" },
                                    ["user"] = new JObject { ["id"] = "1", ["username"] = "StandIn", ["discriminator"] = "0", ["avatar"] = null }
                                }
                            });
                            break;
                        case OpFrame:
                            WriteFrame(stream, OpFrame, HandleCommand(JObject.Parse(payload)));
                            break;
                        case OpPing:
                            WriteFrame(stream, OpPong, payload);
                            break;
                        case OpClose:
                            Log?.WriteLine($"[discord] Verbindung {id}: Client schließt ({payload})");
                            return;
                        default:
                            Log?.WriteLine($"[discord] Verbindung {id}: unbekannter Opcode {opcode}");
                            return;
                    }
                }
                Log?.WriteLine($"[discord] Verbindung {id} beendet");
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException || ex is JsonException || ex is ObjectDisposedException)
            {
                Log?.WriteLine($"[discord] Verbindung {id} abgebrochen: {ex.Message}");
            }
        }

        private JObject HandleCommand(JObject message)
        {
            var cmd = (string?)message["cmd"];
            var nonce = message["nonce"];
            if (cmd == "SET_ACTIVITY")
            {
                var activity = message["args"]?["activity"] as JObject;
                var details = (string?)activity?["details"];
                lock (_presences) _presences.Add(activity == null ? null : details ?? "");
                Log?.WriteLine(activity == null ? "Presence gelöscht" : $"Presence: {details} | {(string?)activity["state"]}");
                PresenceReceived?.Invoke(activity);
                return new JObject { ["cmd"] = cmd, ["data"] = activity?.DeepClone(), ["evt"] = null, ["nonce"] = nonce?.DeepClone() };
            }
            // SUBSCRIBE/UNSUBSCRIBE u. a.: bestätigen, ohne etwas zu tun
            Log?.WriteLine($"[discord] Befehl {cmd} bestätigt");
            // Any other command, such as SUBSCRIBE, gets a bare acknowledgement and no event is
            // ever dispatched afterwards, unlike the Discord client, which later sends the
            // subscribed events when they occur.
            return new JObject { ["cmd"] = cmd, ["data"] = new JObject { ["evt"] = message["evt"]?.DeepClone() }, ["evt"] = null, ["nonce"] = nonce?.DeepClone() };
        }

        private static bool ReadFrame(Stream stream, out int opcode, out string payload)
        {
            opcode = 0;
            payload = "";
            var header = new byte[8];
            if (!ReadExactly(stream, header)) return false;
            opcode = BitConverter.ToInt32(header, 0);
            var length = BitConverter.ToInt32(header, 4);
            if (length < 0 || length > 1 << 20) throw new IOException("Ungültige Rahmenlänge " + length);
            var body = new byte[length];
            if (!ReadExactly(stream, body)) return false;
            payload = Encoding.UTF8.GetString(body);
            return true;
        }

        private static bool ReadExactly(Stream stream, byte[] buffer)
        {
            for (var offset = 0; offset < buffer.Length;)
            {
                var n = stream.Read(buffer, offset, buffer.Length - offset);
                if (n <= 0) return false;
                offset += n;
            }
            return true;
        }

        private static void WriteFrame(Stream stream, int opcode, JObject body) => WriteFrame(stream, opcode, body.ToString(Formatting.None));

        private static void WriteFrame(Stream stream, int opcode, string payload)
        {
            var body = Encoding.UTF8.GetBytes(payload);
            var frame = new byte[8 + body.Length];
            BitConverter.GetBytes(opcode).CopyTo(frame, 0); // Mono/x86: Little Endian
            BitConverter.GetBytes(body.Length).CopyTo(frame, 4);
            body.CopyTo(frame, 8);
            stream.Write(frame, 0, frame.Length);
            stream.Flush();
        }
    }

    /// <summary>Unix-Domain-Socket-Adresse für Mono/net48, wo es UnixDomainSocketEndPoint nicht gibt.</summary>
    internal sealed class UnixEndPoint : EndPoint
    {
        public UnixEndPoint(string path) => Path = path;
        public string Path { get; }
        public override AddressFamily AddressFamily => AddressFamily.Unix;

        public override SocketAddress Serialize()
        {
            var bytes = Encoding.UTF8.GetBytes(Path);
            var address = new SocketAddress(AddressFamily.Unix, 2 + bytes.Length + 1); // Familie (2 Byte) + Pfad + \0
            for (var i = 0; i < bytes.Length; i++) address[2 + i] = bytes[i];
            return address;
        }

        public override EndPoint Create(SocketAddress address)
        {
            var bytes = new List<byte>();
            for (var i = 2; i < address.Size && address[i] != 0; i++) bytes.Add(address[i]);
            return new UnixEndPoint(Encoding.UTF8.GetString(bytes.ToArray()));
        }

        public override string ToString() => Path;
    }
}
