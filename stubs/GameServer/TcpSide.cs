// Stands in for the game server's TCP side: prints the client's frames, sends what the scenario says.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public static class TcpSide
    {
        static readonly List<NetworkStream> clients = new List<NetworkStream>();

        public static void Start(int port, Scenario scenario)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread t = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (Exception) { return; }
                    Thread c = new Thread(() => Serve(client, scenario));
                    c.IsBackground = true;
                    c.Start();
                }
            });
            t.IsBackground = true;
            t.Start();
            Program.Log("tcp listening " + port);
        }

        /// <summary>Sends a message to every connected client (a `send` line typed on stdin).</summary>
        public static void SendAll(Message msg)
        {
            lock (clients)
            {
                foreach (NetworkStream s in clients)
                {
                    Send(s, msg);
                }
            }
        }

        static void Serve(TcpClient client, Scenario scenario)
        {
            NetworkStream stream = client.GetStream();
            Program.Log("tcp connected");
            lock (clients) clients.Add(stream);
            try
            {
                foreach (Message m in scenario.AtConnect) Send(stream, m);
                string map = ""; // the map of the last 4_2 answered, which the client's 4_3 says it entered and 4_15 won
                bool entered = false; // a 4_3 came: the unkeyed `on 4_3` answers are the login's pushes, sent at the first only
                byte[] head = new byte[2];
                while (ReadFull(stream, head))
                {
                    byte[] rest = new byte[(head[0] << 8) | head[1]];
                    if (!ReadFull(stream, rest)) break;
                    if (rest.Length < 8)
                    {
                        Program.Log("short frame " + Convert.ToHexString(rest).ToLowerInvariant());
                        continue;
                    }
                    // rest: checksum 4, sequence 2, module 1, command 1, payload
                    string key = rest[6] + "_" + rest[7];
                    byte[] req = rest[8..];
                    string hex = Convert.ToHexString(req).ToLowerInvariant();
                    Program.Log("recv " + key + (hex.Length > 0 ? " " + hex : ""));
                    List<Message> answers;
                    if (scenario.Answers.TryGetValue(key, out answers))
                    {
                        Predicate<Message> fits = m => (key == "4_3" || key == "4_15" ? map : hex).StartsWith(m.When);
                        bool keyed = answers.Exists(m => m.When != null && m.When != "else" && fits(m));
                        foreach (Message m in answers) if (m.When == "else" ? !keyed : m.When == null ? !(key == "4_3" && entered) : fits(m))
                        {
                            if (m.Module == 4 && m.Command == 2) map = Convert.ToHexString(m.Payload, 0, 4).ToLowerInvariant();
                            if (m.After > 0) { Message later = m; System.Threading.Tasks.Task.Delay(m.After).ContinueWith(_ => Send(stream, later, req)); }
                            else Send(stream, m, req);
                        }
                    }
                    if (key == "4_3") entered = true;
                }
            }
            catch (Exception) { }
            lock (clients) clients.Remove(stream);
            client.Close();
            Program.Log("tcp closed");
        }

        // A frame to the client: length 2 (the bytes after it), module 1, command 1, payload.
        static void Send(NetworkStream stream, Message msg, byte[] req = null)
        {
            byte[] frame = msg.Raw;
            if (frame == null)
            {
                frame = Frame(msg.Timed != null ? Scenario.ParseMessage(msg.Timed, 0, req) : msg);
            }
            lock (stream)
            {
                try { stream.Write(frame, 0, frame.Length); }
                catch (Exception) { }
            }
        }

        static byte[] Frame(Message msg)
        {
            byte[] frame = new byte[4 + msg.Payload.Length];
            int len = 2 + msg.Payload.Length;
            frame[0] = (byte)(len >> 8);
            frame[1] = (byte)len;
            frame[2] = msg.Module;
            frame[3] = msg.Command;
            msg.Payload.CopyTo(frame, 4);
            return frame;
        }

        static bool ReadFull(NetworkStream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }
    }

    public class Message
    {
        public byte Module;
        public byte Command;
        public byte[] Payload;
        /// <summary>Bytes sent as they are, unframed (a `raw HEX` line).</summary>
        public byte[] Raw;
        /// <summary>An answer's condition: the request's payload starts with these hex digits (`on M_C/HEX`); for 4_3 and 4_15, the map entered (that of the last 4_2 answered); `else`: no other condition of its request fits.</summary>
        public string When;
        /// <summary>An answer sent that many milliseconds after its request (`on M_C after SECONDS send ...`): what the server ends by itself, such as a fight.</summary>
        public int After;
        /// <summary>The `M_C FIELDS` of a message with a field `now` or `req:N`, made again at each send from the clock and the request of that moment.</summary>
        public List<string> Timed;
    }

    /// <summary>
    /// Lines: `send M_C FIELDS` (sent at connection), `on M_C send M_C FIELDS` (sent on each frame
    /// M_C from the client; `on M_C/HEX` only when its payload starts with HEX, `on 4_3/HEX` and `on 4_15/HEX` when the map entered (the last 4_2 answered) does;
    /// `on M_C/else` only when no `on M_C/HEX` fits that frame;
    /// an unkeyed `on 4_3` only at a connection's first 4_3 (the pushes of the login's entry); `on M_C after SECONDS send ...` that much later), `raw HEX` / `on M_C raw HEX` (bytes sent unframed); `#` starts a comment. FIELDS: u8:1 u16:2 u32:3 i32:-4 u64:5 bool:1
    /// str:"text", in network byte order; a string is a u16 byte count and its UTF-8 bytes. A time of u32, i32 or u64 may be
    /// `now`, `now+SECONDS` or `now-SECONDS`: this machine's clock (Unix seconds) when the message is sent, as a server sends its own.
    /// `req:N` in an answer: the bytes of the request's payload from byte N on, as sent (e.g. a chat message's content echoed).
    /// </summary>
    public class Scenario
    {
        public readonly List<Message> AtConnect = new List<Message>();
        public readonly Dictionary<string, List<Message>> Answers = new Dictionary<string, List<Message>>();

        public static Scenario Load(string file)
        {
            Scenario s = new Scenario();
            int n = 0;
            foreach (string raw in File.ReadAllLines(file))
            {
                n++;
                List<string> t = Tokens(raw);
                if (t.Count == 0) continue;
                try
                {
                    if (t[0] == "send" || t[0] == "raw")
                    {
                        s.AtConnect.Add(ParseLine(t, 0));
                    }
                    else if (t[0] == "on" && t.Count >= 4 && (t[2] == "send" || t[2] == "raw" || t[2] == "after"))
                    {
                        string[] on = t[1].Split('/');
                        Message trigger = ParseMessage(new List<string> { on[0] }, 0);
                        string key = trigger.Module + "_" + trigger.Command;
                        if (!s.Answers.ContainsKey(key)) s.Answers[key] = new List<Message>();
                        Message answer = ParseLine(t, t[2] == "after" ? 4 : 2);
                        if (t[2] == "after") answer.After = (int)(double.Parse(t[3], System.Globalization.CultureInfo.InvariantCulture) * 1000);
                        answer.When = on.Length > 1 ? on[1].ToLowerInvariant() : null;
                        s.Answers[key].Add(answer);
                    }
                    else
                    {
                        throw new FormatException("unknown line");
                    }
                }
                catch (Exception e)
                {
                    throw new FormatException(file + ":" + n + ": " + e.Message, e);
                }
            }
            return s;
        }

        /// <summary>Parses `send M_C FIELDS...` or `raw HEX` starting at token i.</summary>
        public static Message ParseLine(List<string> t, int i)
        {
            if (t[i] == "send") return ParseMessage(t, i + 1);
            if (t[i] == "raw" && t.Count == i + 2) return new Message { Raw = Convert.FromHexString(t[i + 1]) };
            throw new FormatException("expected send M_C FIELDS or raw HEX");
        }

        /// <summary>Parses `M_C FIELDS...` starting at token i.</summary>
        public static Message ParseMessage(List<string> t, int i, byte[] req = null)
        {
            string[] mc = t[i].Split('_');
            if (mc.Length != 2) throw new FormatException("expected M_C, got " + t[i]);
            Message m = new Message();
            m.Module = byte.Parse(mc[0]);
            m.Command = byte.Parse(mc[1]);
            MemoryStream ms = new MemoryStream();
            for (int k = i + 1; k < t.Count; k++)
            {
                int colon = t[k].IndexOf(':');
                if (colon < 0) throw new FormatException("expected TYPE:VALUE, got " + t[k]);
                string type = t[k].Substring(0, colon), v = t[k].Substring(colon + 1);
                if (type == "req")
                {
                    m.Timed = t.GetRange(i, t.Count - i);
                    int from = int.Parse(v);
                    if (req != null && from < req.Length) ms.Write(req, from, req.Length - from);
                    continue;
                }
                if (v.StartsWith("now") && type != "str")
                {
                    m.Timed = t.GetRange(i, t.Count - i);
                    v = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + (v.Length > 3 ? long.Parse(v.Substring(3)) : 0)).ToString();
                }
                switch (type)
                {
                    case "u8": Put(ms, byte.Parse(v), 1); break;
                    case "u16": Put(ms, ushort.Parse(v), 2); break;
                    case "u32": Put(ms, uint.Parse(v), 4); break;
                    case "i32": Put(ms, (uint)int.Parse(v), 4); break;
                    case "u64": Put(ms, ulong.Parse(v), 8); break;
                    case "bool": Put(ms, v == "1" || v == "true" ? 1UL : 0UL, 1); break;
                    case "str":
                        byte[] b = Encoding.UTF8.GetBytes(v);
                        Put(ms, (ulong)b.Length, 2);
                        ms.Write(b, 0, b.Length);
                        break;
                    default: throw new FormatException("unknown type " + type);
                }
            }
            m.Payload = ms.ToArray();
            return m;
        }

        static void Put(MemoryStream ms, ulong value, int len)
        {
            for (int i = len - 1; i >= 0; i--) ms.WriteByte((byte)(value >> (8 * i)));
        }

        /// <summary>Splits on blanks; a double-quoted part (\" and \\ escaped) keeps its blanks and loses its quotes.</summary>
        public static List<string> Tokens(string line)
        {
            List<string> tokens = new List<string>();
            StringBuilder cur = null;
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (!quoted && c == '#' && cur == null) break;
                if (!quoted && char.IsWhiteSpace(c))
                {
                    if (cur != null) { tokens.Add(cur.ToString()); cur = null; }
                    continue;
                }
                if (cur == null) cur = new StringBuilder();
                if (c == '"') { quoted = !quoted; continue; }
                if (quoted && c == '\\' && i + 1 < line.Length) c = line[++i];
                cur.Append(c);
            }
            if (cur != null) tokens.Add(cur.ToString());
            return tokens;
        }
    }
}
