// Stand-in for the EWS managed API (Microsoft.Exchange.WebServices): the Exchange mailbox behind it.
// Each mailbox is one XML file, <folder>/<e-mail address>.xml, that a run seeds and reads back:
//   <mailbox address="anna@contoso.test" password="secret" url="https://mail.contoso.test/EWS/Exchange.asmx"
//            redirect="https://autodiscover.contoso.test/autodiscover/autodiscover.xml">
//     <contact id="AAMkAG+x/y==" givenName="Anna">
//       <phone key="MobilePhone">555 12-34</phone>
//       <body type="Text">first line</body>
//     </contact>
//   </mailbox>
// url is the mailbox's EWS address, which autodiscovery finds; redirect (optional) is the address
// autodiscovery is redirected to first. The folder is $EWS_MAILBOX_FOLDER, else "Exchange mailboxes"
// under ApplicationData.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    internal static class Mailbox
    {
        private static readonly object lockObj = new object();

        public static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("EWS_MAILBOX_FOLDER");
                return String.IsNullOrEmpty(folder)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Exchange mailboxes")
                    : folder;
            }
        }

        /// <summary>
        /// Loads the mailbox file of an address, or returns null when there is none.
        /// </summary>
        public static XDocument Open(string address)
        {
            string path = Path.Combine(Folder, address + ".xml");
            lock (lockObj)
            {
                return File.Exists(path) ? XDocument.Load(path) : null;
            }
        }

        /// <summary>
        /// Throws as the server answers a request whose credentials the mailbox does not accept.
        /// </summary>
        public static void CheckCredentials(XDocument mailbox, WebCredentials credentials)
        {
            if (mailbox == null || credentials == null || (string)mailbox.Root.Attribute("password") != credentials.Password)
            {
                throw new ServiceRequestException("The request failed. The remote server returned an error: (401) Unauthorized.");
            }
        }

        /// <summary>
        /// Runs one request against the mailbox that the service's credentials and URL name, and
        /// writes the file back when the request changed it.
        /// </summary>
        public static T Request<T>(ExchangeService service, bool write, Func<XElement, T> request)
        {
            if (service.Url == null)
            {
                throw new ServiceLocalException("The Url property on the ExchangeService object must be set.");
            }
            lock (lockObj)
            {
                XDocument mailbox = Open(service.Credentials == null ? String.Empty : service.Credentials.UserName);
                CheckCredentials(mailbox, service.Credentials);
                if (!Uri.Equals(new Uri((string)mailbox.Root.Attribute("url")), service.Url))
                {
                    throw new ServiceRequestException("The request failed. The remote server returned an error: (401) Unauthorized.");
                }
                T result = request(mailbox.Root);
                if (write)
                {
                    // written beside and renamed over, so that a reader never sees half a file
                    string file = Path.Combine(Folder, service.Credentials.UserName + ".xml");
                    mailbox.Save(file + ".tmp");
                    File.Replace(file + ".tmp", file, null);
                }
                return result;
            }
        }

        /// <summary>
        /// The stored element of an item, or a not-found error as the server gives.
        /// </summary>
        public static XElement Find(XElement mailbox, ItemId id)
        {
            XElement element = mailbox.Elements("contact").FirstOrDefault(e => id != null && (string)e.Attribute("id") == id.UniqueId);
            if (element == null)
            {
                throw new ServiceResponseException("The specified object was not found in the store.");
            }
            return element;
        }
    }
}
