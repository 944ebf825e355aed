// Helpers shared by the test assemblies: the ini and log folder under ApplicationData (pointed at a
// temporary folder by the test command through XDG_CONFIG_HOME), a browser script that records
// the URLs it is given, and polling for what happens on the plug-ins' worker threads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using SOLLAVEX.CRM;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BRIVOLIA.Tests
{
    public static class TestEnv
    {
        public static string Folder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BRIVOLIA CRM Integration"); }
        }

        public static string BinFolder
        {
            get { return Path.GetDirectoryName(typeof(TestEnv).Assembly.Location); }
        }

        public static ConfigurationManager Ini
        {
            get { return new ConfigurationManager("3CXCRM.ini"); }
        }

        public static string UrlsFile
        {
            get { return Path.Combine(Folder, "opened-urls.txt"); }
        }

        /// <summary>
        /// Empties the settings and log folder.
        /// </summary>
        public static void Reset()
        {
            Directory.CreateDirectory(Folder);
            foreach (string file in Directory.GetFiles(Folder))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Writes a script that appends each URL it is given to UrlsFile, and returns its path.
        /// </summary>
        public static string BrowserScript()
        {
            Directory.CreateDirectory(Folder);
            string path = Path.Combine(Folder, "browser.sh");
            File.WriteAllText(path, "#!/bin/sh\necho \"$1\" >> '" + UrlsFile + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x '" + path + "'").WaitForExit();
            return path;
        }

        public static List<string> OpenedUrls()
        {
            return File.Exists(UrlsFile) ? File.ReadAllLines(UrlsFile).ToList() : new List<string>();
        }

        public static string Log(string fileName)
        {
            string path = Path.Combine(Folder, fileName);
            if (!File.Exists(path))
            {
                return string.Empty;
            }
            // shared for writing, so that the plug-in's LogHelper can go on appending meanwhile
            using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Polls until the log file holds the text.
        /// </summary>
        public static void WaitForLog(string fileName, string text)
        {
            WaitFor(() => Log(fileName).Contains(text), fileName + " to say " + text);
        }

        /// <summary>
        /// Polls until the condition holds, or fails the test after the timeout.
        /// </summary>
        public static void WaitFor(Func<bool> condition, string what, int timeoutMs = 10000)
        {
            DateTime until = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > until)
                {
                    throw new TimeoutException("Timed out waiting for " + what);
                }
                Thread.Sleep(50);
            }
        }
    }
}
