// SQL Server column types of the stand-in: parsed from declared type text, written as TDS TYPE_INFO, and used to encode row values.
using System.Globalization;
using System.Text;

namespace SqlServerStandIn;

/// <summary>A SQL Server data type: name plus length (characters or bytes, -1 for max), precision and scale.</summary>
class SqlType
{
    public string Name; public int Length; public byte Precision; public byte Scale;
    public SqlType(string name, int length = 0, byte precision = 0, byte scale = 0)
    {
        Name = name.ToLowerInvariant(); Length = length; Precision = precision; Scale = scale;
        if (Name is "decimal" or "numeric" && Precision == 0) Precision = 18;
        // The default of 30 applies to every one of these types built without a length, including
        // declarations and column definitions, whereas SQL Server uses a length of 1 there.
        if (Name is "nvarchar" or "varchar" or "nchar" or "char" or "varbinary" or "binary" && Length == 0) Length = 30; // CAST/CONVERT's default length
    }

    static readonly HashSet<string> Known = new(StringComparer.OrdinalIgnoreCase) {
        "bit", "tinyint", "smallint", "int", "bigint", "real", "float", "decimal", "numeric", "money", "smallmoney",
        "datetime", "smalldatetime", "date", "datetime2", "time", "char", "varchar", "nchar", "nvarchar", "text", "ntext",
        "binary", "varbinary", "image", "uniqueidentifier", "sysname", "integer", "timestamp", "rowversion", "xml", "datetimeoffset" };

    /// <summary>Parses a declared type such as "NVARCHAR(40)", "Decimal(18,2)", "varbinary(max)"; null when it is no SQL Server type.</summary>
    public static SqlType Parse(string text)
    {
        if (string.IsNullOrWhiteSpace(text)) return null;
        text = text.Trim().Replace("[", "").Replace("]", "");
        int p = text.IndexOf('(');
        string name = (p < 0 ? text : text[..p]).Trim();
        if (name.Contains(' ')) name = name.Split(' ')[0];
        if (!Known.Contains(name)) return null;
        // xml goes out as ntext, and datetimeoffset as datetime2 without its offset, whereas SQL
        // Server sends its own xml and datetimeoffset types.
        name = name.ToLowerInvariant() switch { "integer" => "int", "sysname" => "nvarchar", "timestamp" or "rowversion" => "binary", "xml" => "ntext", "datetimeoffset" => "datetime2", var n => n };
        int length = name == "nvarchar" && text.StartsWith("sysname", StringComparison.OrdinalIgnoreCase) ? 128 : 0; byte prec = 0, scale = 0;
        if (p >= 0)
        {
            var args = text[(p + 1)..text.IndexOf(')', p)].Split(',').Select(a => a.Trim()).ToArray();
            // A float precision is ignored, so float(24) stays an 8-byte float, whereas SQL Server
            // makes float(1) to float(24) a 4-byte real. A datetime2 or time scale is ignored too,
            // and such columns always go out with scale 7.
            if (name is "decimal" or "numeric") { prec = byte.Parse(args[0]); if (args.Length > 1) scale = byte.Parse(args[1]); }
            else if (name is "float") { }
            else if (args[0].Equals("max", StringComparison.OrdinalIgnoreCase)) length = -1;
            else if (name is not ("datetime2" or "time")) length = int.Parse(args[0]);
        }
        return new SqlType(name, length, prec, scale);
    }

    public override string ToString() => Name switch
    {
        "decimal" or "numeric" => $"{Name}({Precision},{Scale})",
        "char" or "varchar" or "nchar" or "nvarchar" or "binary" or "varbinary" => $"{Name}({(Length < 0 ? "max" : Length.ToString())})",
        _ => Name
    };

    public bool IsUnicode => Name is "nvarchar" or "nchar" or "ntext";
    public bool IsString => Name is "char" or "varchar" or "nchar" or "nvarchar" or "text" or "ntext";
    public bool IsBinary => Name is "binary" or "varbinary" or "image";
    public bool IsDateTime => Name is "datetime" or "smalldatetime" or "date" or "datetime2";
    bool IsPlp => Length < 0 && Name is "nvarchar" or "varchar" or "varbinary";
    int ByteLength => Name switch { "decimal" or "numeric" => Precision <= 9 ? 5 : Precision <= 19 ? 9 : Precision <= 28 ? 13 : 17, _ => 0 };

