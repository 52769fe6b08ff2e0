using System;
using System.IO;
using Microsoft.Win32;
using Resto.Front.Api;
using Resto.Front.Api.TorveRixPlugin;
using Resto.Front.Host;

namespace FrontHost
{
    /// <summary>
    /// Loads the TorveRix payment plug-in the way the iikoFront host does.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            // Type.GetType("Mono.Runtime") is non-null only when running under Mono.
            if (Type.GetType("Mono.Runtime") != null)
            {
                // Mono has no Windows registry: the host keeps one of its own beside it, with the product name the plug-in asks for
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry"));
                // The variable above is set before this first Registry call, so the key is written
                // into that folder.
                using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                {
                    key.SetValue("ProductName", "Windows 10 Pro");
                }
            }

            var pluginType = typeof(TorveRixPlugin);
            var log = new ConsoleLog();
            var shutDown = false;
            PluginContext.Initialize(log, new OperationService(pluginType), reason => shutDown = true);

            log.Info("Host: loading " + pluginType.FullName);
            var plugin = (IDisposable)Activator.CreateInstance(pluginType);
            log.Info(shutDown ? "Host: the plug-in shut down; unloading it" : "Host: plug-in loaded");
            plugin.Dispose();
        }
    }
}
