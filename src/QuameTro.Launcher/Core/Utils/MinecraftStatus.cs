/*
 * Queries a Minecraft server's status over raw TCP by sending handshake and status-request
 * packets, each framed by a VarInt length. The JSON reply supplies player counts and the message
 * of the day. Any failure, such as a connect timeout, a read timeout or unparsable data, yields
 * the offline tuple of -1 values and a dash, so callers never see an exception.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net.Sockets;

namespace QuameTro.Launcher.Core.Utils
{
    public static class MinecraftStatus
    {
        /// <summary>
        /// Returns: Online, PingMs, PlayersOnline, PlayersMax, MOTD
        /// </summary>
        public static (bool Online, int Ping, int Players, int MaxPlayers, string Motd) Query(string host, int port, int timeout = 3000)
        {
            try
            {
                using var client = new TcpClient();

                // Taken before connecting, so the ping covers the connect, both requests and
                // reading and parsing the reply.
                var start = DateTime.Now;
                var connect = client.BeginConnect(host, port, null, null);
                // Waits at most timeout milliseconds; on expiry the method returns offline without
                // calling EndConnect.
                bool success = connect.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(timeout));

                if (!success)
                    return (false, -1, -1, -1, "-");

                client.EndConnect(connect);

                var stream = client.GetStream();
                // A later read that waits longer than this throws, and the catch turns that into
                // the offline result.
                stream.ReadTimeout = timeout;

                // -------------------------
                // 1) Handshake senden
                // -------------------------
                var handshake = new MemoryStream();
                var hw = new BinaryWriter(handshake);

                WriteVarInt(hw, 0);           // Packet ID: Handshake
                WriteVarInt(hw, 4);           // Protocol version
                WriteVarInt(hw, host.Length);
                hw.Write(System.Text.Encoding.UTF8.GetBytes(host));
                // Example: port 25565 is 0x63DD and is written as the bytes 0x63 then 0xDD.
                hw.Write(new[] { (byte)(port >> 8), (byte)port }); // Port big-endian
                WriteVarInt(hw, 1);           // Next state: Status

                WritePacket(stream, handshake.ToArray());

                // -------------------------
                // 2) Status Request
                // -------------------------
                var request = new MemoryStream();
                // The status request carries only packet ID 0, which WritePacket frames with
                // length 1.
                WriteVarInt(new BinaryWriter(request), 0);
                WritePacket(stream, request.ToArray());

                // -------------------------
                // 3) Antwort lesen
                // -------------------------
                int packetLength = ReadVarInt(stream);
                int packetId = ReadVarInt(stream);

                int length = ReadVarInt(stream);
                // A -1 length from ReadVarInt makes this allocation throw, which ends in the
                // offline result.
                byte[] data = new byte[length];
                int offset = 0;
                // One Read can return fewer bytes than asked. An early end of stream stops the
                // loop and leaves the rest as zero bytes.
                while (offset < length)
                {
                    int n = stream.Read(data, offset, length - offset);
                    if (n <= 0) break;
                    offset += n;
                }

                string json = System.Text.Encoding.UTF8.GetString(data);
                var obj = JObject.Parse(json);

                int online = obj["players"]?["online"]?.Value<int>() ?? -1;
                int max = obj["players"]?["max"]?.Value<int>() ?? -1;

                string motd = "-";
                var desc = obj["description"];

                // The description is either a plain string or a chat object; for an object its
                // text field is used, or else the object's whole JSON text.
                if (desc != null)
                {
                    // Beschreibung kann ein String oder ein Objekt sein
                    if (desc.Type == JTokenType.String)
                    {
                        motd = desc.Value<string>() ?? "-";
                    }
                    else
                    {
                        // Objekt-Form
                        motd = desc["text"]?.Value<string>() ?? desc.ToString();
                    }
                }

                int ping = (int)(DateTime.Now - start).TotalMilliseconds;

                client.Close();

                return (true, ping, online, max, motd);
            }
            catch
            {
                return (false, -1, -1, -1, "-");
            }
        }

        // -----------------------------------------------------
        // Minecraft VarInt Encoding
        // -----------------------------------------------------
        private static void WritePacket(NetworkStream stream, byte[] data)
        {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            WriteVarInt(bw, data.Length);
            bw.Write(data);

            stream.Write(ms.ToArray(), 0, (int)ms.Length);
        }

        private static void WriteVarInt(BinaryWriter writer, int value)
        {
            while (true)
            {
                // Example: 300 is written as 0xAC (low seven bits 0x2C plus the continuation bit
                // 0x80), then 0x02. Values 0 to 127 take one byte.
                if ((value & ~0x7F) == 0)
                {
                    writer.Write((byte)value);
                    return;
                }

                writer.Write((byte)((value & 0x7F) | 0x80));
                value >>= 7;
            }
        }

        private static int ReadVarInt(NetworkStream stream)
        {
            int numRead = 0;
            int result = 0;
            byte read;

            do
            {
                int b = stream.ReadByte();
                if (b == -1) return -1;

                read = (byte)b;

                // Reverses WriteVarInt: the bytes 0xAC, 0x02 give 44 + (2 << 7) = 300. The end of
                // the stream or more than five bytes returns -1.
                int value = read & 0x7F;
                result |= value << (7 * numRead);

                numRead++;
                if (numRead > 5) return -1;
            }
            while ((read & 0x80) != 0);

            return result;
        }
    }
}
