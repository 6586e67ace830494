// Stand-in for the Windows service control manager, as TxServiceTool41 reaches it through
// System.ServiceProcess.ServiceController (LicenseManager.GetService and the Service tab) and
// through installutil (InstallUtil.cs). No service manager can be had here: a service runs under
// mono-service, as the README starts TxService41, and only the members the tool calls are here.
// As on Windows, a service is the registry key HKLM\SYSTEM\CurrentControlSet\Services\<name>,
// which the tool's own code also reads and writes (ImagePath, Start, DelayedAutoStart,
// ObjectName); Mono keeps that key as a small file, values.xml under /etc/mono/registry (or
// $MONO_REGISTRY_PATH). Mono keeps key names in lower case, so the name stands in ServiceName.
// Start runs "mono-service -l:<exe>.lock -d:<exe folder> <exe> <args>"; the status is read from
// that lock file, which holds the id of the service's process while it runs; Stop sends that
// process SIGTERM, on which mono-service calls OnStop, ends and removes the lock file.
namespace System.ServiceProcess
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using Microsoft.Win32;

    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }

    public class TimeoutException : SystemException
    {
        public TimeoutException(string message) : base(message)
        {
        }
    }

    public class ServiceController
    {
        internal const string ServicesKey = @"SYSTEM\CurrentControlSet\Services";

        public ServiceController(string name)
        {
            ServiceName = name;
        }

        public string ServiceName { get; }

        /// <summary>
        /// The installed services: the keys under Services that have an ImagePath.
        /// </summary>
        public static ServiceController[] GetServices()
        {
            List<ServiceController> services = new List<ServiceController>();
            using (RegistryKey root = Registry.LocalMachine.OpenSubKey(ServicesKey))
            {
                foreach (string name in root == null ? new string[0] : root.GetSubKeyNames())
                {
                    using (RegistryKey service = root.OpenSubKey(name))
                    {
                        if (service != null && service.GetValue("ImagePath") != null)
                        {
                            services.Add(new ServiceController((string)service.GetValue("ServiceName", name)));
                        }
                    }
                }
            }
            return services.ToArray();
        }

        /// <summary>
        /// The exe, the first part of ImagePath (quoted where it has spaces).
        /// </summary>
        private string ExePath
        {
            get
            {
                using (RegistryKey service = Registry.LocalMachine.OpenSubKey(ServicesKey + "\\" + ServiceName))
                {
                    string image = ((string)service.GetValue("ImagePath")).Trim();
                    string exe = image.StartsWith("\"") ? image.Substring(1, image.IndexOf('"', 1) - 1) : image.Split(' ')[0];
                    return exe.Replace('\\', '/');
                }
            }
        }

        private string LockFile
        {
            get { return Path.ChangeExtension(ExePath, ".lock"); }
        }

        /// <summary>
        /// The id in the lock file, 0 while mono-service hasn't written it yet, -1 when no live
        /// process holds it (no lock file, or one left by a process that has ended).
        /// </summary>
        private int ProcessId
        {
            get
            {
                string text, stat;
                int id;
                try
                {
                    text = File.ReadAllText(LockFile).Trim();
                }
                catch (IOException)
                {
                    return -1;
                }
                if (int.TryParse(text, out id) == false)
                {
                    return 0;
                }
                try
                {
                    stat = File.ReadAllText("/proc/" + id + "/stat");
                }
                catch (IOException)
                {
                    return -1;
                }
                // A process that has ended but isn't reaped yet shows state Z after its name.
                return stat[stat.LastIndexOf(')') + 2] == 'Z' ? -1 : id;
            }
        }

        public ServiceControllerStatus Status
        {
            get
            {
                int id = ProcessId;
                return id < 0 ? ServiceControllerStatus.Stopped : id == 0 ? ServiceControllerStatus.StartPending : ServiceControllerStatus.Running;
            }
        }

        public bool CanStop
        {
            get { return Status == ServiceControllerStatus.Running; }
        }

        public void Start(string[] args)
        {
            if (Status != ServiceControllerStatus.Stopped)
            {
                throw new InvalidOperationException("Cannot start service " + ServiceName + ": it is not stopped.");
            }
            string exe = ExePath;
            // A lock file left by a process that ended without removing it would stop mono-service.
            File.Delete(LockFile);
            string arguments = "\"-l:" + LockFile + "\" \"-d:" + Path.GetDirectoryName(exe) + "\" \"" + exe + "\"";
            // The service's code reads Windows paths, so the arguments go on as the README's
            // command gives them: with backslashes, which MONO_IOMAP=all maps back.
            foreach (string arg in args)
            {
                arguments += " \"" + arg.Replace('/', '\\') + "\"";
            }
            // Without --no-daemon the script puts the service in the background and returns.
            using (Process host = Process.Start(new ProcessStartInfo("mono-service", arguments) { UseShellExecute = false }))
            {
                host.WaitForExit();
            }
        }

        public void Stop()
        {
            int id = ProcessId;
            if (id <= 0)
            {
                throw new InvalidOperationException("Cannot stop service " + ServiceName + ": it is not running.");
            }
            kill(id, 15);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.UtcNow > end)
                {
                    throw new TimeoutException("Time out has expired and the operation has not been completed.");
                }
                Thread.Sleep(250);
            }
        }

        [DllImport("libc")]
        private static extern int kill(int pid, int sig);
    }
}
