// Stand-in for the Google Contacts service and Google's OAuth 2.0 token endpoint, which the Google
// Data API client talks to. Contacts, issued tokens and redeemed authorization codes live in one XML
// file that a run seeds: $GOOGLE_CONTACTS_FILE, else <ApplicationData>/Google Contacts stand-in/contacts.xml.
//   <contacts>
//     <contact id="c1"><content>notes</content><phoneNumber rel="..." primary="true">+44 20 7946 0001</phoneNumber></contact>
//   </contacts>
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml.Linq;

namespace Google.GData.Client
{
    internal static class LocalService
    {
        /// <summary>
        /// What the service puts before a contact's id to make the entry's Id.
        /// </summary>
        internal const string ContactIdBase = "https://www.google.com/m8/feeds/contacts/default/base/";

        internal static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GOOGLE_CONTACTS_FILE");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Google Contacts stand-in"), "contacts.xml");
                }
                return path;
            }
        }

        /// <summary>
        /// Runs the work on the service's data while holding the file, waiting at most timeoutMs for
        /// another process to let it go; saves the data afterwards when save is set.
        /// </summary>
        internal static T Use<T>(int timeoutMs, bool save, Func<XElement, T> work)
        {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            DateTime until = DateTime.Now.AddMilliseconds(timeoutMs);
            FileStream stream = null;
            while (stream == null)
            {
                try
                {
                    stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException)
                {
                    if (DateTime.Now > until)
                    {
                        throw new WebException("The operation has timed out", WebExceptionStatus.Timeout);
                    }
                    Thread.Sleep(20);
                }
            }
            using (stream)
            {
                XElement root = stream.Length == 0 ? new XElement("contacts") : XDocument.Load(stream).Root;
                T result = work(root);
                if (save)
                {
                    stream.SetLength(0);
                    root.Save(stream);
                }
                return result;
            }
        }

        /// <summary>
        /// Refuses a request whose access token the token endpoint never issued, as the service answers
        /// 401.
        /// </summary>
        internal static void Authorize(XElement root, OAuth2Parameters parameters)
        {
            string token = parameters == null ? null : parameters.AccessToken;
            foreach (XElement issued in root.Elements("token"))
            {
                if (!string.IsNullOrEmpty(token) && (string)issued.Attribute("access") == token)
                {
                    return;
                }
            }
            throw Error(401, "Unauthorized", "The request carries no access token that was issued.");
        }

        internal static WebException Error(int status, string reason, string body)
        {
            return new WebException(
                string.Format("The remote server returned an error: ({0}) {1}. {2}", status, reason, body),
                WebExceptionStatus.ProtocolError);
        }

        internal static string NewToken(int bytes)
        {
            byte[] data = new byte[bytes];
            using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(data);
            }
            return BitConverter.ToString(data).Replace("-", "").ToLowerInvariant();
        }
    }
}
