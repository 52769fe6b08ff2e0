/*
 * Output sink that receives each finished log line from Logger.
 */
namespace TorveRix.Sdk.Shared.Diagnostics {
    internal interface ILoggerProvider {
        void WriteLine(string message);
        void WriteLine(string format, params object[] args);
    }
}
