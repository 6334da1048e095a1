using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Utility
{
    /// <summary>
    /// Provides convenient methods for retrieving or manipulating process
    /// states/statuses.
    /// </summary>
    public static class Process
    {
        /// <summary>
        /// Starts a procss.
        /// </summary>
        /// <param name="path">The path to the process.</param>
        /// <exception cref="FileNotFoundException">
        /// Thrown when the file <paramref name="path"/> wasn't found.
        /// </exception>
        public static void StartProcess(string path)
        {
            // If our file actually exists.
            if (File.Exists(path) == true)
            {
                // The path is handed to the shell, so a document opens with its associated program
                // rather than only executables running.
                System.Diagnostics.Process.Start(path);
            }
            else
            {
                throw new FileNotFoundException("The file wasn't found", path);
            }
        }

        /// <summary>
        /// Retrieves debug log path from within the AppData folder.
        /// </summary>
        /// <returns>The path wherein the log is stored at.</returns>
        public static string GetDebugLocation()
        {
            // The name of the log.
            string logName = @"log.txt";

            string appData = Environment.GetFolderPath(
                Environment.SpecialFolder.ApplicationData);

            // GetEntryAssembly returns null when called from unmanaged entry points, which throws
            // NullReferenceException here.
            var customAttributes = Assembly.GetEntryAssembly().
                GetCustomAttributes(typeof(AssemblyTitleAttribute), false);

            // If the entry assembly has no title attribute, fall back to the
            // AppData folder itself.
            if (customAttributes.Length == 0)
            {
                // This and the empty-title case return a folder path without the log file name,
                // while a titled assembly gets a full file path such as AppData\MyApp\log.txt.
                return appData;
            }
            else
            {
                string title = ((AssemblyTitleAttribute)customAttributes[0]).
                    Title;

                // If we have no app title, then there's no need to combine the
                // path because we have nothing to combine with.
                if (title.Length > 0)
                {
                    appData = Path.Combine(Path.Combine(appData, title),
                                                        logName);
                }
            }

            return appData;
        }
    }
}
