// The installutil of the service manager stand-in (see ServiceController.cs): the settings tool's
// install and uninstall run it with the service's exe, and "/u" to uninstall, as they run
// installutil on Windows. Like installutil with the ServiceInstaller of the exe's
// [RunInstaller(true)] installer, it takes the service's name and start type from that installer,
// and writes the service's key (install) or stops the service and deletes its key (uninstall).
// It ends with 0 when it is done, else with 1 and the reason.
namespace ServiceManager
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.IO;
    using System.Reflection;
    using System.ServiceProcess;
    using Microsoft.Win32;

    internal static class InstallUtil
    {
        private static int Main(string[] args)
        {
            bool uninstall = false;
            string exe = null;
            foreach (string arg in args)
            {
                if (arg.Equals("/u", StringComparison.OrdinalIgnoreCase) || arg.Equals("/uninstall", StringComparison.OrdinalIgnoreCase))
                {
                    uninstall = true;
                }
                else
                {
                    exe = Path.GetFullPath(arg.Replace('\\', '/'));
                }
            }
            try
            {
                List<Installer> installers = ServiceInstallers(Assembly.LoadFrom(exe));
                if (installers.Count == 0)
                {
                    throw new InvalidOperationException("No service installer in " + exe);
                }
                foreach (Installer installer in installers)
                {
                    string name = (string)Value(installer, "ServiceName");
                    string key = ServiceController.ServicesKey + "\\" + name;
                    if (uninstall)
                    {
                        ServiceController service = new ServiceController(name);
                        if (service.CanStop)
                        {
                            service.Stop();
                            service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(60));
                        }
                        Registry.LocalMachine.DeleteSubKeyTree(key);
                        Console.WriteLine("Service " + name + " is removed.");
                    }
                    else if (Registry.LocalMachine.OpenSubKey(key) != null)
                    {
                        throw new InvalidOperationException("Service " + name + " is installed already.");
                    }
                    else
                    {
                        using (RegistryKey service = Registry.LocalMachine.CreateSubKey(key))
                        {
                            service.SetValue("ServiceName", name);
                            service.SetValue("ImagePath", "\"" + exe + "\"");
                            service.SetValue("Start", Convert.ToInt32(Value(installer, "StartType")));
                            service.SetValue("DelayedAutoStart", (bool)Value(installer, "DelayedAutoStart") ? 1 : 0);
                        }
                        Console.WriteLine("Service " + name + " is installed.");
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }

        /// <summary>
        /// The framework's ServiceInstallers among the installers of the exe's [RunInstaller(true)]
        /// classes, and of theirs.
        /// </summary>
        private static List<Installer> ServiceInstallers(Assembly assembly)
        {
            List<Installer> found = new List<Installer>();
            Queue<Installer> installers = new Queue<Installer>();
            foreach (Type type in assembly.GetTypes())
            {
                RunInstallerAttribute run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                if (run != null && run.RunInstaller && typeof(Installer).IsAssignableFrom(type))
                {
                    installers.Enqueue((Installer)Activator.CreateInstance(type));
                }
            }
            while (installers.Count > 0)
            {
                Installer installer = installers.Dequeue();
                if (installer.GetType().FullName == "System.ServiceProcess.ServiceInstaller")
                {
                    found.Add(installer);
                }
                foreach (Installer child in installer.Installers)
                {
                    installers.Enqueue(child);
                }
            }
            return found;
        }

        private static object Value(Installer installer, string property)
        {
            return installer.GetType().GetProperty(property).GetValue(installer);
        }
    }
}
