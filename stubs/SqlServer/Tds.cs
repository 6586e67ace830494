// TDS wire format of the SQL Server stand-in: packets, the tokens it writes, and the values it reads from RPC calls.
using System.Buffers.Binary;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

/// <summary>Message types of the TDS packet header (MS-TDS 2.2.3.1.1).</summary>
static class PacketType
{
    public const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;
}

/// <summary>Reads whole TDS messages (one or more packets) from a socket and writes replies split into packets.</summary>
class TdsConnection
{
    readonly NetworkStream stream;
    public int PacketSize = 4096;
    public TdsConnection(NetworkStream s) { stream = s; }

    /// <summary>Reads one message; null when the client has closed the connection. Status carries the header's status bits of the first packet.</summary>
    public (byte Type, byte Status, byte[] Data)? ReadMessage()
    {
        var body = new MemoryStream();
        byte type = 0, firstStatus = 0; bool first = true;
        var header = new byte[8];
        while (true)
        {
            if (!ReadExactly(header, 8)) return null;
            int length = BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2));
            var payload = new byte[length - 8];
            if (!ReadExactly(payload, payload.Length)) return null;
            if (first) { type = header[0]; firstStatus = header[1]; first = false; }
            body.Write(payload);
            if ((header[1] & 0x01) != 0) break; // end of message
        }
        return (type, firstStatus, body.ToArray());
    }

    bool ReadExactly(byte[] buffer, int count)
    {
        int read = 0;
        while (read < count)
        {
            int n = stream.Read(buffer, read, count - read);
            if (n <= 0) return false;
            read += n;
        }
        return true;
    }

    public void WriteMessage(byte type, byte[] data)
    {
        if (Settings.Trace) Console.WriteLine($"[sqlserver] -> type {type} {data.Length} bytes\n{Convert.ToHexString(data.AsSpan(0, Math.Min(data.Length, 1024)))}");
        int max = PacketSize - 8, offset = 0; byte packetId = 1;
        do
        {
            int chunk = Math.Min(max, data.Length - offset);
            bool last = offset + chunk >= data.Length;
            var packet = new byte[chunk + 8];
            packet[0] = type;
            packet[1] = (byte)(last ? 1 : 0);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)(chunk + 8));
            // Header bytes 4 and 5 (SPID) are left zero here, whereas SQL Server writes the
            // session's SPID into every reply packet.
            packet[6] = packetId++;
            Array.Copy(data, offset, packet, 8, chunk);
            stream.Write(packet);
            offset += chunk;
        } while (offset < data.Length);
        stream.Flush();
    }
}

/// <summary>Builds a token stream (little-endian, as TDS wants it).</summary>
class TokenWriter
{
    readonly MemoryStream ms = new();
    public byte[] ToArray() => ms.ToArray();
    public int Length => (int)ms.Length;
    public void Byte(int b) => ms.WriteByte((byte)b);
    public void Bytes(byte[] b) => ms.Write(b);
    public void UShort(int v) { Span<byte> s = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(s, (ushort)v); ms.Write(s); }
    public void Int(int v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(s, v); ms.Write(s); }
    public void UInt(uint v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(s, v); ms.Write(s); }
    public void Long(long v) { Span<byte> s = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(s, v); ms.Write(s); }
    public void Unicode(string s) => ms.Write(Encoding.Unicode.GetBytes(s));
    public void BVarChar(string s) { Byte(s.Length); Unicode(s); }
    public void UsVarChar(string s) { UShort(s.Length); Unicode(s); }

    /// <summary>Writes a token whose body is preceded by its 2-byte length.</summary>
    public void Sized(int token, Action<TokenWriter> body)
    {
        var inner = new TokenWriter(); body(inner);
        Byte(token); UShort(inner.Length); Bytes(inner.ToArray());
    }

