// The Google Contacts plug-in loaded once into the phone stand-in, the stand-in service's contacts
// file, and a barrier that waits until the plug-in has handled every event sent before it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using BRIVOLIA.PhoneStandIn;
using Google.GData.Client;
using MyPhonePlugins;

namespace BRIVOLIA.Tests
{
    public static class GoogleEnv
    {
        public const string Section = "Google Contacts Plug-in";
        public const string BaseUrl = "https://contacts.example/#contact/";
        public static readonly Phone Phone;
        public static readonly OAuth2Parameters Tokens = new OAuth2Parameters { ClientId = "id", ClientSecret = "secret", AccessCode = "fixture-code" };
        private static int nextId = 1;

        static GoogleEnv()
        {
            TestEnv.Reset();
            OAuthUtil.GetAccessToken(Tokens);
            Phone = new Phone { Writer = TextWriter.Null };
            Phone.Load(Path.Combine(TestEnv.BinFolder, "GoogleContactsPlugin.dll"));
            Phone.SetStatus(MyPhoneStatus.Ready);
        }

        public static string StorePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Google Contacts stand-in", "contacts.xml"); }
        }

        /// <summary>
        /// Empties the ini and log folder and writes the plug-in's settings: signed in, the recording
        /// browser, and the general settings given as "Key=Value".
        /// </summary>
        public static void Reset(params string[] general)
        {
            TestEnv.Reset();
            TestEnv.Ini.SetValue(Section, "UseDefaultBrowser", "False");
            TestEnv.Ini.SetValue(Section, "CustomBrowser", TestEnv.BrowserScript());
            TestEnv.Ini.SetValue(Section, "OpenContactBaseUrl", BaseUrl);
            TestEnv.Ini.SetValue(Section, "OAuth2Parameters_AccessToken", Tokens.AccessToken);
            TestEnv.Ini.SetValue(Section, "OAuth2Parameters_RefreshToken", Tokens.RefreshToken);
            foreach (string setting in general)
            {
                TestEnv.Ini.SetValue("General", setting.Split('=')[0], setting.Split('=')[1]);
            }
        }

        /// <summary>
        /// Writes the service's contacts, keeping the tokens it issued.
        /// </summary>
        public static void Seed(params XElement[] contacts)
        {
            XElement root = XDocument.Load(StorePath).Root;
            root.Elements("contact").Remove();
            root.Add(contacts);
            root.Save(StorePath);
        }

        public static XElement Contact(string id, string number, string notes = null)
        {
            return new XElement("contact", new XAttribute("id", id), notes == null ? null : new XElement("content", notes), new XElement("phoneNumber", number));
        }

        /// <summary>
        /// The contacts as the service holds them now.
        /// </summary>
        public static List<XElement> Stored()
        {
            for (int tries = 0; ; tries++)
            {
                try
                {
                    return XDocument.Load(StorePath).Root.Elements("contact").ToList();
                }
                catch (IOException) when (tries < 100)
                {
                    System.Threading.Thread.Sleep(20);
                }
            }
        }

        public static string Notes(string id)
        {
            return (string)Stored().Single(c => (string)c.Attribute("id") == id).Element("content");
        }

        public static string NewCallId()
        {
            return (nextId++).ToString();
        }

        /// <summary>
        /// How many contacts the plug-in has opened since the last Reset.
        /// </summary>
        public static int Opened()
        {
            return count("Opening contact in Google");
        }

        /// <summary>
        /// Sends a phone event about the call and waits until the plug-in has handled it: until it has
        /// taken the event under its lock, and then handled an outbound call it ignores after it.
        /// </summary>
        public static void Send(string callId, Action phoneEvent)
        {
            int seen = count("callId='" + callId + "'.");
            phoneEvent();
            TestEnv.WaitFor(() => count("callId='" + callId + "'.") > seen, "the plug-in to take the event");
            string barrier = NewCallId();
            Phone.Dial(barrier, "0");
            TestEnv.WaitFor(() => count("callId='" + barrier + "' is unknown") > 0, "the plug-in to handle the event");
        }

        public static string Log()
        {
            return TestEnv.Log("GoogleContacts.log");
        }

        private static int count(string text)
        {
            return Regex.Matches(Log(), Regex.Escape(text)).Count;
        }
    }
}