    /// <summary>Collation of the non-Unicode and Unicode character types: the server default (see Settings).</summary>
    public static byte[] Collation
    {
        get
        {
            int info = Settings.CollationLcid | (0x0D << 20); // ignore case, kana and width: a _CI_AS collation
            return new[] { (byte)info, (byte)(info >> 8), (byte)(info >> 16), (byte)(info >> 24), (byte)0 };
        }
    }

    /// <summary>TYPE_INFO of a result column (MS-TDS 2.2.5.6), plus the table name that text, ntext and image carry.</summary>
    public void WriteTypeInfo(TokenWriter w, string tableName, bool nullable = true)
    {
        if (!nullable && FixedToken != 0) { w.Byte(FixedToken); return; }
        switch (Name)
        {
            case "bit": w.Byte(0x68); w.Byte(1); break;
            case "tinyint": w.Byte(0x26); w.Byte(1); break;
            case "smallint": w.Byte(0x26); w.Byte(2); break;
            case "int": w.Byte(0x26); w.Byte(4); break;
            case "bigint": w.Byte(0x26); w.Byte(8); break;
            case "real": w.Byte(0x6D); w.Byte(4); break;
            case "float": w.Byte(0x6D); w.Byte(8); break;
            case "money": w.Byte(0x6E); w.Byte(8); break;
            case "smallmoney": w.Byte(0x6E); w.Byte(4); break;
            case "decimal": case "numeric": w.Byte(Name == "decimal" ? 0x6A : 0x6C); w.Byte(ByteLength); w.Byte(Precision); w.Byte(Scale); break;
            case "datetime": w.Byte(0x6F); w.Byte(8); break;
            case "smalldatetime": w.Byte(0x6F); w.Byte(4); break;
            case "date": w.Byte(0x28); break;
            case "datetime2": w.Byte(0x2A); w.Byte(7); break;
            case "time": w.Byte(0x29); w.Byte(7); break;
            case "uniqueidentifier": w.Byte(0x24); w.Byte(16); break;
            case "nvarchar": case "nchar": case "varchar": case "char":
                w.Byte(Name switch { "nvarchar" => 0xE7, "nchar" => 0xEF, "varchar" => 0xA7, _ => 0xAF });
                w.UShort(Length < 0 ? 0xFFFF : Math.Min(8000, IsUnicode ? Length * 2 : Length)); w.Bytes(Collation); break;
            case "varbinary": case "binary":
                w.Byte(Name == "varbinary" ? 0xA5 : 0xAD); w.UShort(Length < 0 ? 0xFFFF : Math.Min(8000, Length)); break;
            case "text": case "ntext": case "image":
                w.Byte(Name switch { "text" => 0x23, "ntext" => 0x63, _ => 0x22 });
                w.Int(Name == "ntext" ? 0x7FFFFFFE : 0x7FFFFFFF);
                if (Name != "image") w.Bytes(Collation);
                w.Byte(1); w.UsVarChar(tableName ?? "");
                break;
            default: throw new TdsError(8016, $"Type {Name} cannot be returned by this stand-in.");
        }
    }

    /// <summary>The fixed-length type a NOT NULL column of this type is sent as: the client reads such columns without a length byte.</summary>
    int FixedToken => Name switch
    {
        "bit" => 0x32, "tinyint" => 0x30, "smallint" => 0x34, "int" => 0x38, "bigint" => 0x7F, "real" => 0x3B, "float" => 0x3E,
        "money" => 0x3C, "smallmoney" => 0x7A, "datetime" => 0x3D, "smalldatetime" => 0x3A, _ => 0
    };

