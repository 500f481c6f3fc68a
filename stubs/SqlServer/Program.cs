// Stand-in for SQL Server, which cannot be had on these machines. It speaks the part of TDS that
// Mono's System.Data.SqlClient uses (PRELOGIN without encryption, LOGIN7, RPC calls of stored
// procedures) on 127.0.0.1 and hands each call to PostgreSQL, where every stored procedure is a
// function of the same name (DAL/sql/jj_Counter.sql). It holds no procedure logic.
//
// Settings (arguments): --port N (1433 by default) and --pg "Npgsql connection string".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            int port = 1433;
            string pg = "Host=/var/run/postgresql;Database=jj_counter;Username=postgres";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--pg") pg = args[i + 1];
            }
            // Binds to the loopback address only, so unlike SQL Server it accepts no connection
            // from another machine.
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client, pg).Run()) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>One client connection: its TDS stream and its own PostgreSQL connection.</summary>
    internal sealed class Session
    {
        // Chinese (PRC) collation: the client encodes VarChar parameters in its code page (GBK).
        private static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        private static readonly Encoding VarCharEncoding = Encoding.GetEncoding(936);
        private const int PacketSize = 4096;

        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly string _pgConnString;
        private NpgsqlConnection _pg;
        private byte _packetId;

        public Session(TcpClient client, string pgConnString)
        {
            _client = client;
            _stream = client.GetStream();
            _pgConnString = pgConnString;
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while ((message = ReadMessage(out type)) != null)
                {
                    switch (type)
                    {
                        // Every client is told that encryption is not supported, and LOGIN7 is
                        // answered without reading its user, password or database, so any login
                        // succeeds; SQL Server authenticates and can negotiate TLS.
                        case 0x12: Send(PreLoginReply()); break;
                        case 0x10: Send(LoginReply()); break;
                        case 0x03: Send(Rpc(message)); break;
                        case 0x06: Send(Done(0xFD, 0x0020, 0, 0)); break;
                        // Any other message, such as a SQL batch, gets an empty DONE and runs
                        // nothing, whereas SQL Server executes it.
                        default: Send(Done(0xFD, 0, 0, 0)); break;
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            finally
            {
                if (_pg != null) _pg.Dispose();
                _client.Close();
            }
        }

        private byte[] ReadMessage(out byte type)
        {
            type = 0;
            var body = new MemoryStream();
            while (true)
            {
                byte[] header = ReadExactly(8);
                if (header == null) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] payload = ReadExactly(length - 8);
                if (payload == null) return null;
                body.Write(payload, 0, payload.Length);
                if ((header[1] & 0x01) != 0) return body.ToArray();
            }
        }

        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = _stream.Read(buffer, read, count - read);
                if (n == 0) return null;
                read += n;
            }
            return buffer;
        }

        private void Send(byte[] message)
        {
            int offset = 0;
            do
            {
                int chunk = Math.Min(PacketSize - 8, message.Length - offset);
                bool last = offset + chunk >= message.Length;
                int length = chunk + 8;
                byte[] header = { 0x04, (byte)(last ? 0x01 : 0x00), (byte)(length >> 8), (byte)length, 0, 0, _packetId++, 0 };
                _stream.Write(header, 0, 8);
                _stream.Write(message, offset, chunk);
                offset += chunk;
            } while (offset < message.Length);
            _stream.Flush();
        }

        private static byte[] PreLoginReply()
        {
            // VERSION (6 bytes) and ENCRYPTION = ENCRYPT_NOT_SUP, offsets from the payload start.
            return new byte[]
            {
                0x00, 0x00, 0x0B, 0x00, 0x06,
                0x01, 0x00, 0x11, 0x00, 0x01,
                0xFF,
                0x10, 0x00, 0x00, 0x00, 0x00, 0x00,
                0x02
            };
        }

        private byte[] LoginReply()
        {
            if (_pg == null)
            {
                _pg = new NpgsqlConnection(_pgConnString);
                _pg.Open();
            }
            var w = new TokenWriter();
            // ENVCHANGE type 7: the SQL collation (the client needs it for char parameters).
            w.Byte(0xE3); w.UInt16(1 + 1 + 5 + 1); w.Byte(7); w.Byte(5); w.Bytes(Collation); w.Byte(0);
            // LOGINACK
            var ack = new TokenWriter();
            ack.Byte(0x01); ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            ack.BVarChar("Microsoft SQL Server"); ack.Bytes(new byte[] { 10, 0, 0, 0 });
            byte[] ackBody = ack.ToArray();
            w.Byte(0xAD); w.UInt16(ackBody.Length); w.Bytes(ackBody);
            w.Bytes(Done(0xFD, 0, 0, 0));
            return w.ToArray();
        }

        private static byte[] Done(byte token, int status, int curCmd, long rowCount)
        {
            var w = new TokenWriter();
            w.Byte(token); w.UInt16(status); w.UInt16(curCmd); w.Int64(rowCount);
            return w.ToArray();
        }

        /// <summary>A parameter of an RPC request: its name, direction, TDS type and value.</summary>
        private sealed class Param
        {
            public string Name;
            public bool Output;
            public byte Type;
            public int MaxLength;
            public object Value;
        }

        private byte[] Rpc(byte[] message)
        {
            string procName = null;
            try
            {
                var r = new TokenReader(message);
                r.Skip((int)r.UInt32() - 4);                 // ALL_HEADERS
                procName = r.UsVarChar();
                r.UInt16();                                  // option flags
                var parameters = new List<Param>();
                while (!r.End) parameters.Add(ReadParam(r));
                return Call(procName, parameters);
            }
            catch (Exception ex)
            {
                var w = new TokenWriter();
                string text = ex is PostgresException pe ? pe.MessageText : ex.Message;
                var err = new TokenWriter();
                // Every failure, whatever its cause, goes back with the same error number, state
                // and severity, while SQL Server reports each error's own number.
                err.Int32(50000); err.Byte(1); err.Byte(16); err.UsVarChar(text);
                err.BVarChar("standin"); err.BVarChar(procName ?? ""); err.Int32(1);
                byte[] body = err.ToArray();
                w.Byte(0xAA); w.UInt16(body.Length); w.Bytes(body);
                w.Bytes(Done(0xFE, 0x0002, 0, 0));
                return w.ToArray();
            }
        }

        private static Param ReadParam(TokenReader r)
        {
            var p = new Param { Name = r.BVarChar() };
            p.Output = (r.Byte() & 0x01) != 0;
            p.Type = (byte)r.Byte();
            switch (p.Type)
            {
                case 0x26: case 0x6D: case 0x6F: case 0x68:  // INTN, FLTN, DATETIMN, BITN
                    p.MaxLength = r.Byte();
                    p.Value = ReadFixed(r, p.Type, r.Byte());
                    break;
                case 0x30: case 0x34: case 0x38: case 0x7F: case 0x3E: case 0x32:  // fixed-length forms
                    p.MaxLength = p.Type == 0x30 || p.Type == 0x32 ? 1 : p.Type == 0x34 ? 2 : p.Type == 0x38 ? 4 : 8;
                    p.Type = p.Type == 0x3E ? (byte)0x6D : p.Type == 0x32 ? (byte)0x68 : (byte)0x26;
                    p.Value = ReadFixed(r, p.Type, p.MaxLength);
                    break;
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:  // NVARCHAR, NCHAR, VARCHAR, CHAR
                    p.MaxLength = r.UInt16();
                    r.Skip(5);                               // collation
                    byte[] data = p.MaxLength == 0xFFFF ? r.Plp() : r.UsBytes();
                    bool unicode = p.Type == 0xE7 || p.Type == 0xEF;
                    p.Value = data == null ? null : (unicode ? Encoding.Unicode : VarCharEncoding).GetString(data);
                    break;
                default:
                    // Parameter types other than those above, such as decimal or varbinary, fail
                    // the call here, though SQL Server accepts them.
                    throw new NotSupportedException("parameter type 0x" + p.Type.ToString("X2"));
            }
            return p;
        }

        private static object ReadFixed(TokenReader r, byte type, int length)
        {
            if (length == 0) return null;
            byte[] b = r.Bytes(length);
            switch (type)
            {
                case 0x26:
                    switch (length)
                    {
                        case 1: return (int)b[0];
                        case 2: return (int)BitConverter.ToInt16(b, 0);
                        case 4: return BitConverter.ToInt32(b, 0);
                        default: return BitConverter.ToInt64(b, 0);
                    }
                case 0x6D: return length == 4 ? (double)BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                case 0x68: return b[0] != 0;
                default:                                     // DATETIMN
                    if (length == 4)
                        return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0))
                        .AddTicks((long)Math.Round(BitConverter.ToUInt32(b, 4) * (TimeSpan.TicksPerSecond / 300.0)));
            }
        }

        private static readonly Regex Identifier = new Regex(@"^\w+$");

        private byte[] Call(string procName, List<Param> parameters)
        {
            if (!Identifier.IsMatch(procName)) throw new ArgumentException("bad procedure name " + procName);
            var sql = new StringBuilder("SELECT * FROM " + procName + "(");
            var cmd = new NpgsqlCommand { Connection = _pg };
            int n = 0;
            foreach (Param p in parameters)
            {
                // Output parameters are left out of the call, so their input values never reach
                // the function; SQL Server passes an OUTPUT parameter's value in as well.
                if (p.Output) continue;
                string name = p.Name.TrimStart('@');
                if (!Identifier.IsMatch(name)) throw new ArgumentException("bad parameter name " + p.Name);
                sql.Append(n == 0 ? "" : ", ").Append(name).Append(" => @p").Append(n);
                cmd.Parameters.Add(new NpgsqlParameter("p" + n, PgType(p)) { Value = p.Value ?? DBNull.Value });
                n++;
            }
            cmd.CommandText = sql.Append(')').ToString();

            var w = new TokenWriter();
            using (cmd)
            using (NpgsqlDataReader reader = cmd.ExecuteReader())
            {
                // When any parameter is an output, its value comes from the same-named column of
                // the function's first row and no result set is sent, while a SQL Server procedure
                // can return both.
                if (parameters.Exists(p => p.Output))
                {
                    bool hasRow = reader.Read();
                    int ordinal = 0;
                    foreach (Param p in parameters)
                    {
                        if (p.Output)
                        {
                            object value = null;
                            if (hasRow)
                            {
                                int column = reader.GetOrdinal(p.Name.TrimStart('@'));
                                value = reader.IsDBNull(column) ? null : reader.GetValue(column);
                            }
                            WriteReturnValue(w, ordinal, p, value);
                        }
                        ordinal++;
                    }
                }
                else if (!(reader.FieldCount == 1 && reader.GetDataTypeName(0) == "void"))
                {
                    WriteResultSet(w, reader);
                }
            }
            w.Bytes(Done(0xFE, 0, 0, 0));
            return w.ToArray();
        }

        private static NpgsqlDbType PgType(Param p)
        {
            switch (p.Type)
            {
                case 0x26: return p.MaxLength == 8 ? NpgsqlDbType.Bigint : NpgsqlDbType.Integer;
                case 0x6D: return NpgsqlDbType.Double;
                case 0x6F: return NpgsqlDbType.Timestamp;
                case 0x68: return NpgsqlDbType.Boolean;
                default: return NpgsqlDbType.Text;
            }
        }

        /// <summary>An output value goes back in the type the client declared for it.</summary>
        private static void WriteReturnValue(TokenWriter w, int ordinal, Param p, object value)
        {
            w.Byte(0xAC); w.UInt16(ordinal); w.BVarChar(p.Name); w.Byte(0x01); w.UInt32(0); w.UInt16(0x0009);
            if (p.Type == 0x26 || p.Type == 0x6D || p.Type == 0x6F || p.Type == 0x68)
            {
                w.Byte(p.Type); w.Byte(p.MaxLength);
                WriteValue(w, p.Type, p.MaxLength, value);
            }
            else
            {
                w.Byte(0xE7); w.UInt16(8000); w.Bytes(Collation);
                WriteValue(w, 0xE7, 0, value);
            }
        }

        private static void WriteResultSet(TokenWriter w, NpgsqlDataReader reader)
        {
            int count = reader.FieldCount;
            var types = new byte[count];
            var lengths = new int[count];
            w.Byte(0x81); w.UInt16(count);
            for (int i = 0; i < count; i++)
            {
                w.UInt32(0); w.UInt16(0x0009);
                switch (reader.GetDataTypeName(i))
                {
                    case "integer": types[i] = 0x26; lengths[i] = 4; break;
                    case "smallint": types[i] = 0x26; lengths[i] = 2; break;
                    case "bigint": types[i] = 0x26; lengths[i] = 8; break;
                    // numeric values are sent as double, so they lose the exactness that SQL
                    // Server's decimal type would keep.
                    case "double precision": case "real": case "numeric": types[i] = 0x6D; lengths[i] = 8; break;
                    case "boolean": types[i] = 0x68; lengths[i] = 1; break;
                    case "timestamp without time zone": case "timestamp with time zone": case "date":
                        types[i] = 0x6F; lengths[i] = 8; break;
                    default: types[i] = 0xE7; break;
                }
                w.Byte(types[i]);
                if (types[i] == 0xE7) { w.UInt16(8000); w.Bytes(Collation); }
                else w.Byte(lengths[i]);
                w.BVarChar(reader.GetName(i));
            }
            long rows = 0;
            while (reader.Read())
            {
                w.Byte(0xD1);
                for (int i = 0; i < count; i++)
                    WriteValue(w, types[i], lengths[i], reader.IsDBNull(i) ? null : reader.GetValue(i));
                rows++;
            }
            w.Bytes(Done(0xFF, 0x0011, 0xC1, rows));
        }

        private static void WriteValue(TokenWriter w, byte type, int length, object value)
        {
            if (value == null)
            {
                if (type == 0xE7) w.UInt16(0xFFFF); else w.Byte(0);
                return;
            }
            switch (type)
            {
                case 0x26:
                    w.Byte(length);
                    long l = Convert.ToInt64(value);
                    if (length == 1) w.Byte((int)l);
                    else if (length == 2) w.UInt16((int)l);
                    else if (length == 4) w.Int32((int)l);
                    else w.Int64(l);
                    break;
                case 0x6D:
                    w.Byte(8); w.Bytes(BitConverter.GetBytes(Convert.ToDouble(value)));
                    break;
                case 0x68:
                    w.Byte(1); w.Byte(Convert.ToBoolean(value) ? 1 : 0);
                    break;
                case 0x6F:
                    DateTime t = Convert.ToDateTime(value);
                    TimeSpan sinceMidnight = t.TimeOfDay;
                    w.Byte(8);
                    w.Int32((int)(t.Date - new DateTime(1900, 1, 1)).TotalDays);
                    w.UInt32((uint)Math.Round(sinceMidnight.Ticks / (TimeSpan.TicksPerSecond / 300.0)));
                    break;
                default:
                    string s = Convert.ToString(value);
                    // Text is cut to 4000 characters to fit the declared length of 8000 bytes,
                    // whereas SQL Server sends a longer nvarchar(max) value whole.
                    if (s.Length > 4000) s = s.Substring(0, 4000);
                    byte[] b = Encoding.Unicode.GetBytes(s);
                    w.UInt16(b.Length); w.Bytes(b);
                    break;
            }
        }
    }

    /// <summary>Little-endian reader over one TDS message.</summary>
    internal sealed class TokenReader
    {
        private readonly byte[] _data;
        private int _pos;

        public TokenReader(byte[] data) { _data = data; }
        public bool End { get { return _pos >= _data.Length; } }
        public void Skip(int n) { _pos += n; }
        public int Byte() { return _data[_pos++]; }
        public int UInt16() { int v = _data[_pos] | (_data[_pos + 1] << 8); _pos += 2; return v; }
        public uint UInt32() { uint v = BitConverter.ToUInt32(_data, _pos); _pos += 4; return v; }

        public byte[] Bytes(int n)
        {
            var b = new byte[n];
            Array.Copy(_data, _pos, b, 0, n);
            _pos += n;
            return b;
        }

        public string BVarChar() { return Encoding.Unicode.GetString(Bytes(Byte() * 2)); }
        public string UsVarChar() { return Encoding.Unicode.GetString(Bytes(UInt16() * 2)); }

        public byte[] UsBytes()
        {
            int n = UInt16();
            return n == 0xFFFF ? null : Bytes(n);
        }

        public byte[] Plp()
        {
            ulong total = BitConverter.ToUInt64(_data, _pos);
            _pos += 8;
            if (total == ulong.MaxValue) return null;
            var b = new MemoryStream();
            int chunk;
            while ((chunk = (int)UInt32()) != 0) b.Write(Bytes(chunk), 0, chunk);
            return b.ToArray();
        }
    }

    /// <summary>Little-endian writer of TDS tokens.</summary>
    internal sealed class TokenWriter
    {
        private readonly MemoryStream _buffer = new MemoryStream();

        public void Byte(int v) { _buffer.WriteByte((byte)v); }
        public void Bytes(byte[] b) { _buffer.Write(b, 0, b.Length); }
        public void UInt16(int v) { Byte(v); Byte(v >> 8); }
        public void Int32(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void UInt32(uint v) { Bytes(BitConverter.GetBytes(v)); }
        public void Int64(long v) { Bytes(BitConverter.GetBytes(v)); }

        public void BVarChar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { UInt16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public byte[] ToArray() { return _buffer.ToArray(); }
    }
}
