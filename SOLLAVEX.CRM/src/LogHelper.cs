using System;
using System.IO;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Appends timestamped lines to the plug-ins' log files.
    /// </summary>
    public static class LogHelper
    {
        private static readonly object lockObj = new object();

        /// <summary>
        /// Appends a line to the file in the folder "BRIVOLIA CRM Integration" under the given special folder.
        /// </summary>
        public static void Log(Environment.SpecialFolder folder, string fileName, string message)
        {
            try
            {
                string folderName = Path.Combine(Environment.GetFolderPath(folder), "BRIVOLIA CRM Integration");
                lock (lockObj)
                {
                    Directory.CreateDirectory(folderName);
                    File.AppendAllText(
                        Path.Combine(folderName, fileName),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " - " + message + Environment.NewLine
                    );
                }
            }
            catch (Exception)
            {
                // logging must never break a call
            }
        }
    }
}
