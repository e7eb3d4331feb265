// Stand-in for SQL Server: a small TDS listener serving the one stored procedure the library calls.
// It speaks the TDS subset a client library needs for a plain-text login and one sp_executesql RPC.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServer
{
    /// <summary>Listens on 127.0.0.1, accepts any login and answers each session on its own thread.</summary>
    public sealed class TdsListener : IDisposable
    {
        private readonly TimeTravelProcedure _procedure;
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private TcpListener _listener;

        public TdsListener(string samplesPath)
        {
            _procedure = new TimeTravelProcedure(samplesPath);
        }

        /// <summary>The bound port (the free one chosen when started on port 0).</summary>
        public int Port { get; private set; }

        public int Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            TcpListener listener = _listener;
            new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = "TDS accept" }.Start();
            return Port;
        }

        public void Stop()
        {
            if (_listener == null)
                return;
            _listener.Stop();
            _listener = null;
            lock (_clients)
            {
                foreach (TcpClient client in _clients)
                    client.Close();
                _clients.Clear();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void AcceptLoop(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (_clients)
                        _clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true, Name = "TDS session" }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    byte type;
                    byte[] message;
                    while (ReadMessage(stream, out type, out message))
                    {
                        TokenWriter reply = new TokenWriter();
                        switch (type)
                        {
                            case 0x12: PreLogin(reply); break;
                            case 0x10: Login(new Reader(message), reply); break;
                            case 0x03: Rpc(new Reader(message), reply); break;
                            default: return;
                        }
                        reply.Send(stream);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (SocketException) { }
            catch (SqlError) { } // a malformed login: the session ends
            finally
            {
                lock (_clients)
                    _clients.Remove(client);
            }
        }

        /// <summary>Reads packets up to the one whose status has the end-of-message bit.</summary>
        private static bool ReadMessage(Stream stream, out byte type, out byte[] message)
        {
            MemoryStream body = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do
            {
                if (!ReadFully(stream, header, 8))
                {
                    message = null;
                    return false;
                }
                type = body.Length == 0 ? header[0] : type;
                int length = (header[2] << 8) | header[3];
                byte[] data = new byte[Math.Max(0, length - 8)];
                if (length < 8 || !ReadFully(stream, data, data.Length))
                    throw new IOException("Bad packet or connection closed inside one.");
                body.Write(data, 0, data.Length);
            }
            while ((header[1] & 0x01) == 0);
            message = body.ToArray();
            return true;
        }

        private static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) == 0)
                    return false;
            return true;
        }

        /// <summary>VERSION, ENCRYPTION not supported (so the login stays plain), INSTOPT, THREADID, MARS off.</summary>
        private static void PreLogin(TokenWriter reply)
        {
            byte[][] options =
            {
                new byte[] { 11, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0x00 },
                BitConverter.GetBytes(Thread.CurrentThread.ManagedThreadId), new byte[] { 0x00 }
            };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                reply.Byte((byte)i).Byte((byte)(offset >> 8)).Byte((byte)offset);
                reply.Byte(0).Byte((byte)options[i].Length);
                offset += options[i].Length;
            }
            reply.Byte(0xFF);
            foreach (byte[] option in options)
                reply.Bytes(option);
        }

        /// <summary>Accepts any login: database and collation ENVCHANGE, LOGINACK for TDS 7.4, DONE.</summary>
        private static void Login(Reader login, TokenWriter reply)
        {
            // Any user name and password are accepted, and only the database name is read, while
            // SQL Server checks the login and refuses a bad one with error 18456.
            login.Position = 68;
            int offset = login.UShort(), length = login.UShort();
            login.Position = offset;
            string database = length > 0 ? login.Ucs2(length) : "master";

            reply.Byte(0xE3).UShort(3 + 2 * database.Length).Byte(1).BVarChar(database).BVarChar("master");
            // Only the database and collation ENVCHANGE tokens are sent, with no packet-size
            // change, unlike SQL Server.
            reply.Byte(0xE3).UShort(8).Byte(7).Byte(5).Bytes(TokenWriter.Collation).Byte(0);
            const string name = "SQL Server";
            reply.Byte(0xAD).UShort(10 + 2 * name.Length).Byte(1).Bytes(new byte[] { 0x74, 0, 0, 4 });
            reply.BVarChar(name).Bytes(new byte[] { 11, 0, 0, 0 });
            reply.Done(0xFD, 0, 0, 0);
        }

        /// <summary>An sp_executesql call (proc id 10) running the one known statement.</summary>
        private void Rpc(Reader rpc, TokenWriter reply)
        {
            try
            {
                rpc.Position = (int)rpc.UInt(); // ALL_HEADERS: total length includes itself
                int nameLength = rpc.UShort();
                // Only procedure id 10 is recognised, so any other numbered system procedure
                // becomes "?" and fails with 2812.
                string proc = nameLength == 0xFFFF ? (rpc.UShort() == 10 ? "sp_executesql" : "?") : rpc.Ucs2(nameLength);
                rpc.UShort(); // option flags
                List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
                while (rpc.Position < rpc.Length)
                {
                    string name = rpc.Ucs2(rpc.Byte());
                    rpc.Byte(); // status flags
                    parameters.Add(new KeyValuePair<string, object>(name, rpc.Value()));
                }
                if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || parameters.Count < 1)
                    throw new SqlError(2812, "Could not find stored procedure '" + proc + "'.");
                Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                // The @params declaration in parameters[1] is skipped without being parsed, so the
                // declared names and types are never checked against the values, as SQL Server
                // would check them.
                for (int i = 2; i < parameters.Count; i++)
                    values[parameters[i].Key] = parameters[i].Value;
                Execute(parameters[0].Value as string ?? string.Empty, values, reply);
            }
            catch (Exception e) // any failure of the call goes back as an error, the session goes on
            {
                reply.Error(e is SqlError ? ((SqlError)e).Number : 50000, e.Message);
                reply.Done(0xFE, 0x0002, 0xE0, 0);
            }
        }

        private void Execute(string statement, Dictionary<string, object> values, TokenWriter reply)
        {
            // The statement is not parsed as Transact-SQL: only a single EXEC of the one known
            // procedure, with comma-separated variables, integers or NULL as arguments, is
            // understood, and anything else fails with 2812 or 137.
            Match exec = Regex.Match(statement, @"^\s*exec(?:ute)?\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?\s*(.*?)\s*;?\s*$",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            string proc = exec.Success ? exec.Groups[1].Value : statement.Trim();
            if (!proc.Equals(TimeTravelProcedure.Name, StringComparison.OrdinalIgnoreCase))
                throw new SqlError(2812, "Could not find stored procedure '" + proc + "'.");

            List<object> args = new List<object>();
            string text = exec.Groups[2].Value;
            foreach (string arg in text.Length == 0 ? new string[0] : text.Split(','))
            {
                string a = arg.Trim();
                int number;
                if (a.StartsWith("@") && values.ContainsKey(a))
                    args.Add(values[a]);
                else if (int.TryParse(a, out number))
                    args.Add(number);
                else if (a.Equals("NULL", StringComparison.OrdinalIgnoreCase))
                    args.Add(null);
                else
                    throw new SqlError(137, "Must declare the scalar variable \"" + a + "\".");
            }

            List<object[]> rows = _procedure.Run(args);
            reply.ColumnMetadata(TimeTravelProcedure.Columns);
            foreach (object[] row in rows)
                reply.Row(row);
            reply.Byte(0x79).Int(0);
            reply.Done(0xFE, 0x0010, 0xE0, rows.Count);
        }
    }

    /// <summary>An error the procedure raises: sent as an ERROR token of class 16.</summary>
    public sealed class SqlError : Exception
    {
        public SqlError(int number, string message) : base(message)
        {
            Number = number;
        }

        public int Number { get; private set; }
    }

    /// <summary>Reads the little-endian fields of a request message.</summary>
    internal sealed class Reader
    {
        private readonly byte[] _data;

        public Reader(byte[] data)
        {
            _data = data;
        }

        public int Position { get; set; }
        public int Length { get { return _data.Length; } }

        public byte Byte()
        {
            if (Position >= _data.Length)
                throw new SqlError(8009, "The incoming TDS request is incorrect.");
            return _data[Position++];
        }

        public int UShort() { return Byte() | (Byte() << 8); }
        public uint UInt() { return (uint)(UShort() | (UShort() << 16)); }
        public long Long() { return UInt() | ((long)UInt() << 32); }

        public string Ucs2(int chars)
        {
            if (Position + 2 * chars > _data.Length)
                throw new SqlError(8009, "The incoming TDS request is incorrect.");
            string s = Encoding.Unicode.GetString(_data, Position, 2 * chars);
            Position += 2 * chars;
            return s;
        }

        /// <summary>A parameter's TYPE_INFO and value: INTN, DATETIMN or NVARCHAR (also as PLP).</summary>
        public object Value()
        {
            int type = Byte();
            switch (type)
            {
                case 0x26:
                    Byte();
                    switch (Byte())
                    {
                        case 0: return null;
                        case 1: return (int)Byte();
                        case 2: return (int)(short)UShort();
                        case 4: return (int)UInt();
                        default: return Long();
                    }
                case 0x6F:
                    Byte();
                    int length = Byte();
                    if (length == 0)
                        return null;
                    if (length == 4)
                        return new DateTime(1900, 1, 1).AddDays(UShort()).AddMinutes(UShort());
                    int days = (int)UInt();
                    uint ticks = UInt();
                    return new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(ticks * 10000000.0 / 300));
                case 0xE7:
                    int max = UShort();
                    Position += 5; // collation
                    if (max != 0xFFFF)
                    {
                        int bytes = UShort();
                        return bytes == 0xFFFF ? null : Ucs2(bytes / 2);
                    }
                    if (Long() == -1)
                        return null;
                    StringBuilder text = new StringBuilder();
                    for (int chunk = (int)UInt(); chunk != 0; chunk = (int)UInt())
                        text.Append(Ucs2(chunk / 2));
                    return text.ToString();
                default:
                    throw new SqlError(8009, string.Format("Parameter type 0x{0:X2} is not supported.", type));
            }
        }
    }

    /// <summary>Builds a reply's tokens and sends them as packets of type 0x04.</summary>
    internal sealed class TokenWriter
    {
        /// <summary>SQL_Latin1_General_CP1_CI_AS: LCID 1033, ignore case/kana/width, sort id 52.</summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly MemoryStream _data = new MemoryStream();

        public TokenWriter Byte(byte b) { _data.WriteByte(b); return this; }
        public TokenWriter Bytes(byte[] b) { _data.Write(b, 0, b.Length); return this; }
        public TokenWriter UShort(int v) { return Bytes(BitConverter.GetBytes((ushort)v)); }
        public TokenWriter Int(int v) { return Bytes(BitConverter.GetBytes(v)); }
        public TokenWriter Ucs2(string s) { return Bytes(Encoding.Unicode.GetBytes(s)); }
        public TokenWriter BVarChar(string s) { return Byte((byte)s.Length).Ucs2(s); }

        public void Done(byte token, int status, int command, long count)
        {
            Byte(token).UShort(status).UShort(command).Bytes(BitConverter.GetBytes(count));
        }

        public void Error(int number, string message)
        {
            const string server = "SqlServer";
            Byte(0xAA).UShort(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4);
            Int(number).Byte(1).Byte(16).UShort(message.Length).Ucs2(message).BVarChar(server).Byte(0).Int(1);
        }

        /// <summary>Columns typed by their .NET type: string as NVARCHAR(50), int as INTN(4); all nullable.</summary>
        public void ColumnMetadata(KeyValuePair<string, Type>[] columns)
        {
            Byte(0x81).UShort(columns.Length);
            foreach (KeyValuePair<string, Type> column in columns)
            {
                Int(0).UShort(0x0001);
                if (column.Value == typeof(string))
                    Byte(0xE7).UShort(100).Bytes(Collation);
                else
                    Byte(0x26).Byte(4);
                BVarChar(column.Key);
            }
        }

        public void Row(object[] values)
        {
            Byte(0xD1);
            foreach (object value in values)
            {
                if (value is string)
                    UShort(2 * ((string)value).Length).Ucs2((string)value);
                else if (value is int)
                    Byte(4).Int((int)value);
                else
                    Byte(0); // NULL INTN
            }
        }

        /// <summary>Sends the tokens in packets of at most 4096 bytes; the last has the end-of-message bit.</summary>
        public void Send(Stream stream)
        {
            byte[] data = _data.ToArray();
            byte id = 1;
            int offset = 0;
            do
            {
                // Packets are always cut at 4096 bytes, whatever packet size the client asked for
                // at login, unlike SQL Server.
                int size = Math.Min(4096 - 8, data.Length - offset);
                bool last = offset + size == data.Length;
                byte[] packet = new byte[size + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                // Every session is given the same SPID, where SQL Server gives each session its
                // own.
                packet[5] = 0x33; // SPID
                packet[6] = id++;
                Buffer.BlockCopy(data, offset, packet, 8, size);
                stream.Write(packet, 0, packet.Length);
                offset += size;
            }
            while (offset < data.Length);
        }
    }
}
