/*
 * Starts a server process from the built SqlServer.dll under dotnet, on a free loopback port, with
 * its data under a fresh temporary folder. The constructor blocks until the port accepts a
 * connection. Disposal kills the process and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Suite.Tests.Support
{
    // Runs the SQL Server stand-in of stubs/SqlServer (built by build-and-test) on a free loopback
    // port with its own data folder, for the tests that go through the suite's data access.
    public sealed class SqlServerStandIn : IDisposable
    {
        private readonly Process process;
        public int Port { get; }
        public string Folder { get; }

        public SqlServerStandIn()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Suite.slnx"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            Folder = Path.Combine(Path.GetTempPath(), "suite-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // Port 0 lets the system pick a free port. The listener is stopped at once so that the
            // child process can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string dll = Path.Combine(root, "stubs", "SqlServer", "bin", "Debug", "net10.0", "SqlServer.dll");
            process = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + Port + " --data \"" + Path.Combine(Folder, "data") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            // Both streams are drained with empty handlers so the child never blocks writing to a
            // full pipe.
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // The loop makes up to 100 attempts, 100 ms apart, so it gives up after about ten
            // seconds.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (TcpClient c = new TcpClient()) { c.Connect(IPAddress.Loopback, Port); return; }
                }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new InvalidOperationException("the SQL Server stand-in did not start");
        }

        public void Dispose()
        {
            // An InvalidOperationException from the kill and an IOException from the delete are
            // ignored, so disposal finishes in either case.
            try { if (!process.HasExited) process.Kill(); } catch (InvalidOperationException) { }
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
