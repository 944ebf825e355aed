using System.IO;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Looks up the user interface's texts in the strings file shipped in the phone's folder.
    /// </summary>
    public static class LocalizedResourceManager
    {
        private const string StringsFileName = "Strings.ini";

        private static string startupPath = Path.GetDirectoryName(typeof(LocalizedResourceManager).Assembly.Location);
        private static ConfigurationManager strings = new ConfigurationManager(startupPath, StringsFileName);

        /// <summary>
        /// The folder holding the strings file; defaults to this assembly's folder.
        /// </summary>
        public static string StartupPath
        {
            get { return startupPath; }
            set
            {
                startupPath = value;
                strings = new ConfigurationManager(value, StringsFileName);
            }
        }

        /// <summary>
        /// Gets the text of a key in a section; a missing key gives the key itself.
        /// </summary>
        public static string GetString(string section, string key)
        {
            return strings.GetValue(section, key, key);
        }
    }
}
