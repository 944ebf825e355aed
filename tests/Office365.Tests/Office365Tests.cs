/*
 * Drives the Office 365 plug-in through the phone object: the plug-in is loaded and logged in once
 * for the whole run, and each test's constructor then rewrites the ini settings and reseeds the
 * mailbox file. ring gives every call a new id and waits for the plug-in's arrival line, so each
 * later wait on the log, the opened-URL list or the mailbox file sees effects of that call. The
 * tests cover login, finding a contact by number, creating one from the name dialog, call notes in
 * the contact body, the autodiscover fallback and the settings page.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using BRIVOLIA.PhoneStandIn;
using MyPhonePlugins;
using SOLLAVEX.CRM;
using Xunit;

namespace BRIVOLIA.Tests
{
    public class Office365Tests
    {
        private const string Section = "Office365 Plug-in";
        /// <summary>
        /// Contact links are this prefix followed by the URL-encoded contact id.
        /// </summary>
        private const string Url = "https://outlook.office365.com/owa/?ItemID=";
        private static readonly Phone phone = new Phone { Writer = TextWriter.Null };
        /// <summary>
        /// Static fields initialize in textual order, so phone exists before load uses it; startLog
        /// keeps the log of the first login, which each test's setUp later clears.
        /// </summary>
        private static readonly string startLog = load();
        /// <summary>
        /// Static, so call ids never repeat within a run, even across tests.
        /// </summary>
        private static int nextCallId = 1;

        /// <summary>
        /// Loads the plug-in once, as the phone does, and keeps the log of its start.
        /// </summary>
        private static string load()
        {
            // Settings and mailbox must exist before the plug-in loads, since it logs in at start;
            // the wait matches the log's own spelling of "succeded".
            setUp();
            phone.Load(Path.Combine(TestEnv.BinFolder, "Office365Plugin.dll"));
            phone.SetStatus(MyPhoneStatus.Ready);
            TestEnv.WaitFor(() => TestEnv.Log("Office365.log").Contains("Login succeded"), "login at start");
            return TestEnv.Log("Office365.log");
        }

        private static void setUp()
        {
            TestEnv.Reset();
            ConfigurationManager ini = TestEnv.Ini;
            ini.SetValue(Section, "Email", Mailboxes.Address);
            // The password is stored encrypted, as the settings page also stores it.
            ini.SetCryptedValue(Section, "Password", Mailboxes.Password);
            ini.SetValue(Section, "UseDefaultBrowser", "False");
            ini.SetValue(Section, "CustomBrowser", TestEnv.BrowserScript());
            // The seeded number holds a space and a dash, while calls ring as plain digits.
            Mailboxes.Seed(Mailboxes.Contact("AAMkAG+x/y==", "555 12-34", "Text", "met at fair\n\nlikes tea"));
        }

        /// <summary>
        /// xUnit creates an instance per test, so each test starts from these settings and this
        /// single contact.
        /// </summary>
        public Office365Tests()
        {
            setUp();
        }

        private static string ring(string number)
        {
            // Waiting for the exact arrival line with this id keeps a line from an earlier call
            // from satisfying the wait.
            string id = (nextCallId++).ToString();
            phone.Ring(id, number, null);
            TestEnv.WaitForLog("Office365.log", "Call arrived - contactNumber='" + number + "' - callType='Inbound' - callId='" + id + "'.");
            return id;
        }


        /// <summary>
        /// Counts occurrences by removing them all and dividing the length lost by the text's
        /// length; two "Login succeded" lines of 14 characters shorten the log by 28, and 28 / 14 =
        /// 2.
        /// </summary>
        private static int count(string text)
        {
            string log = TestEnv.Log("Office365.log");
            return (log.Length - log.Replace(text, "").Length) / text.Length;
        }

        [Fact]
        public void LogsInAtStartAndAgainWhenTheLoginSettingsChange()
        {
            Assert.Contains("Login succeded for user 'anna@contoso.test'.", startLog);

            // A wrong password changes the login settings, so the next call logs in again and
            // fails with 401 before anything opens.
            TestEnv.Ini.SetCryptedValue(Section, "Password", "wrong");
            ring("5551234");
            TestEnv.WaitForLog("Office365.log", "An error occurred processing an inbound call from 5551234: The request failed. The remote server returned an error: (401) Unauthorized.");
            Assert.Contains("Error loading configuration: The request failed. The remote server returned an error: (401) Unauthorized.", TestEnv.Log("Office365.log"));
            Assert.Empty(TestEnv.OpenedUrls());

            // Restoring the password logs in once more, and changing only ConnectionTimeout logs
            // in again; setUp cleared the start-up login, hence exactly two.
            TestEnv.Ini.SetCryptedValue(Section, "Password", Mailboxes.Password);
            ring("5551234");
            TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count == 1, "contact opened");
            TestEnv.Ini.SetValue(Section, "ConnectionTimeout", "45");
            ring("5551234");
            TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count == 2, "contact opened again");
            Assert.Equal(2, count("Login succeded"));
        }

        [Fact]
        public void RingOpensTheContactFoundByTheTwoDigitPass()
        {
            ring("5551234");
            TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count == 1, "contact opened");
            // The stored "555 12-34" matches the rung "5551234", and the id's '+', '/' and '='
            // appear percent-encoded in lowercase.
            Assert.Equal(Url + "AAMkAG%2bx%2fy%3d%3d", TestEnv.OpenedUrls()[0]);
        }

        [Fact]
        public void UnknownCallerIsCreatedFromTheNameDialogOrNotOnCancel()
        {
            // No contact holds this number, so the plug-in asks for a name in a dialog on its own
            // thread.
            ring("5559876");
            Form dialog = Mailboxes.WaitForForm("EnterContactNameForm");
            Button create = (Button)Mailboxes.Find(dialog, "createContactButton");
            // The click runs on the dialog's thread; with no name entered the plug-in shows a
            // message box and keeps the dialog open.
            dialog.BeginInvoke(new MethodInvoker(create.PerformClick));
            Assert.Equal("Enter the name of the contact.", Mailboxes.CloseMessageBox());
            Assert.True(dialog.Visible);
            // Invoke waits until the name is set, so the next click sees it.
            dialog.Invoke(new MethodInvoker(() => Mailboxes.Find(dialog, "txtContactName").Text = "Dora Diaz"));
            dialog.BeginInvoke(new MethodInvoker(create.PerformClick));
            TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count == 1, "new contact opened");

            // The created contact is appended last; the rung number is stored under BusinessPhone
            // and its link uses the UrlEncode form of the new id.
            XElement created = Mailboxes.Contacts().Last();
            Assert.Equal("Dora Diaz", (string)created.Attribute("givenName"));
            Assert.Equal("5559876", created.Elements("phone").Single(p => (string)p.Attribute("key") == "BusinessPhone").Value);
            Assert.Equal(Url + System.Web.HttpUtility.UrlEncode((string)created.Attribute("id")), TestEnv.OpenedUrls()[0]);

            ring("5550000");
            dialog = Mailboxes.WaitForForm("EnterContactNameForm");
            Button cancel = (Button)Mailboxes.Find(dialog, "cancelButton");
            dialog.BeginInvoke(new MethodInvoker(cancel.PerformClick));
            TestEnv.WaitForLog("Office365.log", "An error occurred processing an inbound call from 5550000: No Office 365 contact was found for this phone number.");
            // Two contacts: the seeded one and the one just created, so Cancel created nothing.
            Assert.Equal(2, Mailboxes.Contacts().Length);
        }

        [Fact]
        public void EndedCallsAreNotedOnTheContact()
        {
            // A connected call that ends is noted as an inbound call; the next one ends
            // unconnected and is noted as missed.
            string answered = ring("5551234");
            phone.Connect(answered);
            TestEnv.WaitForLog("Office365.log", "Call connected - callType='Inbound'");
            phone.End(answered);
            TestEnv.WaitFor(() => Mailboxes.Body("AAMkAG+x/y==").Contains("Inbound call"), "inbound note");
            string missed = ring("5551234");
            TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count == 2, "contact opened again");
            phone.End(missed);
            TestEnv.WaitFor(() => Mailboxes.Body("AAMkAG+x/y==").Contains("Missed"), "missed note");

            // The plug-in logs outbound calls that it asked the phone to make.
            FieldInfo instance = typeof(Office365Plugin).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
            // MakeCall is non-public, so reflection calls it on the plug-in object held in the
            // static instance field.
            typeof(AbsCallNotifier).GetMethod("MakeCall", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(instance.GetValue(null), new object[] { new ContactInfo("AAMkAG+x/y==", "555 12-34", ContactTypes.Unknown) });
            string dialled = null;
            // The phone dials the digits only, and the second space-separated word of its output
            // line is the new call's id.
            TestEnv.WaitFor(() => (dialled = phone.Output.LastOrDefault(l => l.EndsWith(" out 5551234 Dialing"))) != null, "outbound call");
            string outbound = dialled.Split(' ')[1];
            TestEnv.WaitForLog("Office365.log", "Outbound Call added to table.");
            phone.Connect(outbound);
            TestEnv.WaitForLog("Office365.log", "Call connected - callType='Outbound'");
            phone.End(outbound);
            TestEnv.WaitFor(() => Mailboxes.Body("AAMkAG+x/y==").Contains("Outbound call"), "outbound note");

            // The text body becomes HTML: the blank line between the two seeded lines collapses
            // into one <br/>, each note is followed by <br/>, and only the outbound note ends in
            // minutes.
            Assert.Matches("^<html><body>met at fair<br/>likes tea<br/>Inbound call from 5551234 at [^<]+<br/>Missed inbound call from 5551234 at " +
                "[^<]+<br/>Outbound call to 555 12-34 at [^<]+ minutes</body></html>$", Mailboxes.Body("AAMkAG+x/y=="));
        }

        [Theory]
        [InlineData("HTML", "<html><body><p>vip</p></body></html>", "<p>vip</p><br/>")]
        [InlineData("Text", "", "")]
        public void NoteGoesBeforeTheHtmlEndOrIsTheWholeEmptyBody(string bodyType, string body, string before)
        {
            // An HTML body keeps its content and the note goes before </body> after a <br/>; an
            // empty text body becomes just the note wrapped in html and body tags.
            Mailboxes.Seed(Mailboxes.Contact("AAMkAQ==", "5551234", bodyType, body));
            string call = ring("5551234");
            phone.End(call);
            // Waits until the body differs from the seeded one, meaning the note has been written.
            TestEnv.WaitFor(() => Mailboxes.Body("AAMkAQ==") != body, "note stored");
            Assert.Matches("^<html><body>" + before + "Missed inbound call from 5551234 at [^<]+ minutes</body></html>$", Mailboxes.Body("AAMkAQ=="));
        }

        [Fact]
        public void FourDigitPassWinsAndLooseCandidatesAreRejected()
        {
            // Of the three candidates the rung number must open "plain", written "+1 (555) 1234",
            // and neither "spaced" nor "decoy".
            Mailboxes.Seed(Mailboxes.Contact("decoy", "9934"), Mailboxes.Contact("spaced", "555 12-34"), Mailboxes.Contact("plain", "+1 (555) 1234"));
            ring("5551234");
            TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count == 1, "contact opened");
            Assert.Equal(Url + "plain", TestEnv.OpenedUrls()[0]);

            // With creation off, an unmatched number shows no dialog: the inbound handling and the
            // end-of-call note each log an error, and nothing more opens.
            GeneralConfiguration.CreateContactIfNotFound = false;
            Mailboxes.Seed(Mailboxes.Contact("decoy", "9934"));
            string call = ring("5551234");
            phone.End(call);
            TestEnv.WaitForLog("Office365.log", "Error storing call information: contact with phone number '5551234' could not be found.");
            Assert.Contains("An error occurred processing an inbound call from 5551234: No Office 365 contact was found for this phone number.", TestEnv.Log("Office365.log"));
            Assert.Single(TestEnv.OpenedUrls());
        }

        [Fact]
        public void RefusedAutodiscoverRedirectFallsBackToTheDefaultUrl()
        {
            // The redirect uses plain http, which autodiscover refuses; the plug-in then uses the
            // default URL, which is the one this mailbox was given.
            Mailboxes.Seed("carl@fabrikam.test", "https://outlook.office365.com/EWS/Exchange.asmx", "http://autodiscover.fabrikam.test/autodiscover/autodiscover.xml",
                Mailboxes.Contact("carls", "5551234"));
            TestEnv.Ini.SetValue(Section, "Email", "carl@fabrikam.test");
            ring("5551234");
            TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count == 1, "contact opened");
            Assert.Equal(Url + "carls", TestEnv.OpenedUrls()[0]);
            Assert.Contains("Autodiscovery error - using default Office365 URL: Autodiscover blocked a potentially insecure redirection to http://", TestEnv.Log("Office365.log"));
        }

        [Fact]
        public void SettingsPageShowsAndStoresTheSettingsAndRefusesABadBrowser()
        {
            // The form is never shown; the page's controls already hold the ini values.
            ConfigurationForm form = new ConfigurationForm(Path.Combine(TestEnv.BinFolder, "Office365Plugin.dll"));
            Control page = form.PluginPage;
            Assert.Equal("Office365", form.PluginPage.GetPluginName());
            Assert.Equal(Mailboxes.Address, Mailboxes.Find(page, "txtEmail").Text);
            Assert.Equal(Mailboxes.Password, Mailboxes.Find(page, "txtPassword").Text);
            Assert.False(((CheckBox)Mailboxes.Find(page, "chkBoxUseDefaultBrowser")).Checked);

            Mailboxes.Find(page, "txtEmail").Text = "new@contoso.test";
            Mailboxes.Find(page, "txtPassword").Text = "n3w";
            Mailboxes.Find(page, "txtBrowser").Text = "/no/such/browser";
            // Save throws on the bad browser and the ini file stays identical, so nothing is
            // written before the browser check.
            string before = File.ReadAllText(TestEnv.Ini.FilePath);
            ApplicationException refused = Assert.Throws<ApplicationException>(() => form.PluginPage.Save());
            Assert.Equal("The custom browser is empty or could not be found: /no/such/browser", refused.Message);
            Assert.Equal(before, File.ReadAllText(TestEnv.Ini.FilePath));

            Mailboxes.Find(page, "txtBrowser").Text = TestEnv.BrowserScript();
            form.PluginPage.Save();
            Assert.Equal("new@contoso.test", TestEnv.Ini.GetValue(Section, "Email", ""));
            // The new password is stored encrypted: its plain text is absent from the file, yet it
            // decrypts back.
            Assert.DoesNotContain("n3w", File.ReadAllText(TestEnv.Ini.FilePath));
            Assert.Equal("n3w", TestEnv.Ini.GetCryptedValue(Section, "Password", ""));
            Assert.Equal("False", TestEnv.Ini.GetValue(Section, "UseDefaultBrowser", ""));
            Assert.Equal(TestEnv.BrowserScript(), TestEnv.Ini.GetValue(Section, "CustomBrowser", ""));
            form.Dispose();
        }
    }
}
