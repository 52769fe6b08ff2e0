/*
 * Sends log lines to System.Diagnostics.Debug output. Those calls are compiled in only when the
 * calling build defines the DEBUG symbol.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Shared.Diagnostics {
    [ExcludeFromCodeCoverage]
    internal class LoggerProviderSystemDiagnostics : ILoggerProvider {
        public void WriteLine(string message) {
            Debug.WriteLine(message);
        }

        public void WriteLine(string format, params object[] args) {
            Debug.WriteLine(format, args);
        }
    }
}
