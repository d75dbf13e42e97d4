// Stand-in for Microsoft SQL Server (not the real product): the TDS 7.4 packets and tokens
// that Mono's System.Data.SqlClient exchanges with a server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// A result set column: its TDS type and the .NET values it carries.
    /// </summary>
    enum ColType { SmallInt, Int, BigInt, Float, DateTime, NVarChar, VarBinary }

    class Column
    {
        public string Name;
        public ColType Type;
        public Column(string name, ColType type) { Name = name; Type = type; }
    }

    /// <summary>
    /// Reads request messages and writes response packets on one connection.
    /// </summary>
    class TdsStream
    {
        public const byte BATCH = 0x01, RPC = 0x03, RESPONSE = 0x04, ATTENTION = 0x06, LOGIN7 = 0x10, PRELOGIN = 0x12;
        readonly Stream _s;
        readonly object _writeLock = new object();
        public int PacketSize = 4096;
        byte _packetId;

        public TdsStream(Stream s) { _s = s; }

        void ReadFully(byte[] buf, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = _s.Read(buf, read, count - read);
                if (n <= 0) throw new EndOfStreamException();
                read += n;
            }
        }

        /// <summary>
        /// One whole message (its packets' payloads joined); null when the client has gone.
        /// </summary>
        public byte[] ReadMessage(out byte type)
        {
            MemoryStream ms = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            try
            {
                while (true)
                {
                    ReadFully(header, 8);
                    type = header[0];
                    int length = (header[2] << 8) | header[3];
                    byte[] payload = new byte[length - 8];
                    ReadFully(payload, payload.Length);
                    ms.Write(payload, 0, payload.Length);
                    if ((header[1] & 0x01) != 0) return ms.ToArray();
                }
            }
            catch (IOException) { return null; }
            catch (ObjectDisposedException) { return null; }
        }

        /// <summary>
        /// Sends data as response packets; the last one carries end-of-message when eom is set.
        /// </summary>
        public void Send(byte[] data, bool eom)
        {
            lock (_writeLock)
            {
                int max = PacketSize - 8, offset = 0;
                do
                {
                    int n = Math.Min(max, data.Length - offset);
                    bool last = offset + n >= data.Length;
                    byte[] packet = new byte[n + 8];
                    packet[0] = RESPONSE;
                    packet[1] = (byte)(last && eom ? 0x01 : 0x00);
                    packet[2] = (byte)((n + 8) >> 8);
                    packet[3] = (byte)(n + 8);
                    packet[6] = _packetId++;
                    Array.Copy(data, offset, packet, 8, n);
                    _s.Write(packet, 0, packet.Length);
                    offset += n;
                } while (offset < data.Length);
                _s.Flush();
            }
        }
    }

    /// <summary>
    /// Builds response tokens.
    /// </summary>
    class TokenWriter
    {
        public const ushort DONE_MORE = 0x01, DONE_ERROR = 0x02, DONE_COUNT = 0x10, DONE_ATTN = 0x20;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        readonly MemoryStream _ms = new MemoryStream();
        readonly BinaryWriter _w;

        public TokenWriter() { _w = new BinaryWriter(_ms, Encoding.Unicode); }

        public byte[] ToArray() { return _ms.ToArray(); }
        public int Length { get { return (int)_ms.Length; } }

        void BVarChar(string s) { _w.Write((byte)s.Length); _w.Write(Encoding.Unicode.GetBytes(s)); }
        void USVarChar(string s) { _w.Write((ushort)s.Length); _w.Write(Encoding.Unicode.GetBytes(s)); }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            _w.Write((byte)0xE3);
            _w.Write((ushort)(3 + 2 * (newValue.Length + oldValue.Length)));
            _w.Write(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        public void CollationChange()
        {
            _w.Write((byte)0xE3);
            _w.Write((ushort)8);
            _w.Write((byte)7);
            _w.Write((byte)5);
            _w.Write(Collation);
            _w.Write((byte)0);
        }

        public void LoginAck()
        {
            string name = "Microsoft SQL Server";
            _w.Write((byte)0xAD);
            _w.Write((ushort)(1 + 4 + 1 + 2 * name.Length + 4));
            _w.Write((byte)1);
            _w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            BVarChar(name);
            _w.Write(new byte[] { 0x0F, 0x00, 0x07, 0xD0 });
        }

        public void Error(int number, byte state, byte cls, string message, string server)
        {
            _w.Write((byte)0xAA);
            _w.Write((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4));
            _w.Write(number);
            _w.Write(state);
            _w.Write(cls);
            USVarChar(message);
            BVarChar(server);
            BVarChar("");
            // The procedure name is always empty and the line number always 1 here. SQL Server
            // gives the procedure and the batch line where the error arose.
            _w.Write(1);
        }

        public void Done(byte token, ushort status, ushort curCmd, long rowCount)
        {
            _w.Write(token);
            _w.Write(status);
            _w.Write(curCmd);
            _w.Write(rowCount);
        }

        public void ReturnStatus(int value)
        {
            _w.Write((byte)0x79);
            _w.Write(value);
        }

        public void ColMetadata(IList<Column> columns)
        {
            _w.Write((byte)0x81);
            _w.Write((ushort)columns.Count);
            foreach (Column c in columns)
            {
                _w.Write(0u);
                _w.Write((ushort)0x0001);
                switch (c.Type)
                {
                    case ColType.SmallInt: _w.Write((byte)0x26); _w.Write((byte)2); break;
                    case ColType.Int: _w.Write((byte)0x26); _w.Write((byte)4); break;
                    case ColType.BigInt: _w.Write((byte)0x26); _w.Write((byte)8); break;
                    case ColType.Float: _w.Write((byte)0x6D); _w.Write((byte)8); break;
                    case ColType.DateTime: _w.Write((byte)0x6F); _w.Write((byte)8); break;
                    // Every text column is described as nvarchar(max) sent in PLP chunks. SQL
                    // Server describes each column by its declared type and length.
                    case ColType.NVarChar: _w.Write((byte)0xE7); _w.Write((ushort)0xFFFF); _w.Write(Collation); break;
                    case ColType.VarBinary: _w.Write((byte)0xA5); _w.Write((ushort)0xFFFF); break;
                }
                // A name longer than an identifier can be is an expression's text; SQL Server
                // leaves such a column unnamed.
                BVarChar(c.Name == null || c.Name.Length > 128 ? "" : c.Name);
            }
        }

        public void Row(IList<Column> columns, object[] values)
        {
            _w.Write((byte)0xD1);
            for (int i = 0; i < columns.Count; i++)
            {
                object v = values[i];
                bool isNull = v == null || v is DBNull;
                switch (columns[i].Type)
                {
                    case ColType.SmallInt:
                        if (isNull) _w.Write((byte)0); else { _w.Write((byte)2); _w.Write(Convert.ToInt16(v)); }
                        break;
                    case ColType.Int:
                        if (isNull) _w.Write((byte)0); else { _w.Write((byte)4); _w.Write(Convert.ToInt32(v)); }
                        break;
                    case ColType.BigInt:
                        if (isNull) _w.Write((byte)0); else { _w.Write((byte)8); _w.Write(Convert.ToInt64(v)); }
                        break;
                    case ColType.Float:
                        if (isNull) _w.Write((byte)0); else { _w.Write((byte)8); _w.Write(Convert.ToDouble(v)); }
                        break;
                    case ColType.DateTime:
                        if (isNull) _w.Write((byte)0);
                        else
                        {
                            DateTime d = Values.ToDateTime(v);
                            _w.Write((byte)8);
                            _w.Write((int)(d.Date - new DateTime(1900, 1, 1)).TotalDays);
                            _w.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                        }
                        break;
                    case ColType.NVarChar:
                        Plp(isNull ? null : Encoding.Unicode.GetBytes(Values.ToText(v)));
                        break;
                    case ColType.VarBinary:
                        Plp(isNull ? null : (v as byte[] ?? Encoding.Unicode.GetBytes(Values.ToText(v))));
                        break;
                }
            }
        }

        void Plp(byte[] data)
        {
            if (data == null) { _w.Write(ulong.MaxValue); return; }
            _w.Write((ulong)data.Length);
            if (data.Length > 0) { _w.Write((uint)data.Length); _w.Write(data); }
            _w.Write(0u);
        }
    }

    /// <summary>
    /// Reads the parts of a request message.
    /// </summary>
    class RequestReader
    {
        readonly byte[] _b;
        public int Pos;
        public RequestReader(byte[] b) { _b = b; }
        public bool AtEnd { get { return Pos >= _b.Length; } }
        public byte Byte() { return _b[Pos++]; }
        public ushort UShort() { ushort v = BitConverter.ToUInt16(_b, Pos); Pos += 2; return v; }
        public uint UInt() { uint v = BitConverter.ToUInt32(_b, Pos); Pos += 4; return v; }
        public byte[] Bytes(int n) { byte[] r = new byte[n]; Array.Copy(_b, Pos, r, 0, n); Pos += n; return r; }
        public string UString(int chars) { string s = Encoding.Unicode.GetString(_b, Pos, chars * 2); Pos += chars * 2; return s; }
        public void SkipAllHeaders() { Pos += (int)BitConverter.ToUInt32(_b, Pos); }

        byte[] ReadPlp()
        {
            ulong total = BitConverter.ToUInt64(_b, Pos);
            Pos += 8;
            if (total == ulong.MaxValue) return null;
            MemoryStream ms = new MemoryStream();
            while (true)
            {
                uint chunk = UInt();
                if (chunk == 0) break;
                ms.Write(_b, Pos, (int)chunk);
                Pos += (int)chunk;
            }
            return ms.ToArray();
        }

        /// <summary>
        /// A TYPE_INFO and the value after it, as a .NET value (null for NULL): the types that
        /// SqlClient gives the program's parameters (int, datetime, strings, binary).
        /// </summary>
        public object TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6F:
                    {
                        Byte();
                        int len = Byte();
                        if (len == 0) return null;
                        byte[] v = Bytes(len);
                        if (type == 0x68) return (long)v[0];
                        if (type == 0x26) return len == 1 ? v[0] : len == 2 ? BitConverter.ToInt16(v, 0) : len == 4 ? BitConverter.ToInt32(v, 0) : BitConverter.ToInt64(v, 0);
                        if (len == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(v, 0)).AddMinutes(BitConverter.ToUInt16(v, 2));
                        return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(v, 0)).AddMilliseconds(BitConverter.ToUInt32(v, 4) / 0.3);
                    }
                case 0xE7: case 0xA7: case 0xAF: case 0xEF: case 0xA5: case 0xAD:
                    {
                        ushort max = UShort();
                        bool text = type != 0xA5 && type != 0xAD;
                        // The collation bytes are skipped, and non-Unicode text is read with
                        // Encoding.Default. SQL Server decodes such text by the code page of the
                        // collation it is sent with.
                        if (text) Bytes(5);
                        byte[] v;
                        if (max == 0xFFFF) v = ReadPlp();
                        else
                        {
                            ushort len = UShort();
                            v = len == 0xFFFF ? null : Bytes(len);
                        }
                        if (v == null) return null;
                        if (!text) return v;
                        return (type == 0xE7 || type == 0xEF) ? Encoding.Unicode.GetString(v) : Encoding.Default.GetString(v);
                    }
            }
            // Other parameter types, such as decimal or float, are refused here. SQL Server
            // accepts them.
            throw new NotSupportedException("TDS type 0x" + type.ToString("X2"));
        }
    }
}
