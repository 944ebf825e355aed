using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.IO;

namespace SOLLAVEX.CRM
{
	/// <summary>
	/// Implements an API for handling .ini configuration files.
	/// </summary>
	public class ConfigurationManager
	{
		#region Attributes

        private string folderName;
	    private string filePath;
        private TripleDesCrypter crypter;

		#endregion

        #region Kernel32 methods

		/// <summary>
		/// Gets a string from the configuration file.
		/// </summary>
		[DllImport("Kernel32", CharSet=CharSet.Auto)]
        private static extern int GetPrivateProfileString(
            [MarshalAs(UnmanagedType.LPTStr)]string section,
			[MarshalAs(UnmanagedType.LPTStr)] string key,
			[MarshalAs(UnmanagedType.LPTStr)] string defStr, 
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder retValue, 
            int nMaxSise, 
            [MarshalAs(UnmanagedType.LPTStr)] string filePath
        );

		/// <summary>
		/// Sets a string in the configuration file.
		/// </summary>
		[DllImport("Kernel32", CharSet=CharSet.Auto)]
        private static extern int WritePrivateProfileString(
            [MarshalAs(UnmanagedType.LPTStr)] string section,
			[MarshalAs(UnmanagedType.LPTStr)] string key,
			[MarshalAs(UnmanagedType.LPTStr)] string strValue, 
            [MarshalAs(UnmanagedType.LPTStr)] string filePath
        );
		#endregion

		#region Private methods

		/// <summary>
		/// Gets a string from the configuration file.
		/// </summary>
		private static string getString(string filePath, string section, string key, string defaultValue)
		{
			StringBuilder sb = new StringBuilder(1024);
			GetPrivateProfileString(section, key, defaultValue, sb, sb.Capacity, filePath);
			return sb.ToString();
		}

		/// <summary>
		/// Sets a string in the configuration file.
		/// </summary>
        private static void setString(string filePath, string section, string key, string value)
        {
            if (WritePrivateProfileString(section, key, value, filePath) == 0)
            {
                throw new UnauthorizedAccessException(
                    string.Format(
                        LocalizedResourceManager.GetString("BRIVOLIA CRM Integration", "ConfigurationManager.Error.AccessDenied"),
                        filePath
                    )
                );
            }
        }

        /// <summary>
        /// Initializes the instance.
        /// </summary>
        /// <param name="folderName">A name of a folder containing the configuration file.</param>
        /// <param name="fileName">A name of the configuration file.</param>
        private void initialize(string folderName, string fileName)
        {
            this.folderName = folderName;
            this.filePath = Path.Combine(folderName, fileName);
            this.crypter = new TripleDesCrypter(new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18 });
        }

		#endregion

		#region Public methods

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="folderName">A name of a folder containing the configuration file.</param>
		/// <param name="fileName">A name of the configuration file.</param>
        public ConfigurationManager(string folderName, string fileName)
		{
            this.initialize(folderName, fileName);
		}

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        public ConfigurationManager(string fileName)
        {
            this.initialize(
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BRIVOLIA CRM Integration"),
                fileName
            );
        }

		/// <summary>
		/// Gets a value from the configuration file.
		/// </summary>
		/// <param name="section">The section containing the value.</param>
		/// <param name="key">The name associated with the value.</param>
		/// <param name="defaultValue">The default value to be returned if no value has been found.</param>
        public string GetValue(string section, string key, string defaultValue)
        {
            return ConfigurationManager.getString(this.filePath, section, key, defaultValue);
        }

        /// <summary>
        /// Gets a value from the configuration file. The value is assumed to be stored enrypted.
        /// </summary>
        /// <param name="section">The section containing the value.</param>
        /// <param name="key">The name associated with the value.</param>
        /// <param name="defaultValue">The default value to be returned if no value has been found.</param>
        public string GetCryptedValue(string section, string key, string defaultValue)
        {
            string value = ConfigurationManager.getString(this.filePath, section, key, defaultValue);
            if (value == defaultValue)
            {
                return value;
            }
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser));
            }
            catch (CryptographicException)
            {
                // a value stored before values were protected for the user
                return this.crypter.Decrypt(value);
            }
        }

		/// <summary>
		/// Sets a value in the configuration file.
		/// </summary>
		/// <param name="section">The section containing the value.</param>
		/// <param name="key">The name associated with the value.</param>
		/// <param name="value">The value to store into the configuration file.</param>
        public void SetValue(string section, string key, string value)
        {
            if (!Directory.Exists(this.folderName))
            {
                Directory.CreateDirectory(this.folderName);
            }
            ConfigurationManager.setString(this.filePath, section, key, value);
        }

        /// <summary>
        /// Sets a value in the configuration file. The value is encrypted for the current user before storing it.
        /// </summary>
        /// <param name="section">The section containing the value.</param>
        /// <param name="key">The name associated with the value.</param>
        /// <param name="value">The value to store into the configuration file.</param>
        public void SetCryptedValue(string section, string key, string value)
        {
            if (!Directory.Exists(this.folderName))
            {
                Directory.CreateDirectory(this.folderName);
            }
            ConfigurationManager.setString(this.filePath, section, key,
                Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value ?? string.Empty), null, DataProtectionScope.CurrentUser)));
        }

        /// <summary>
        /// Gets the path of the configuration file referenced by this instance.
        /// </summary>
        public string FilePath
        {
            get { return this.filePath; }
        }

		#endregion
	}
}
