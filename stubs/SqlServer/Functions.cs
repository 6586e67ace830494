// SQL Server built-in functions for the stand-in, registered on each SQLite connection (the translator points T-SQL calls at them).
using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

/// <summary>
/// Registers T-SQL built-ins as SQLite scalar functions on one connection, turning a TdsError
/// thrown inside any of them into an InvalidOperationException tagged with its number; the helpers
/// below do conversion and date arithmetic, with dates carried as text.
/// </summary>
static class Functions
{
    static bool Null(object v) => v == null || v is DBNull;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Register(SqliteConnection c, Session session)
    {
        // a TdsError inside a function reaches the client with its number (see Session.Map)
        void F(string name, Func<object[], object> f, bool deterministic = true) => c.CreateFunction<object>(name, args =>
        {
            try { return f(args); }
            catch (TdsError e) { throw new InvalidOperationException($"#{e.Number}# {e.Message}"); }
        }, deterministic);

        F("tsql_convert", a => Convert(System.Convert.ToString(a[0], Inv), a[1], a.Length > 2 && !Null(a[2]) ? (int)Values.ToLong(a[2]) : -1));
        F("tsql_len", a => Null(a[0]) ? DBNull.Value : (object)(long)Values.ToText(a[0]).TrimEnd(' ').Length);
        // Strings count two bytes per character and any other non-binary value eight, whereas SQL
        // Server counts varchar at one byte per character and sizes each type itself, such as 4
        // for int.
        F("datalength", a => Null(a[0]) ? DBNull.Value : (object)(long)(a[0] is byte[] b ? b.Length : a[0] is string s ? Encoding.Unicode.GetByteCount(s) : 8));
        F("charindex", a =>
        {
            if (Null(a[0]) || Null(a[1])) return DBNull.Value;
            int start = a.Length > 2 && !Null(a[2]) ? Math.Max(1, (int)Values.ToLong(a[2])) : 1;
            string hay = Values.ToText(a[1]);
            if (start > hay.Length) return 0L;
            return (long)(hay.IndexOf(Values.ToText(a[0]), start - 1, StringComparison.OrdinalIgnoreCase) + 1);
        });
        // A negative length gives an empty string here, as in tsql_right, whereas SQL Server
        // raises an invalid length error.
        F("tsql_left", a => Null(a[0]) || Null(a[1]) ? DBNull.Value : (object)Left(Values.ToText(a[0]), (int)Values.ToLong(a[1])));
        F("tsql_right", a => { if (Null(a[0]) || Null(a[1])) return DBNull.Value; var s = Values.ToText(a[0]); int n = Math.Min(s.Length, Math.Max(0, (int)Values.ToLong(a[1]))); return s[^n..]; });
        // A negative count gives an empty string here and in space, whereas SQL Server returns
        // NULL.
        F("replicate", a => Null(a[0]) || Null(a[1]) ? DBNull.Value : (object)string.Concat(Enumerable.Repeat(Values.ToText(a[0]), Math.Max(0, (int)Values.ToLong(a[1])))));
        F("space", a => Null(a[0]) ? DBNull.Value : (object)new string(' ', Math.Max(0, (int)Values.ToLong(a[0]))));
        F("isnumeric", a => !Null(a[0]) && (a[0] is long or double || double.TryParse(Values.ToText(a[0]), NumberStyles.Float, Inv, out _)) ? 1L : 0L);
        // The date comes back as text in Values.DateFormat, not as a datetime value as in SQL
        // Server.
        F("getdate", a => DateTime.Now.ToString(Values.DateFormat, Inv), false);
        F("getutcdate", a => DateTime.UtcNow.ToString(Values.DateFormat, Inv), false);
        F("newid", a => Guid.NewGuid().ToString().ToUpperInvariant(), false);
        F("year", a => Null(a[0]) ? DBNull.Value : (object)(long)Values.ToDateTime(a[0]).Year);
        F("month", a => Null(a[0]) ? DBNull.Value : (object)(long)Values.ToDateTime(a[0]).Month);
        F("day", a => Null(a[0]) ? DBNull.Value : (object)(long)Values.ToDateTime(a[0]).Day);
        F("tsql_dateadd", a => Null(a[1]) || Null(a[2]) ? DBNull.Value : (object)DateAdd(Values.ToText(a[0]), Values.ToLong(a[1]), Values.ToDateTime(a[2])).ToString(Values.DateFormat, Inv));
        F("tsql_datediff", a => Null(a[1]) || Null(a[2]) ? DBNull.Value : (object)DateDiff(Values.ToText(a[0]), Values.ToDateTime(a[1]), Values.ToDateTime(a[2])));
        F("tsql_datepart", a => Null(a[1]) ? DBNull.Value : (object)DatePart(Values.ToText(a[0]), Values.ToDateTime(a[1])));
        F("tsql_datename", a => Null(a[1]) ? DBNull.Value : (object)(Part(Values.ToText(a[0])) switch
        {
            "month" => Values.ToDateTime(a[1]).ToString("MMMM", Inv),
            "weekday" => Values.ToDateTime(a[1]).DayOfWeek.ToString(),
            _ => DatePart(Values.ToText(a[0]), Values.ToDateTime(a[1])).ToString(Inv)
        }));
        F("tsql_ceiling", a => Null(a[0]) ? DBNull.Value : a[0] is long ? a[0] : (object)Math.Ceiling(Values.ToDouble(a[0])));
        F("tsql_floor", a => Null(a[0]) ? DBNull.Value : a[0] is long ? a[0] : (object)Math.Floor(Values.ToDouble(a[0])));
        F("tsql_round", a =>
        {
            if (Null(a[0])) return DBNull.Value;
            int digits = a.Length > 1 ? (int)Values.ToLong(a[1]) : 0; bool truncate = a.Length > 2 && !Null(a[2]) && Values.ToLong(a[2]) != 0;
            decimal v = Values.ToDecimal(a[0]), f = (decimal)Math.Pow(10, Math.Abs(digits));
            decimal r = digits >= 0
                ? (truncate ? decimal.Truncate(v * f) / f : decimal.Round(v, digits, MidpointRounding.AwayFromZero))
                : (truncate ? decimal.Truncate(v / f) * f : decimal.Round(v / f, MidpointRounding.AwayFromZero) * f);
            return a[0] is long ? (long)r : (double)r;
        });
        F("tsql_power", a => Null(a[0]) || Null(a[1]) ? DBNull.Value : (object)Math.Pow(Values.ToDouble(a[0]), Values.ToDouble(a[1])));
        F("tsql_square", a => Null(a[0]) ? DBNull.Value : (object)(Values.ToDouble(a[0]) * Values.ToDouble(a[0])));
        // A negative argument gives NaN here, whereas SQL Server raises an invalid floating point
        // operation error.
        F("tsql_sqrt", a => Null(a[0]) ? DBNull.Value : (object)Math.Sqrt(Values.ToDouble(a[0])));
        F("tsql_log", a => Null(a[0]) ? DBNull.Value : (object)(a.Length > 1 ? Math.Log(Values.ToDouble(a[0]), Values.ToDouble(a[1])) : Math.Log(Values.ToDouble(a[0]))));
        F("tsql_add", a => Add(a[0], a[1]));
        F("serverproperty", a => Server.Property(Values.ToText(a[0])));
        F("databasepropertyex", a => session.DatabaseProperty(Values.ToText(a[0]), Values.ToText(a[1])), false);
        F("typepart", a => TypePart(Values.ToText(a[0]), Values.ToText(a[1])));
        F("dfid", a => (long)DefaultId(Values.ToText(a[0]), Values.ToText(a[1])));
        F("dfname", a => $"DF__{Left(Values.ToText(a[0]), 9)}__{Left(Values.ToText(a[1]), 5)}__{DefaultId(Values.ToText(a[0]), Values.ToText(a[1])):X8}");
        F("session_info", a => session.Info(Values.ToText(a[0])), false);
        F("viewok", a => Compiles.GetOrAdd(c.DataSource + "\n" + Values.ToText(a[0]) + "\n" + Values.ToText(a[1]), _ =>
        {
            try { using var cmd = c.CreateCommand(); cmd.CommandText = $"SELECT * FROM \"{Values.ToText(a[0]).Replace("\"", "\"\"")}\" LIMIT 0"; cmd.ExecuteReader().Dispose(); return true; }
            catch (SqliteException) { return false; }
        }) ? 1L : 0L, false);
    }

    /// <summary>Whether SQLite can run a view (by file, name and definition): one it cannot is left out of the column catalog,
    /// which would fail as a whole otherwise.</summary>
    static readonly System.Collections.Concurrent.ConcurrentDictionary<string, bool> Compiles = new();

    static string Left(string s, int n) => s[..Math.Min(s.Length, Math.Max(0, n))];

    /// <summary>The object id of a column's default constraint, which SQL Server names after it: the same for the same column
    /// however often its table is made anew, and above the ids of tables and other constraints.</summary>
    static int DefaultId(string table, string column)
    {
        uint h = 2166136261;
        foreach (char ch in (table + "." + column).ToUpperInvariant()) h = (h ^ ch) * 16777619;
        return 1_000_000_000 + (int)(h % 1_000_000_000);
    }

    /// <summary>T-SQL '+': strings are joined, numbers added; a string meeting a number is read as a number (as SQL Server converts it), a date plus a number adds days.</summary>
    static object Add(object a, object b)
    {
        if (Null(a) || Null(b)) return DBNull.Value;
        if (a is string sa && b is string sb) return sa + sb;
        if (a is byte[] ba && b is byte[] bb) return ba.Concat(bb).ToArray();
        // SQL Server converts such text to int and fails; here text that reads as a date and not
        // as a number gets days added.
        if (a is string da && b is long or double && Values.TryDate(da, out var d1) && !double.TryParse(da, NumberStyles.Float, Inv, out _))
            return d1.AddDays(Values.ToDouble(b)).ToString(Values.DateFormat, Inv);
        var x = Values.ToNumber(a); var y = Values.ToNumber(b);
        if (x is long lx && y is long ly) return lx + ly;
        return System.Convert.ToDouble(x, Inv) + System.Convert.ToDouble(y, Inv);
    }

    /// <summary>CAST / CONVERT to a SQL Server type, with the date styles of CONVERT.</summary>
    public static object Convert(string typeText, object v, int style)
    {
        if (Null(v)) return DBNull.Value;
        var type = SqlType.Parse(typeText) ?? throw new TdsError(243, $"Type {typeText} is not a defined system type.");
        switch (type.Name)
        {
            case "tinyint": case "smallint": case "int": case "bigint":
                if (v is string b && b.Trim() == "") return 0L; // SQL Server reads a blank string as 0
                if (v is string s && !long.TryParse(s.Trim(), NumberStyles.Integer, Inv, out _))
                    throw new TdsError(245, $"Conversion failed when converting the varchar value '{s}' to data type {type.Name}.");
                return Values.ToLong(v);
            case "bit":
                if (v is string bs && (bs.Equals("true", StringComparison.OrdinalIgnoreCase) || bs.Equals("false", StringComparison.OrdinalIgnoreCase))) return bs.Length == 4 ? 1L : 0L;
                return Values.ToDouble(v) != 0 ? 1L : 0L;
            case "decimal": case "numeric": case "money": case "smallmoney":
                {
                    decimal m = decimal.Round(Values.ToDecimal(v), type.Name.EndsWith("money") ? 4 : type.Scale, MidpointRounding.AwayFromZero);
                    // The result is a whole number or a double, not a decimal, so the declared
                    // scale is lost: 2.5 as decimal(5,2) gives 2.5, not 2.50.
                    return m == decimal.Truncate(m) ? (long)m : (double)m;
                }
            case "float": case "real": return Values.ToDouble(v);
            case "datetime": case "smalldatetime": case "datetime2":
                return ParseDate(v, style).ToString(Values.DateFormat, Inv);
            case "date": return ParseDate(v, style).ToString("yyyy-MM-dd", Inv);
            case "time": return ParseDate(v, style).ToString("HH:mm:ss.fff", Inv);
            case "binary": case "varbinary": case "image": return Values.ToBytes(v);
            case "uniqueidentifier": return Values.ToText(v).ToUpperInvariant();
            default: // character types
                {
                    string text = v switch
                    {
                        string ds when style >= 0 && Values.TryDate(ds, out var d) => FormatDate(d, style),
                        double dbl => dbl.ToString(Math.Abs(dbl) >= 1e6 || (dbl != 0 && Math.Abs(dbl) < 1e-4) ? "0.#####e+0" : "0.#####", Inv),
                        _ => Values.ToText(v)
                    };
                    return type.Length > 0 && text.Length > type.Length && type.Name is not ("text" or "ntext") ? text[..type.Length] : text;
                }
        }
    }

    static DateTime ParseDate(object v, int style)
    {
        if (v is string s && style == 112 && DateTime.TryParseExact(s.Trim(), "yyyyMMdd", Inv, DateTimeStyles.None, out var d)) return d;
        if (v is string s2 && style is 103 or 3 && DateTime.TryParseExact(s2.Trim(), new[] { "dd/MM/yyyy", "dd/MM/yy" }, Inv, DateTimeStyles.None, out var d2)) return d2;
        if (v is string s3 && style is 101 or 1 && DateTime.TryParseExact(s3.Trim(), new[] { "MM/dd/yyyy", "MM/dd/yy" }, Inv, DateTimeStyles.None, out var d3)) return d3;
        return Values.ToDateTime(v);
    }

    /// <summary>
    /// Styles such as 7, 9, 13 and 130, which SQL Server accepts, fall to error 281 here.
    /// </summary>
    static string FormatDate(DateTime d, int style) => style switch
    {
        0 or 100 => d.ToString("MMM dd yyyy h:mmtt", Inv).Replace(" 0", "  "),
        1 => d.ToString("MM/dd/yy", Inv), 101 => d.ToString("MM/dd/yyyy", Inv),
        2 => d.ToString("yy.MM.dd", Inv), 102 => d.ToString("yyyy.MM.dd", Inv),
        3 => d.ToString("dd/MM/yy", Inv), 103 => d.ToString("dd/MM/yyyy", Inv),
        4 => d.ToString("dd.MM.yy", Inv), 104 => d.ToString("dd.MM.yyyy", Inv),
        5 => d.ToString("dd-MM-yy", Inv), 105 => d.ToString("dd-MM-yyyy", Inv),
        6 => d.ToString("dd MMM yy", Inv), 106 => d.ToString("dd MMM yyyy", Inv),
        8 or 108 => d.ToString("HH:mm:ss", Inv),
        10 => d.ToString("MM-dd-yy", Inv), 110 => d.ToString("MM-dd-yyyy", Inv),
        11 => d.ToString("yy/MM/dd", Inv), 111 => d.ToString("yyyy/MM/dd", Inv),
        12 => d.ToString("yyMMdd", Inv), 112 => d.ToString("yyyyMMdd", Inv),
        14 or 114 => d.ToString("HH:mm:ss:fff", Inv),
        20 or 120 => d.ToString("yyyy-MM-dd HH:mm:ss", Inv),
        21 or 121 or 25 => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv),
        23 => d.ToString("yyyy-MM-dd", Inv),
        126 or 127 => d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv),
        _ => throw new TdsError(281, $"{style} is not a valid style number when converting from datetime to a character string.")
    };

    /// <summary>
    /// Dateparts SQL Server also knows, such as microsecond, nanosecond and iso_week, raise error
    /// 155 here.
    /// </summary>
    static string Part(string p) => p.ToLowerInvariant() switch
    {
        "yy" or "yyyy" or "year" => "year", "qq" or "q" or "quarter" => "quarter", "mm" or "m" or "month" => "month",
        "dy" or "y" or "dayofyear" => "dayofyear", "dd" or "d" or "day" => "day", "wk" or "ww" or "week" => "week",
        "dw" or "w" or "weekday" => "weekday", "hh" or "hour" => "hour", "mi" or "n" or "minute" => "minute",
        "ss" or "s" or "second" => "second", "ms" or "millisecond" => "millisecond",
        var other => throw new TdsError(155, $"'{other}' is not a recognized datepart option.")
    };

    static DateTime DateAdd(string part, long n, DateTime d) => Part(part) switch
    {
        "year" => d.AddYears((int)n), "quarter" => d.AddMonths(3 * (int)n), "month" => d.AddMonths((int)n),
        "dayofyear" or "day" or "weekday" => d.AddDays(n), "week" => d.AddDays(7 * n), "hour" => d.AddHours(n),
        "minute" => d.AddMinutes(n), "second" => d.AddSeconds(n), _ => d.AddMilliseconds(n)
    };

    static long DateDiff(string part, DateTime a, DateTime b) => Part(part) switch
    {
        "year" => b.Year - a.Year,
        "quarter" => (b.Year * 4 + (b.Month - 1) / 3) - (a.Year * 4 + (a.Month - 1) / 3),
        "month" => (b.Year * 12 + b.Month) - (a.Year * 12 + a.Month),
        "dayofyear" or "day" or "weekday" => (long)(b.Date - a.Date).TotalDays,
        "week" => ((long)(b.Date - a.Date).TotalDays + (int)a.DayOfWeek) / 7 - ((int)a.DayOfWeek > (int)b.DayOfWeek ? 0 : 0),
        "hour" => (long)(Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour,
        "minute" => (long)(Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute,
        "second" => (long)(Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond,
        _ => (long)(b - a).TotalMilliseconds
    };
    static long Trunc(DateTime d, long unit) => d.Ticks / unit * unit;

    /// <summary>
    /// Weekday always counts Sunday as 1, whereas SQL Server follows the session's SET DATEFIRST.
    /// </summary>
    static long DatePart(string part, DateTime d) => Part(part) switch
    {
        "year" => d.Year, "quarter" => (d.Month - 1) / 3 + 1, "month" => d.Month, "dayofyear" => d.DayOfYear, "day" => d.Day,
        "week" => CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday),
        "weekday" => (int)d.DayOfWeek + 1, "hour" => d.Hour, "minute" => d.Minute, "second" => d.Second, _ => d.Millisecond
    };

    /// <summary>Parts of a declared type for the INFORMATION_SCHEMA.COLUMNS view.</summary>
    static object TypePart(string decl, string part)
    {
        var t = SqlType.Parse(decl);
        if (t == null) return part == "name" ? decl.ToLowerInvariant() : DBNull.Value;
        return part switch
        {
            "name" => t.Name,
            "maxlen" => t.IsString || t.IsBinary ? (object)(long)(t.Name is "text" or "image" ? int.MaxValue : t.Name == "ntext" ? 1073741823 : t.Length) : DBNull.Value,
            "octetlen" => t.IsString || t.IsBinary ? (object)(long)(t.Name is "text" or "image" or "ntext" ? int.MaxValue : t.Length < 0 ? -1 : t.IsUnicode ? t.Length * 2 : t.Length) : DBNull.Value,
            "precision" => t.Name switch { "tinyint" => 3L, "smallint" => 5L, "int" => 10L, "bigint" => 19L, "real" => 24L, "float" => 53L, "money" => 19L, "smallmoney" => 10L, "decimal" or "numeric" => (object)(long)t.Precision, _ => DBNull.Value },
            "radix" => t.Name is "tinyint" or "smallint" or "int" or "bigint" or "decimal" or "numeric" or "money" or "smallmoney" ? 10L : t.Name is "real" or "float" ? 2L : DBNull.Value,
            "scale" => t.Name is "tinyint" or "smallint" or "int" or "bigint" ? 0L : t.Name is "decimal" or "numeric" ? (long)t.Scale : t.Name.EndsWith("money") ? 4L : DBNull.Value,
            "dtprecision" => t.Name is "datetime" ? 3L : t.Name is "smalldatetime" or "date" ? 0L : t.Name is "datetime2" or "time" ? 7L : DBNull.Value,
            "collation" => t.IsString ? Server.CollationName : DBNull.Value,
            _ => DBNull.Value
        };
    }
}