    /// <summary>Writes one value of a ROW token in this type. The value comes from SQLite (long, double, string, byte[]) or DBNull.</summary>
    public void WriteValue(TokenWriter w, object v, bool nullable = true)
    {
        if (!nullable && FixedToken != 0)
        {
            var inner = new TokenWriter();
            WriteValue(inner, v is null or DBNull ? 0L : v, true);
            w.Bytes(inner.ToArray()[1..]);   // the same bytes without the length
            return;
        }
        bool isNull = v == null || v is DBNull;
        switch (Name)
        {
            case "bit": if (isNull) w.Byte(0); else { w.Byte(1); w.Byte(Convert.ToDecimal(Values.ToNumber(v)) != 0 ? 1 : 0); } break;
            case "tinyint": case "smallint": case "int": case "bigint":
                {
                    int len = Name switch { "tinyint" => 1, "smallint" => 2, "int" => 4, _ => 8 };
                    if (isNull) { w.Byte(0); break; }
                    long l = Values.ToLong(v); w.Byte(len);
                    // An integer outside the type's range is cut to its low bytes without error
                    // (300 as tinyint goes out as 44), whereas SQL Server raises an arithmetic
                    // overflow.
                    if (len == 1) w.Byte((byte)l); else if (len == 2) w.UShort((ushort)(short)l); else if (len == 4) w.Int((int)l); else w.Long(l);
                    break;
                }
            case "real": if (isNull) w.Byte(0); else { w.Byte(4); w.Int(BitConverter.SingleToInt32Bits((float)Values.ToDouble(v))); } break;
            case "float": if (isNull) w.Byte(0); else { w.Byte(8); w.Long(BitConverter.DoubleToInt64Bits(Values.ToDouble(v))); } break;
            case "money": case "smallmoney":
                {
                    if (isNull) { w.Byte(0); break; }
                    long raw = (long)decimal.Round(Values.ToDecimal(v) * 10000m);
                    if (Name == "smallmoney") { w.Byte(4); w.Int((int)raw); } else { w.Byte(8); w.Int((int)(raw >> 32)); w.UInt((uint)raw); }
                    break;
                }
            case "decimal": case "numeric":
                {
                    if (isNull) { w.Byte(0); break; }
                    decimal d = decimal.Round(Values.ToDecimal(v), Scale, MidpointRounding.AwayFromZero);
                    var mag = System.Numerics.BigInteger.Abs(new System.Numerics.BigInteger(d * Pow10(Scale)));
                    var bytes = new byte[ByteLength - 1];
                    var magBytes = mag.ToByteArray(isUnsigned: true, isBigEndian: false);
                    if (magBytes.Length > bytes.Length) throw new TdsError(8115, $"Arithmetic overflow error converting numeric to data type {this}.");
                    Array.Copy(magBytes, bytes, magBytes.Length);
                    w.Byte(ByteLength); w.Byte(d < 0 ? 0 : 1); w.Bytes(bytes);
                    break;
                }
            case "datetime": case "smalldatetime":
                {
                    if (isNull) { w.Byte(0); break; }
                    var dt = Values.ToDateTime(v); var baseDate = new DateTime(1900, 1, 1);
                    // Seconds are dropped, so 10:15:59 goes out as 10:15, whereas SQL Server
                    // rounds smalldatetime to the nearest minute, giving 10:16.
                    if (Name == "smalldatetime") { w.Byte(4); w.UShort((dt.Date - baseDate).Days); w.UShort((int)dt.TimeOfDay.TotalMinutes); break; }
                    w.Byte(8); w.Int((int)Math.Floor((dt - baseDate).TotalDays)); w.UInt((uint)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                }
            case "date": if (isNull) w.Byte(0); else { w.Byte(3); WriteDays(w, Values.ToDateTime(v)); } break;
            case "datetime2": case "time":
                {
                    if (isNull) { w.Byte(0); break; }
                    DateTime dt = Name == "time" ? new DateTime(1, 1, 1) + (v is string s && TimeSpan.TryParse(s, CultureInfo.InvariantCulture, out var ts) ? ts : Values.ToDateTime(v).TimeOfDay) : Values.ToDateTime(v);
                    w.Byte(Name == "time" ? 5 : 8);
                    long units = dt.TimeOfDay.Ticks;
                    for (int i = 0; i < 5; i++) w.Byte((byte)(units >> (8 * i)));
                    if (Name != "time") WriteDays(w, dt);
                    break;
                }
            case "uniqueidentifier": if (isNull) w.Byte(0); else { w.Byte(16); w.Bytes(Guid.Parse(Convert.ToString(v, CultureInfo.InvariantCulture)).ToByteArray()); } break;
            case "nvarchar": case "nchar": case "varchar": case "char": case "varbinary": case "binary":
                {
                    byte[] data = isNull ? null : IsBinary ? Values.ToBytes(v) : (IsUnicode ? Encoding.Unicode : Encodings.Default).GetBytes(Values.ToText(v));
                    if (IsPlp)
                    {
                        if (data == null) { w.Long(-1); break; }
                        w.Long(data.Length); if (data.Length > 0) { w.Int(data.Length); w.Bytes(data); } w.Int(0);
                    }
                    else if (data == null) w.UShort(0xFFFF);
                    else { w.UShort(data.Length); w.Bytes(data); }
                    break;
                }
            case "text": case "ntext": case "image":
                {
                    if (isNull) { w.Byte(0); break; }
                    byte[] data = Name == "image" ? Values.ToBytes(v) : (Name == "ntext" ? Encoding.Unicode : Encodings.Default).GetBytes(Values.ToText(v));
                    w.Byte(16); w.Bytes(new byte[16]); w.Bytes(new byte[8]); // text pointer and timestamp
                    w.Int(data.Length); w.Bytes(data);
                    break;
                }
        }
    }

    static void WriteDays(TokenWriter w, DateTime dt) { int days = (dt.Date - new DateTime(1, 1, 1)).Days; w.Byte(days); w.Byte(days >> 8); w.Byte(days >> 16); }
    static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }
}

