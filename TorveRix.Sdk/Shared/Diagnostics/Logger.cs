/*
 * Formats log entries and hands them to an ILoggerProvider. Each severity method passes a
 * one-letter level to LogEntry. LogEntry stamps the line with the time from the injected IClock
 * and writes it as a single line.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using TorveRix.Sdk.Shared.Date;

namespace TorveRix.Sdk.Shared.Diagnostics {
    internal class Logger : ILogger {
        private readonly ILoggerProvider _loggerProvider;
        private readonly IClock _clock;

        public Logger(ILoggerProvider loggerProvider, IClock clock) {
            _loggerProvider = loggerProvider;
            _clock = clock;
        }

        public void Debug(string tag, string message) {
            LogEntry("D", tag, message);
        }

        public void Error(string tag, string message) {
            LogEntry("E", tag, message);
        }

        public void Info(string tag, string message) {
            LogEntry("I", tag, message);
        }

        public void Verbose(string tag, string message) {
            LogEntry("V", tag, message);
        }

        public void Warn(string tag, string message) {
            LogEntry("W", tag, message);
        }

        /// <summary>
        /// Builds a line of timestamp, level letter, bracketed tag and message, separated by
        /// spaces.
        /// </summary>
        protected void LogEntry(string level, string tag, string message) {
            // Gives a two-digit year, 24-hour time and up to three fractional-second digits with
            // trailing zeros dropped. InvariantCulture keeps the separators the same whatever the
            // machine's locale.
            string now = String.Format(CultureInfo.InvariantCulture, "{0:yy.MM.dd HH:mm:ss.FFF}", _clock.Now());
            string text = String.Format(CultureInfo.InvariantCulture, "{0} {1} [{2}] {3}", now, level, tag, message);
            _loggerProvider.WriteLine(text);
        }
    }
}