    public const int DoneMore = 0x1, DoneError = 0x2, DoneCount = 0x10, DoneAttn = 0x20;
    public void Done(int token, int status, int curCmd, long rows) { Byte(token); UShort(status); UShort(curCmd); Long(rows); }

    public void EnvChange(int type, string newValue, string oldValue) =>
        Sized(0xE3, t => { t.Byte(type); t.BVarChar(newValue); t.BVarChar(oldValue); });
    public void EnvChangeBytes(int type, byte[] newValue, byte[] oldValue) =>
        Sized(0xE3, t => { t.Byte(type); t.Byte(newValue.Length); t.Bytes(newValue); t.Byte(oldValue.Length); t.Bytes(oldValue); });

    /// <summary>ERROR (0xAA) or INFO (0xAB) token.</summary>
    public void Message(bool error, int number, int state, int severity, string text, string server, int line) =>
        Sized(error ? 0xAA : 0xAB, t => { t.Int(number); t.Byte(state); t.Byte(severity); t.UsVarChar(text); t.BVarChar(server); t.BVarChar(""); t.Int(line); });
}

/// <summary>Sequential reader over a received message.</summary>
class TdsReader
{
    readonly byte[] data; public int Pos;
    public TdsReader(byte[] d, int pos = 0) { data = d; Pos = pos; }
    public bool AtEnd => Pos >= data.Length;
    public byte Byte() => data[Pos++];
    public ushort UShort() { var v = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(Pos)); Pos += 2; return v; }
    public int Int() { var v = BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(Pos)); Pos += 4; return v; }
    public uint UInt() { var v = BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(Pos)); Pos += 4; return v; }
    public long Long() { var v = BinaryPrimitives.ReadInt64LittleEndian(data.AsSpan(Pos)); Pos += 8; return v; }
    public byte[] Bytes(int n) { var b = data.AsSpan(Pos, n).ToArray(); Pos += n; return b; }
    public string Unicode(int chars) { var s = Encoding.Unicode.GetString(data, Pos, chars * 2); Pos += chars * 2; return s; }
    public string BVarChar() => Unicode(Byte());
    public string UsVarChar() => Unicode(UShort());

    /// <summary>Skips ALL_HEADERS (TDS 7.2+) and returns the transaction descriptor it carries, if any.</summary>
    public long AllHeaders()
    {
        int start = Pos, total = Int(); long descriptor = 0;
        while (Pos < start + total)
        {
            int len = Int(); int type = UShort();
            if (type == 2) descriptor = BinaryPrimitives.ReadInt64LittleEndian(data.AsSpan(Pos));
            Pos += len - 6;
        }
        Pos = start + total;
        return descriptor;
    }

    /// <summary>Reads a TYPE_INFO followed by its value, as an RPC parameter carries them (MS-TDS 2.2.5.5). Returns the value as a .NET object (DBNull for NULL) and its SQL Server type.</summary>
    public (object Value, SqlType Type) TypedValue()
    {
        byte t = Byte();
        switch (t)
        {
            case 0x26: { int max = Byte(); int len = Byte(); if (len == 0) return (DBNull.Value, IntType(max));
                    object v = len switch { 1 => (long)Byte(), 2 => (long)(short)UShort(), 4 => (long)Int(), _ => Long() };
                    return (v, IntType(len)); }
            case 0x30: return ((long)Byte(), new SqlType("tinyint"));
            case 0x34: return ((long)(short)UShort(), new SqlType("smallint"));
            case 0x38: return ((long)Int(), new SqlType("int"));
            case 0x7F: return (Long(), new SqlType("bigint"));
            case 0x32: return ((long)Byte(), new SqlType("bit"));
            case 0x68: { Byte(); int len = Byte(); return len == 0 ? (DBNull.Value, new SqlType("bit")) : ((long)(Byte() != 0 ? 1 : 0), new SqlType("bit")); }
            case 0x3B: return ((double)BitConverter.Int32BitsToSingle(Int()), new SqlType("real"));
            case 0x3E: return (BitConverter.Int64BitsToDouble(Long()), new SqlType("float"));
            case 0x6D: { int max = Byte(); int len = Byte(); var type = new SqlType(max == 4 ? "real" : "float");
                    if (len == 0) return (DBNull.Value, type);
                    return (len == 4 ? (double)BitConverter.Int32BitsToSingle(Int()) : BitConverter.Int64BitsToDouble(Long()), type); }
            case 0x6A: case 0x6C:
                {
                    Byte(); byte prec = Byte(), scale = Byte(); int len = Byte();
                    var type = new SqlType("decimal", 0, prec, scale);
                    if (len == 0) return (DBNull.Value, type);
                    bool positive = Byte() == 1;
                    var mag = Bytes(len - 1);
                    var big = new System.Numerics.BigInteger(mag, isUnsigned: true, isBigEndian: false);
                    // A magnitude beyond the range of System.Decimal (about 28 to 29 digits) makes
                    // this conversion throw OverflowException, whereas SQL Server accepts decimal
                    // and numeric values up to precision 38.
                    decimal d = (decimal)big / Pow10(scale);
                    return (positive ? d : -d, type);
                }
            case 0x6E: case 0x3C: case 0x7A:
                {
                    int len = t == 0x6E ? Byte() : (t == 0x3C ? 8 : 4); if (t == 0x6E) len = Byte();
                    // Both money and smallmoney (0x7A, or MONEYN of length 4) are reported as
                    // money here; SQL Server keeps them as distinct types.
                    var type = new SqlType("money");
                    if (len == 0) return (DBNull.Value, type);
                    long raw = len == 4 ? Int() : ((long)Int() << 32) | UInt();
                    return (raw / 10000m, type);
                }
            case 0x6F: case 0x3D: case 0x3A:
                {
                    int len = t == 0x6F ? Byte() : (t == 0x3D ? 8 : 4); if (t == 0x6F) len = Byte();
                    // smalldatetime (0x3A, or DATETIMN of length 4) is reported as datetime here,
                    // unlike SQL Server, which keeps the smalldatetime type.
                    var type = new SqlType("datetime");
                    if (len == 0) return (DBNull.Value, type);
                    if (len == 4) { int days = UShort(); int mins = UShort(); return (new DateTime(1900, 1, 1).AddDays(days).AddMinutes(mins), type); }
                    int d = Int(); uint ticks = UInt();
                    return (new DateTime(1900, 1, 1).AddDays(d).AddMilliseconds(Math.Round(ticks * 10 / 3.0)), type);
                }
            case 0x28: { int len = Byte(); if (len == 0) return (DBNull.Value, new SqlType("date")); return (DateFrom3(), new SqlType("date")); }
            case 0x29: case 0x2A: case 0x2B:
                {
                    int scale = Byte(); int len = Byte();
                    var type = new SqlType(t == 0x29 ? "time" : "datetime2");
                    if (len == 0) return (DBNull.Value, type);
                    int timeLen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    var tb = Bytes(timeLen); long units = 0;
                    for (int i = timeLen - 1; i >= 0; i--) units = (units << 8) | tb[i];
                    long ticks = units * (long)Math.Pow(10, 7 - scale);
                    if (t == 0x29) return (new TimeSpan(ticks), type);
                    var date = DateFrom3().AddTicks(ticks);
                    // For datetimeoffset (0x2B), the offset is folded into a plain DateTime and
                    // the type is reported as datetime2, whereas SQL Server keeps a datetimeoffset
                    // value together with its offset.
                    if (t == 0x2B) { short offset = (short)UShort(); date = date.AddMinutes(offset); }
                    return (date, type);
                }
            case 0x24: { Byte(); int len = Byte(); return len == 0 ? (DBNull.Value, new SqlType("uniqueidentifier")) : (new Guid(Bytes(16)).ToString().ToUpperInvariant(), new SqlType("uniqueidentifier")); }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                {
                    bool unicode = t == 0xE7 || t == 0xEF, binary = t == 0xA5 || t == 0xAD;
                    int max = UShort(); byte[] collation = binary ? null : Bytes(5);
                    string name = t switch { 0xE7 => "nvarchar", 0xEF => "nchar", 0xA7 => "varchar", 0xAF => "char", 0xA5 => "varbinary", _ => "binary" };
                    var type = new SqlType(name, max == 0xFFFF ? -1 : (unicode ? max / 2 : max));
                    byte[] raw;
                    if (max == 0xFFFF) raw = Plp();
                    else { int len = UShort(); raw = len == 0xFFFF ? null : Bytes(len); }
                    if (raw == null) return (DBNull.Value, type);
                    if (binary) return (raw, type);
                    return (unicode ? Encoding.Unicode.GetString(raw) : Encodings.ForCollation(collation).GetString(raw), type);
                }
            case 0x63: case 0x23: case 0x22:
                {
                    Int(); byte[] collation = t == 0x22 ? null : Bytes(5);
                    var type = new SqlType(t == 0x63 ? "ntext" : t == 0x23 ? "text" : "image");
                    int len = Int();
                    if (len == -1) return (DBNull.Value, type);
                    var raw = Bytes(len);
                    if (t == 0x22) return (raw, type);
                    return (t == 0x63 ? Encoding.Unicode.GetString(raw) : Encodings.ForCollation(collation).GetString(raw), type);
                }
            default:
                // Type ids missing from this switch, such as xml (0xF1), sql_variant (0x62) or
                // table-valued parameters (0xF3), are refused here, though SQL Server accepts them
                // in RPC calls.
                throw new TdsError(8016, $"The RPC parameter type 0x{t:X2} is not supported by this stand-in.");
        }
    }

    static SqlType IntType(int len) => new(len switch { 1 => "tinyint", 2 => "smallint", 4 => "int", _ => "bigint" });
    static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }
    DateTime DateFrom3() { int days = Byte() | (Byte() << 8) | (Byte() << 16); return new DateTime(1, 1, 1).AddDays(days); }

    byte[] Plp()
    {
        ulong total = (ulong)Long();
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        while (true) { int chunk = Int(); if (chunk == 0) break; ms.Write(Bytes(chunk)); }
        return ms.ToArray();
    }
}