/// <summary>Conversions between SQLite's storage classes and the values SQL Server types hold.</summary>
static class Values
{
    public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
    static readonly string[] DateFormats = {
        "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss",
        "yyyy/MM/dd HH:mm:ss.FFFFFFF", "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd HH:mm", "yyyy/MM/dd", "yyyy/M/d H:m:s", "yyyy/M/d", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyy-M-d H:m:s", "yyyy-M-d" };

    /// <summary>
    /// Only these numeric layouts parse, whereas SQL Server also accepts forms such as 'Jan 1
    /// 2020'. Such a string makes ToDateTime raise error 241 here.
    /// </summary>
    public static bool TryDate(string s, out DateTime dt) =>
        DateTime.TryParseExact(s.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);

    public static DateTime ToDateTime(object v) => v switch
    {
        DateTime d => d,
        string s when TryDate(s, out var d) => d,
        long l => new DateTime(1900, 1, 1).AddDays(l),
        double x => new DateTime(1900, 1, 1).AddDays(x),
        _ => throw new TdsError(241, $"Conversion failed when converting date and/or time from character string '{v}'.")
    };

    public static object ToNumber(object v) => v switch
    {
        long or double => v,
        string s when long.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var l) => l,
        string s when double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) => d,
        byte[] b => (long)b.Aggregate(0L, (a, x) => (a << 8) | x),
        _ => throw new TdsError(245, $"Conversion failed when converting the value '{v}' to a number.")
    };

    public static long ToLong(object v) => ToNumber(v) switch { long l => l, double d => (long)Math.Truncate(d), _ => 0 };
    public static double ToDouble(object v) => Convert.ToDouble(ToNumber(v), CultureInfo.InvariantCulture);
    public static decimal ToDecimal(object v) => v is string s && decimal.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var m) ? m
        : ToNumber(v) switch { long l => l, double d => (decimal)d, _ => 0m };

    /// <summary>
    /// A double keeps its round-trip digits (0.1 + 0.2 gives 0.30000000000000004), whereas SQL
    /// Server's default conversion of float to text keeps at most six significant digits (0.3).
    /// </summary>
    public static string ToText(object v) => v switch
    {
        string s => s,
        double d => d.ToString("R", CultureInfo.InvariantCulture),
        byte[] b => Encoding.UTF8.GetString(b),
        _ => Convert.ToString(v, CultureInfo.InvariantCulture)
    };

    /// <summary>
    /// Every integer becomes 8 big-endian bytes (1 gives 0x0000000000000001), whereas SQL Server
    /// casts an int to its 4 bytes (0x00000001).
    /// </summary>
    public static byte[] ToBytes(object v) => v switch { byte[] b => b, string s => Encoding.UTF8.GetBytes(s), long l => BitConverter.GetBytes(l).Reverse().ToArray(), _ => Array.Empty<byte>() };

    /// <summary>A .NET value from the client turned into what SQLite stores for it.</summary>
    public static object ToSqlite(object v) => v switch
    {
        null or DBNull => DBNull.Value,
        DateTime d => d.ToString(DateFormat, CultureInfo.InvariantCulture),
        TimeSpan t => t.ToString("c", CultureInfo.InvariantCulture),
        decimal m when m == decimal.Truncate(m) && Math.Abs(m) < long.MaxValue => (long)m,
        decimal m => (double)m,
        bool b => b ? 1L : 0L,
        _ => v
    };
}
