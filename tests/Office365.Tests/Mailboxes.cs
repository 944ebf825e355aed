// Seeds and reads back the Exchange stand-in's mailbox files (stubs/ExchangeWebServices/Mailbox.cs),
// and drives the windows that the plug-in opens on its worker threads.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace BRIVOLIA.Tests
{
    public static class Mailboxes
    {
        /// <summary>
        /// The default Seed writes this mailbox, and Office365Tests writes these same credentials
        /// into its ini section.
        /// </summary>
        public const string Address = "anna@contoso.test";
        public const string Password = "s3cret";

        /// <summary>
        /// Creates the folder on every call so that Seed's Save works on a fresh profile; the file
        /// name is the address plus ".xml".
        /// </summary>
        private static string path(string address)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Exchange mailboxes");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, address + ".xml");
        }

        /// <summary>
        /// The given name is derived from the id, the number goes under the MobilePhone key, and
        /// the body defaults to an empty plain-text one.
        /// </summary>
        public static XElement Contact(string id, string number, string bodyType = "Text", string body = "")
        {
            return new XElement("contact", new XAttribute("id", id), new XAttribute("givenName", "Name of " + id),
                new XElement("phone", new XAttribute("key", "MobilePhone"), number),
                new XElement("body", new XAttribute("type", bodyType), body));
        }

        /// <summary>
        /// Replaces the whole file. A null redirect adds nothing, because XElement skips null
        /// content.
        /// </summary>
        public static void Seed(string address, string url, string redirect, params XElement[] contacts)
        {
            new XElement("mailbox", new XAttribute("address", address), new XAttribute("password", Password),
                new XAttribute("url", url), redirect == null ? null : new XAttribute("redirect", redirect), contacts).Save(path(address));
        }

        public static void Seed(params XElement[] contacts)
        {
            Seed(Address, "https://mail.contoso.test/EWS/Exchange.asmx", "https://autodiscover.contoso.test/autodiscover/autodiscover.xml", contacts);
        }

        /// <summary>
        /// The stored contacts, read again while the stand-in is writing the file.
        /// </summary>
        public static XElement[] Contacts()
        {
            // Retries a failed load up to 20 times, 50 ms apart; the twenty-first failure escapes
            // because the filter turns false. Any exception is caught, since a half-written file
            // can fail parsing as well as opening.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return XDocument.Load(path(Address)).Root.Elements("contact").ToArray();
                }
                catch (Exception) when (attempt < 20)
                {
                    Thread.Sleep(50);
                }
            }
        }

        public static string Body(string id)
        {
            // Single throws when the id is absent or duplicated.
            return Contacts().Single(c => (string)c.Attribute("id") == id).Element("body").Value;
        }

        /// <summary>
        /// Waits for an open form of the given type name, shown by any thread.
        /// </summary>
        public static Form WaitForForm(string typeName)
        {
            Form form = null;
            TestEnv.WaitFor(() =>
            {
                try
                {
                    // Reading Application.OpenForms while another thread opens or closes a form
                    // can throw; that attempt is dropped and the poll runs again. Only visible
                    // forms count, so one being closed is not returned.
                    form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
                }
                catch (InvalidOperationException)
                {
                }
                return form != null;
            }, typeName);
            return form;
        }

        public static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Closes the message box that is open and returns its text.
        /// </summary>
        public static string CloseMessageBox()
        {
            Form box = WaitForForm("MessageBoxForm");
            // Takes the text from a private msgbox_text field when the box type has one, otherwise
            // from the window caption.
            FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            string message = text == null ? box.Text : (string)text.GetValue(box);
            // Close is queued to the box's own thread with BeginInvoke; waiting until it is hidden
            // keeps the next WaitForForm from finding the same box.
            box.BeginInvoke(new MethodInvoker(box.Close));
            TestEnv.WaitFor(() => !box.Visible, "message box closed");
            return message;
        }
    }
}
