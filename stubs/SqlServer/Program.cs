// A stand-in for SQL Server for this suite: speaks TDS on loopback and keeps each database in a SQLite file (see README.md).
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;

namespace SqlServerStandIn;

/// <summary>Settings, from the command line or the environment (the command line wins).</summary>
static class Settings
{
    public static int Port = 1433;
    public static string DataDir = DefaultDataDir();
    public static string Password;          // when set, logins must give it; when not, any password is taken
    public static bool Log;                 // print each statement and its SQLite translation
    public static bool Trace;               // also print every packet in hex
    public static int CollationLcid = 0x0411; // the server collation's locale (Japanese_CI_AS): code page of char/varchar/text

    /// <summary>data/ beside SqlServer.csproj when run from its build output (git-ignored there), else beside the program.</summary>
    static string DefaultDataDir()
    {
        for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            if (File.Exists(Path.Combine(d.FullName, "SqlServer.csproj"))) return Path.Combine(d.FullName, "data");
        return Path.Combine(AppContext.BaseDirectory, "data");
    }

    public static void Load(string[] args)
    {
        string Env(string name) => Environment.GetEnvironmentVariable(name);
        if (int.TryParse(Env("SQLSERVER_STANDIN_PORT"), out var p)) Port = p;
        if (!string.IsNullOrEmpty(Env("SQLSERVER_STANDIN_DATA"))) DataDir = Env("SQLSERVER_STANDIN_DATA");
        if (!string.IsNullOrEmpty(Env("SQLSERVER_STANDIN_PASSWORD"))) Password = Env("SQLSERVER_STANDIN_PASSWORD");
        Log = Env("SQLSERVER_STANDIN_LOG") == "1";
        Trace = Env("SQLSERVER_STANDIN_TRACE") == "1";
        for (int i = 0; i < args.Length; i++)
        {
            string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException("missing value after " + args[i]);
            switch (args[i])
            {
                case "--port": Port = int.Parse(Next()); break;
                case "--data": DataDir = Next(); break;
                case "--password": Password = Next(); break;
                case "--log": Log = true; break;
                case "--trace": Trace = Log = true; break;
                default: throw new ArgumentException("unknown argument " + args[i] + " (known: --port N, --data DIR, --password PW, --log, --trace)");
            }
        }
        DataDir = Path.GetFullPath(DataDir);
    }
}

/// <summary>What the stand-in reports about itself.</summary>
static class Server
{
    public const string ProductVersion = "15.0.2000.5";     // answers as SQL Server 2019 does: major version 15
    public const int CompatibilityLevel = 150;               // level of new databases, as on that version
    public const string CollationName = "Japanese_CI_AS";
    public static string SqliteVersion = "";
    public static string VersionText => $"SQL Server stand-in {ProductVersion} (SQLite {SqliteVersion})\n" +
        $"\t{File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location):MMM d yyyy HH:mm:ss}\n" +
        "\tstubs/SqlServer of this suite\n" +
        $"\tStand-in Edition (64-bit) on {RuntimeInformation.OSDescription}\n";

    public static object Property(string name) => name.ToLowerInvariant() switch
    {
        "productversion" => ProductVersion,
        "productmajorversion" => ProductVersion.Split('.')[0],
        "productlevel" => "RTM",
        "edition" => "Stand-in Edition (64-bit)",
        "engineedition" => 3L,
        "servername" or "machinename" => Environment.MachineName,
        "instancename" => DBNull.Value,
        "collation" => CollationName,
        "isintegratedsecurityonly" => 0L,
        "isclustered" or "isfulltextinstalled" or "ishadrenabled" => 0L,
        _ => DBNull.Value
    };
}

static class Program
{
    static int Main(string[] args)
    {
        try { Settings.Load(args); }
        catch (Exception e) { Console.Error.WriteLine(e.Message); return 2; }
        SQLitePCL.Batteries_V2.Init();
        Server.SqliteVersion = SQLitePCL.raw.sqlite3_libversion().utf8_to_string();

        var listeners = new List<TcpListener>();
        foreach (var address in new[] { IPAddress.Loopback, IPAddress.IPv6Loopback })
        {
            try { var l = new TcpListener(address, Settings.Port); l.Start(); listeners.Add(l); }
            catch (SocketException e) when (address.AddressFamily == AddressFamily.InterNetworkV6) { Console.WriteLine($"[sqlserver] no IPv6 loopback: {e.Message}"); }
        }
        Console.WriteLine($"[sqlserver] SQL Server stand-in listening on 127.0.0.1:{Settings.Port}" + (listeners.Count > 1 ? $" and [::1]:{Settings.Port}" : "") + $", data in {Settings.DataDir}");
        var tasks = listeners.Select(l => Task.Run(() => Accept(l))).ToArray();
        Task.WaitAny(tasks);
        return 1;
    }

    static void Accept(TcpListener listener)
    {
        while (true)
        {
            var client = listener.AcceptTcpClient();
            client.NoDelay = true;
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}
