/*
 * Logging contract with one method per severity, each taking a tag and a message. Logger
 * implements it.
 */
namespace TorveRix.Sdk.Shared.Diagnostics {
    internal interface ILogger {
        void Debug(string tag, string message);
        void Error(string tag, string message);
        void Info(string tag, string message);
        void Verbose(string tag, string message);
        void Warn(string tag, string message);
    }
}
