// Stand-in for the Exact Online service itself: its division, base URL, accounts and person
// contacts, kept in an XML file that a run seeds and reads back. The file is
// $EXACTONLINE_STORE, else <ApplicationData>/Exact Online stand-in/service.xml.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ExactOnline.Client.Models;

namespace ExactOnline.Client.Sdk
{
    [XmlRoot("ExactOnlineService")]
    public class ServiceStore
    {
        private static readonly object fileLock = new object();

        public int Division { get; set; }
        public string EndPoint { get; set; }
        public List<Account> Accounts { get; set; }
        public List<Contact> Contacts { get; set; }

        public ServiceStore()
        {
            this.EndPoint = "https://start.exactonline.com";
            this.Accounts = new List<Account>();
            this.Contacts = new List<Contact>();
        }

        public static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("EXACTONLINE_STORE");
                return String.IsNullOrEmpty(path)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Exact Online stand-in", "service.xml")
                    : path;
            }
        }

        /// <summary>
        /// Reads the file; a missing file is an empty service.
        /// </summary>
        public static ServiceStore Load()
        {
            lock (fileLock)
            {
                if (!File.Exists(FilePath))
                {
                    return new ServiceStore();
                }
                using (FileStream stream = File.OpenRead(FilePath))
                {
                    return (ServiceStore)new XmlSerializer(typeof(ServiceStore)).Deserialize(stream);
                }
            }
        }

        public void Save()
        {
            lock (fileLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                using (FileStream stream = File.Create(FilePath))
                {
                    new XmlSerializer(typeof(ServiceStore)).Serialize(stream, this);
                }
            }
        }

        /// <summary>
        /// The records of one entity type.
        /// </summary>
        internal IList RecordsOf(Type type)
        {
            if (type == typeof(Account))
            {
                return this.Accounts;
            }
            if (type == typeof(Contact))
            {
                return this.Contacts;
            }
            throw new NotSupportedException("The Exact Online stand-in keeps no " + type.Name + " records.");
        }
    }
}
