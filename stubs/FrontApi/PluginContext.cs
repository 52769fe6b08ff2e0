// Stand-in for the iikoFront host API (Resto.Front.Api): the plug-in's context, which the host sets up before it creates the plug-in.
using System;

namespace Resto.Front.Api
{
    public static class PluginContext
    {
        private static Action<string> shutdown;

        public static ILog Log { get; private set; }

        public static IOperationService Operations { get; private set; }

        /// <summary>
        /// Called by the host before it creates the plug-in; <paramref name="onShutdown"/> is how the host learns that the plug-in asked to be shut down.
        /// </summary>
        public static void Initialize(ILog log, IOperationService operations, Action<string> onShutdown)
        {
            Log = log;
            Operations = operations;
            shutdown = onShutdown;
        }

        public static void Shutdown(string reason)
        {
            Log.Info("Plug-in shut down: " + reason);
            shutdown?.Invoke(reason);
        }
    }
}