/// <summary>An error that goes back to the client as an ERROR token (and so becomes a SqlException there).</summary>
class TdsError : Exception
{
    public int Number; public int Severity;
    public TdsError(int number, string message, int severity = 16) : base(message) { Number = number; Severity = severity; }
}

/// <summary>Code pages for the non-Unicode types, taken from the collation's locale id.</summary>
static class Encodings
{
    static Encodings() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); }
    public static Encoding ForCollation(byte[] collation)
    {
        if (collation == null) return Default;
        // Only the locale id is taken and the fifth byte, the SortId, is never read; SQL Server
        // derives the code page of a SQL collation from that byte.
        int lcid = collation[0] | (collation[1] << 8) | ((collation[2] & 0x0F) << 16);
        return ForLcid(lcid);
    }
    /// <summary>
    /// This fixed table maps by primary language only and sends every other language, such as
    /// Vietnamese or Lithuanian, to 1252; SQL Server uses the proper code page of each Windows
    /// collation.
    /// </summary>
    public static Encoding ForLcid(int lcid) => Encoding.GetEncoding((lcid & 0x3FF) switch
    {
        0x11 => 932, 0x04 => 936, 0x12 => 949, 0x19 or 0x22 or 0x23 or 0x02 => 1251, 0x08 => 1253, 0x1F => 1254, 0x0D => 1255, 0x01 => 1256, 0x1E => 874,
        0x05 or 0x0E or 0x15 or 0x18 or 0x1A or 0x1B or 0x24 => 1250, _ => 1252
    });
    public static Encoding Default => ForLcid(Settings.CollationLcid);
}
