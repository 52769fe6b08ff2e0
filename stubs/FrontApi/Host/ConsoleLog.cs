// Stand-in iikoFront host: the plug-in log (PluginContext.Log), written to the console.
using System;
using Resto.Front.Api;

namespace Resto.Front.Host
{
    public class ConsoleLog : ILog
    {
        public void Info(string message)
        {
            Write("INFO", message);
        }

        public void Warn(string message)
        {
            Write("WARN", message);
        }

        public void WarnFormat(string format, params object[] args)
        {
            Write("WARN", string.Format(format, args));
        }

        public void Error(string message)
        {
            Write("ERROR", message);
        }

        private static void Write(string level, string message)
        {
            Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {level,-5} {message}");
        }
    }
}
