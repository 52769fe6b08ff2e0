/*
 * Appends a record of each JSON GET or POST request or response to a log file in the current
 * user's profile folder. LogJsonPost and LogJsonGet differ only in the verb they write. Each call
 * opens the file, appends one entry and a separator line, then closes it, so no handle is kept
 * between calls. Any exception inside the write is caught and dropped, so a failed log write never
 * reaches the caller.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api
{
    public class ApiTransactionLogger
    {
        private const string LogFileName = "WindowsSDK_JSON.log";

        /// <summary>
        /// Rebuilt on each access from the user profile folder, the platform separator and the
        /// fixed file name.
        /// </summary>
        private static string LogFilePath =>
            $"{System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile)}{Path.DirectorySeparatorChar}{LogFileName}";

        public static void LogJsonPost(string url, string path, object data, bool isResponse)
        {
            // A null path is written as an empty string.
            path = string.IsNullOrEmpty(path) ? string.Empty : path;

            try
            {
                // Creates an empty file when none exists; the using block closes it at once so the
                // append stream below can open it.
                if (!File.Exists(LogFilePath))
                {
                    using (File.Create(LogFilePath))
                    {
                    }
                }

                using (var fs = new FileStream(LogFilePath, FileMode.Append, FileAccess.Write))
                {
                    var sw = new StreamWriter(fs);

                    // "REQUEST " has a trailing space so both labels are eight characters wide.
                    // The body is the data object serialized by Newtonsoft.Json with default
                    // settings, and the timestamp is local time in the current culture's format.
                    sw.WriteLine(
                        $@"{DateTime.Now} POST {(isResponse ? "RESPONSE" : "REQUEST ")} URL: {url}{System.Environment.NewLine} PATH: {path}{System.Environment.NewLine} BODY: {JsonConvert.SerializeObject(data)}");
                    sw.WriteLine(
                        "--------------------------------------------------------------------------------------------------------------------------------------------------------------------------\r\n");
                    sw.Close();
                }
            }
            catch
            {
            }
        }

        public static void LogJsonGet(string url, string path, object data, bool isResponse)
        {
            path = string.IsNullOrEmpty(path) ? string.Empty : path;

            try
            {
                if (!File.Exists(LogFilePath))
                {
                    using (File.Create(LogFilePath))
                    {
                    }
                }

                using (var fs = new FileStream(LogFilePath, FileMode.Append, FileAccess.Write))
                {
                    var sw = new StreamWriter(fs);

                    // Same entry layout as LogJsonPost, with GET as the verb.
                    sw.WriteLine(
                        $@"{DateTime.Now} GET {(isResponse ? "RESPONSE" : "REQUEST ")} URL: {url}{System.Environment.NewLine} PATH: {path}{System.Environment.NewLine} BODY: {JsonConvert.SerializeObject(data)}");
                    sw.WriteLine(
                        "--------------------------------------------------------------------------------------------------------------------------------------------------------------------------\r\n");
                    sw.Close();
                }
            }
            catch
            {
            }
        }
    }
}
