// Stand-in für den Minecraft-1.12.2-Server: beantwortet nur den Server List Ping (Handshake → Status → Ping/Pong)
// auf 127.0.0.1:{MinecraftPort}, so wie ihn Core/Utils/MinecraftStatus.cs des Launchers abfragt. Kein Spielbetrieb.
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace QuameTro.Stubs
{
    /// <summary>
    /// Serves each TCP connection on a pool task and answers the status request with JSON built
    /// from Motd, OnlinePlayers and MaxPlayers as they are at that moment, counting requests in
    /// StatusRequests.
    /// </summary>
    public sealed class MinecraftStatusServer : IDisposable
    {
        private const int ProtocolVersion = 340; // 1.12.2
        private readonly int _requestedPort;
        private TcpListener? _listener;
        private int _statusRequests;

        public MinecraftStatusServer(int port, string motd, int onlinePlayers, int maxPlayers)
        {
            _requestedPort = port;
            Motd = motd;
            OnlinePlayers = onlinePlayers;
            MaxPlayers = maxPlayers;
        }

        public MinecraftStatusServer(ServerConfig config) : this(config.MinecraftPort, config.Motd, config.OnlinePlayers, config.MaxPlayers) { }

        public string Motd { get; set; }
        public int OnlinePlayers { get; set; }
        public int MaxPlayers { get; set; }
        public TextWriter? Log { get; set; } = Console.Out;

        /// <summary>Tatsächlicher Port nach Start() (Port 0 im Konstruktor = freier Port).</summary>
        public int Port { get; private set; }
        public int StatusRequests => Volatile.Read(ref _statusRequests);

        public void Start()
        {
            if (_listener != null) return;
            // Binding to the loopback address lets only local clients connect, while a Minecraft
            // server with no server-ip set listens on all interfaces.
            _listener = new TcpListener(IPAddress.Loopback, _requestedPort);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "MinecraftStatusServer" }.Start();
        }

        public void Dispose()
        {
            var listener = Interlocked.Exchange(ref _listener, null);
            try { listener?.Stop(); } catch { }
        }

        private void AcceptLoop()
        {
            var listener = _listener;
            while (listener != null)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch { break; }
                Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            var remote = client.Client.RemoteEndPoint?.ToString() ?? "?";
            try
            {
                using (client)
                {
                    var stream = client.GetStream();
                    stream.ReadTimeout = 10000;
                    var statusState = false;
                    while (true)
                    {
                        var packet = ReadPacket(stream);
                        if (packet == null) return; // Verbindung beendet
                        using var reader = new BinaryReader(new MemoryStream(packet));
                        var id = ReadVarInt(reader);
                        if (!statusState)
                        {
                            // Handshake: Protokoll, Host, Port, nächster Zustand (1 = Status, 2 = Login)
                            if (id != 0) return;
                            var protocol = ReadVarInt(reader);
                            var host = Encoding.UTF8.GetString(reader.ReadBytes(ReadVarInt(reader)));
                            var port = (reader.ReadByte() << 8) | reader.ReadByte();
                            var next = ReadVarInt(reader);
                            if (next != 1)
                            {
                                Log?.WriteLine($"[minecraft] {remote}: Login (Zustand {next}) wird vom Stand-in nicht unterstützt.");
                                return;
                            }
                            statusState = true;
                            Log?.WriteLine($"[minecraft] {DateTime.Now:HH:mm:ss} Handshake von {remote} (Protokoll {protocol}, Ziel {host}:{port})");
                        }
                        else if (id == 0)
                        {
                            Interlocked.Increment(ref _statusRequests);
                            // The status JSON has no sample list of players and no favicon, both
                            // of which a Minecraft server can include.
                            var json = JsonConvert.SerializeObject(new
                            {
                                version = new { name = "1.12.2", protocol = ProtocolVersion },
                                players = new { max = MaxPlayers, online = OnlinePlayers },
                                description = new { text = Motd }
                            });
                            var body = new MemoryStream();
                            var bytes = Encoding.UTF8.GetBytes(json);
                            WriteVarInt(body, 0);
                            WriteVarInt(body, bytes.Length);
                            body.Write(bytes, 0, bytes.Length);
                            WritePacket(stream, body.ToArray());
                            Log?.WriteLine($"[minecraft] {DateTime.Now:HH:mm:ss} Status-Anfrage von {remote}: {OnlinePlayers}/{MaxPlayers} Spieler");
                        }
                        else if (id == 1)
                        {
                            // Ping: 8 Byte Nutzlast unverändert als Pong zurück, danach schließt der echte Server
                            var body = new MemoryStream();
                            WriteVarInt(body, 1);
                            var payload = reader.ReadBytes(8);
                            body.Write(payload, 0, payload.Length);
                            WritePacket(stream, body.ToArray());
                            return;
                        }
                        else return;
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException || ex is EndOfStreamException || ex is ObjectDisposedException)
            {
                // Client hat die Verbindung abgebrochen oder Unsinn geschickt
            }
        }

        private static byte[]? ReadPacket(Stream stream)
        {
            var length = ReadVarInt(stream);
            if (length < 0) return null;
            if (length > 1 << 16) throw new IOException("Paket zu groß");
            var data = new byte[length];
            for (var offset = 0; offset < length;)
            {
                var n = stream.Read(data, offset, length - offset);
                if (n <= 0) throw new EndOfStreamException();
                offset += n;
            }
            return data;
        }

        private static int ReadVarInt(Stream stream)
        {
            int result = 0, shift = 0, b;
            do
            {
                b = stream.ReadByte();
                if (b < 0) return -1;
                result |= (b & 0x7F) << shift;
                shift += 7;
                if (shift > 35) throw new IOException("VarInt zu lang");
            } while ((b & 0x80) != 0);
            return result;
        }

        private static int ReadVarInt(BinaryReader reader)
        {
            int result = 0, shift = 0;
            byte b;
            do
            {
                b = reader.ReadByte();
                result |= (b & 0x7F) << shift;
                shift += 7;
                if (shift > 35) throw new IOException("VarInt zu lang");
            } while ((b & 0x80) != 0);
            return result;
        }

        private static void WriteVarInt(Stream stream, int value)
        {
            var v = (uint)value;
            while (v >= 0x80) { stream.WriteByte((byte)(v | 0x80)); v >>= 7; }
            stream.WriteByte((byte)v);
        }

        private static void WritePacket(Stream stream, byte[] body)
        {
            var packet = new MemoryStream();
            WriteVarInt(packet, body.Length);
            packet.Write(body, 0, body.Length);
            stream.Write(packet.ToArray(), 0, (int)packet.Length);
            stream.Flush();
        }
    }
}
