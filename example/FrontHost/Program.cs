using System;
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
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
            {
                key.SetValue("ProductName", "Windows 10 Pro");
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
