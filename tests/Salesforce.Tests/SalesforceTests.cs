/*
 * Tests a Salesforce plug-in that is loaded into a Phone and talks SOAP to an SforceServer on
 * loopback port 47101, which keeps all of its records in one XML file. The fixture starts
 * everything once: it points the plug-in's settings at the server, seeds the records, starts the
 * server, loads the plug-in, sets the phone Ready and waits for the custom fields to be created.
 * Before each test, Setup resets the settings and the log and rewrites the records file, keeping
 * only the sessions and fields made so far. The tests drive the phone (ring, connect, end) or send
 * raw HTTP to the plug-in's click-to-dial port 47150. They then poll the records file, the list of
 * opened URLs or Salesforce.log until the expected result appears.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using BRIVOLIA.PhoneStandIn;
using BRIVOLIA.SalesforceStandIn;
using MyPhonePlugins;
using SOLLAVEX.CRM;
using Xunit;

namespace BRIVOLIA.Tests
{
    /// <summary>
    /// The plug-in is a singleton: it is loaded once, into the phone stand-in, against the Salesforce
    /// stand-in on a loopback port; the records as they stood once its start was done are kept.
    /// </summary>
    public class SalesforceFixture : IDisposable
    {
        /// <summary>
        /// The server is constructed on the same port, and recordUrl builds the expected record
        /// links from this prefix.
        /// </summary>
        public const string Host = "http://127.0.0.1:47101";
        /// <summary>
        /// A new GUID in "N" form (32 hex digits, no hyphens) gives each fixture its own records
        /// file.
        /// </summary>
        public readonly string RecordsFile = Path.Combine(Path.GetTempPath(), "salesforce-" + Guid.NewGuid().ToString("N") + ".xml");
        /// <summary>
        /// Output goes to TextWriter.Null; the tests read the phone's Output list instead, under a
        /// lock.
        /// </summary>
        public readonly Phone Phone = new Phone { Writer = TextWriter.Null };
        public readonly XDocument AtStart;
        private readonly SforceServer server;

        /// <summary>
        /// The order matters: the service URL must be set before the plug-in is loaded, and the
        /// records file must exist before the server starts.
        /// </summary>
        public SalesforceFixture()
        {
            // the phone's App.config names the service; this runner's config does not, so set it here
            System.Configuration.ApplicationSettingsBase settings = (System.Configuration.ApplicationSettingsBase)typeof(SalesforcePlugin).Assembly
                .GetType("SOLLAVEX.CRM.Properties.Settings").GetProperty("Default").GetValue(null);
            // This changes only the in-memory value of the setting; the key must match the
            // setting's name exactly.
            settings["SalesforcePlugin_enterprise_SforceService"] = Host + "/services/Soap/c/35.0";
            // The records file does not exist yet, so Setup keeps no sessions or fields and writes
            // only the two users.
            SalesforceTests.Setup(this, 200);
            // This overrides the False that Setup has just written, so that the first login
            // creates the custom fields.
            TestEnv.Ini.SetValue("Salesforce Plug-in", "HasToCreateCustomFields", "True");
            this.server = new SforceServer(47101, this.RecordsFile);
            this.server.Start();
            this.Phone.Load(Path.Combine(TestEnv.BinFolder, "SalesforcePlugin.dll"));
            this.Phone.SetStatus(MyPhoneStatus.Ready);
            // Eleven fields are expected: 6 on Contact, 3 on Lead and 2 on Account, as the first
            // test checks. Creating them at start gets a 60-second limit.
            TestEnv.WaitFor(() => this.Records().Root.Elements("CustomField").Count() == 11, "the fields created at start", 60000);
            // This snapshot is needed because every later Setup rewrites the file. The first test
            // checks the start state through it.
            this.AtStart = this.Records();
        }

        public XDocument Records()
        {
            // Each attempt opens the file anew. On an IOException it waits 20 ms and tries again.
            // Once attempt reaches 50 the filter is false, so the fifty-first failure propagates
            // after about one second of retries.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    // Sharing ReadWrite and Delete lets the server rewrite or replace the file
                    // while this read is open.
                    using (FileStream stream = new FileStream(this.RecordsFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    {
                        return XDocument.Load(stream);
                    }
                }
                catch (IOException) when (attempt < 50)
                {
                    Thread.Sleep(20); // the server is replacing it
                }
            }
        }

        public void Dispose()
        {
            // The server is stopped before its records file is deleted.
            this.server.Dispose();
            File.Delete(this.RecordsFile);
        }
    }

    public class SalesforceTests : IClassFixture<SalesforceFixture>
    {
        private const string Contact1 = "003000000000101AAA";
        /// <summary>
        /// This is static because xUnit builds a new test-class instance for every test.
        /// Interlocked keeps call ids unique across the whole run: the first ring gets "1", the
        /// next "2".
        /// </summary>
        private static int lastCallId;
        private readonly SalesforceFixture fx;

        public SalesforceTests(SalesforceFixture fx)
        {
            this.fx = fx;
            // Every test starts from batch size 200 and no records. Tests that need records call
            // Setup again with them.
            Setup(fx, 200);
        }

        /// <summary>
        /// Fresh settings and log, and the stand-in's records: two users, the sessions and fields it
        /// made so far, and the given records.
        /// </summary>
        public static void Setup(SalesforceFixture fx, int batchSize, params XElement[] records)
        {
            TestEnv.Reset();
            ConfigurationManager ini = TestEnv.Ini;
            ini.SetValue("Salesforce Plug-in", "UserName", "agent@example.org");
            // The password is stored encrypted, as the plug-in reads it. Server users carry it in
            // plain text, and the plug-in logs in with it and the token.
            ini.SetCryptedValue("Salesforce Plug-in", "Password", "secret");
            ini.SetValue("Salesforce Plug-in", "SecurityToken", "TOKEN42");
            ini.SetValue("Salesforce Plug-in", "UseDefaultBrowser", "False");
            // Pages are opened through a script rather than the default browser, so the tests can
            // read them back in order through TestEnv.OpenedUrls.
            ini.SetValue("Salesforce Plug-in", "CustomBrowser", TestEnv.BrowserScript());
            // This must match the port that get connects to.
            ini.SetValue("Salesforce Plug-in", "OutboundCallRequestsPort", "47150");
            ini.SetValue("Salesforce Plug-in", "HasToCreateCustomFields", "False");
            ini.SetValue("General", "CreateContactIfNotFound", "False");
            // Session and CustomField elements carry over, so a login and the created fields
            // survive from one test to the next. Users, records and tasks are replaced. On the
            // fixture's first call the file is missing and nothing is kept.
            XElement[] kept = File.Exists(fx.RecordsFile)
                ? fx.Records().Root.Elements().Where(e => e.Name == "Session" || e.Name == "CustomField").ToArray() : new XElement[0];
            // BatchSize goes to the server as an attribute. Tests that pass 2 spread the matching
            // records over several pages.
            new XElement("Salesforce", new XAttribute("BatchSize", batchSize),
                new XElement("User", new XAttribute("Username", "agent@example.org"), new XAttribute("Password", "secret"), new XAttribute("SecurityToken", "TOKEN42")),
                new XElement("User", new XAttribute("Username", "admin@example.org"), new XAttribute("Password", "secret"), new XAttribute("SecurityToken", "TOKEN42")),
                kept, records).Save(fx.RecordsFile);
        }

        /// <summary>
        /// Fields are name/value pairs, so an odd count runs past the array. A pair named LastName
        /// replaces the default "Doe".
        /// </summary>
        private static XElement record(string type, string id, params string[] fields)
        {
            XElement e = new XElement(type, new XAttribute("Id", id), new XAttribute("LastName", "Doe"));
            for (int i = 0; i < fields.Length; i += 2)
            {
                e.SetAttributeValue(fields[i], fields[i + 1]);
            }
            return e;
        }

        private static string recordUrl(string id)
        {
            // The link uses the 15-character form of the id. For example, "003000000000101AAA"
            // becomes Host + "/003000000000101".
            return SalesforceFixture.Host + "/" + id.Substring(0, 15);
        }

        private string ring(string number)
        {
            string id = Interlocked.Increment(ref lastCallId).ToString();
            // The call id is returned so the test can later connect or end this same call.
            this.fx.Phone.Ring(id, number, null);
            return id;
        }

        /// <summary>
        /// The count is cumulative for the test and 1-based: waitForUrl(2) waits until at least two
        /// URLs are open and returns the second.
        /// </summary>
        private static string waitForUrl(int count)
        {
            TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count >= count, "URL " + count + " opened");
            return TestEnv.OpenedUrls()[count - 1];
        }


        private XElement[] waitForTasks(int count)
        {
            // This waits for an exact task count, not a minimum, then reads the file again to
            // return the tasks.
            TestEnv.WaitFor(() => this.fx.Records().Root.Elements("Task").Count() == count, count + " tasks");
            return this.fx.Records().Root.Elements("Task").ToArray();
        }

        /// <summary>
        /// Sends a browser's request to the plug-in's click-to-dial port and returns the answer.
        /// </summary>
        private static string get(string path)
        {
            // Raw TCP is used so the request arrives exactly as written here.
            using (System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient("127.0.0.1", 47150))
            {
                byte[] request = Encoding.ASCII.GetBytes("GET " + path + " HTTP/1.1\r\nHost: localhost:47150\r\n\r\n");
                client.GetStream().Write(request, 0, request.Length);
                // ReadToEnd returns only once the plug-in closes the connection.
                return new StreamReader(client.GetStream()).ReadToEnd();
            }
        }

        [Fact]
        public void StartLogsInAndCreatesTheFieldsOnceAndALaterStartUpdatesThem()
        {
            XElement[] fields = this.fx.AtStart.Root.Elements("CustomField").ToArray();
            // The counts 6, 3 and 2 per object prefix add up to the 11 fields the fixture waited
            // for.
            Assert.Equal(new[] { 6, 3, 2 }, new[] { "Contact.", "Lead.", "Account." }.Select(o => fields.Count(f => ((string)f.Attribute("fullName")).StartsWith(o))));
            Assert.All(fields, f => Assert.Contains("HYPERLINK(\"http://localhost:47280/SalesforceAPI.aspx?UserAccount=", (string)f.Attribute("formula")));
            Assert.All(fields, f => Assert.Contains("&Destination=\"&URLENCODE(", (string)f.Attribute("formula")));
            // Saves counts how often the server stored each field, so "1" means each field was
            // created once and never updated at start.
            Assert.All(fields, f => Assert.Equal("1", (string)f.Attribute("Saves")));
            Assert.Single(this.fx.AtStart.Root.Elements("Session"));

            // another user's login makes the plug-in create the fields again: they exist, so they are updated
            TestEnv.Ini.SetValue("Salesforce Plug-in", "UserName", "admin@example.org");
            // The setting is True again here because Setup wrote False. The ring makes the plug-in
            // log in as the other user.
            TestEnv.Ini.SetValue("Salesforce Plug-in", "HasToCreateCustomFields", "True");
            this.ring("0700 000001");
            // Every field reaching Saves "2" while the count stays at 11 shows the existing fields
            // were updated, not duplicated.
            TestEnv.WaitFor(() => this.fx.Records().Root.Elements("CustomField").All(f => (string)f.Attribute("Saves") == "2"), "the fields updated");
            Assert.Equal(11, this.fx.Records().Root.Elements("CustomField").Count());
            // the ring's lookup ends before the next test rewrites the records
            TestEnv.WaitForLog("Salesforce.log", "0700 000001: No Salesforce record was found for this phone number.");
        }

        [Fact]
        public void RingOpensTheMatchOfTheFirstSlotAndSkipsConvertedLeads()
        {
            Setup(this.fx, 200,
                record("Contact", Contact1, "Phone", "+39 02 555 1234"),
                record("Lead", "00Q000000000200AAA", "Phone", "02 555 1234", "IsConverted", "true"),
                record("Lead", "00Q000000000201AAA", "MobilePhone", "0039 2 5551234"));
            // Leads are searched in slot 0, ahead of contacts. Lead 200 would match but is
            // converted, so the expected page is lead 201 and not the contact.
            TestEnv.Ini.SetValue("Salesforce Plug-in", "LookupLeadsOrder", "0");
            TestEnv.Ini.SetValue("Salesforce Plug-in", "LookupContactsOrder", "1");
            this.ring("+39025551234");
            Assert.Equal(recordUrl("00Q000000000201AAA"), waitForUrl(1));
        }

        [Fact]
        public void MatchOnALaterPageIsFoundThroughQueryMore()
        {
            // With two records per batch, the only match, the fifth contact, is on the third page.
            Setup(this.fx, 2,
                record("Contact", "003000000000301AAA", "Phone", "+1 212 000 1234"),
                record("Contact", "003000000000302AAA", "Phone", "+1 212 111 1234"),
                record("Contact", "003000000000303AAA", "MobilePhone", "+1 212 222 1234"),
                record("Contact", "003000000000304AAA", "Phone", "+1 212 333 1234"),
                record("Contact", "003000000000305AAA", "HomePhone", "+39 02 5559 1234"));
            this.ring("+390255591234");
            Assert.Equal(recordUrl("003000000000305AAA"), waitForUrl(1));
        }

        [Fact]
        public void QuoteInTheNumberIsEscapedInTheQuery()
        {
            // The apostrophe in the stored number would break a quoted query value unless it is
            // escaped.
            Setup(this.fx, 200, record("Contact", Contact1, "Phone", "skype:0'5551234"));
            this.ring("0'5551234");
            Assert.Equal(recordUrl(Contact1), waitForUrl(1));
        }

        [Fact]
        public void UnknownCallerGetsANewContactOrLeadOrTheNotFoundError()
        {
            TestEnv.Ini.SetValue("General", "CreateContactIfNotFound", "True");
            this.ring("0611 223344");
            // Creating a record opens its edit page: the record URL plus "/e".
            string url = waitForUrl(1);
            XElement contact = this.fx.Records().Root.Elements("Contact").Single();
            Assert.Equal("Edit Last Name", (string)contact.Attribute("LastName"));
            Assert.Equal("0611 223344", (string)contact.Attribute("Phone"));
            Assert.Equal(recordUrl((string)contact.Attribute("Id")) + "/e", url);

            // Switching the record type makes the next unknown caller a Lead, which gets its
            // placeholder Company.
            TestEnv.Ini.SetValue("Salesforce Plug-in", "CreateNewRecordType", "Lead");
            this.ring("0611 223355");
            Assert.EndsWith("/e", waitForUrl(2));
            Assert.Equal("Edit Company", (string)this.fx.Records().Root.Elements("Lead").Single().Attribute("Company"));

            // With creation off, the third number only logs that nothing was found.
            TestEnv.Ini.SetValue("General", "CreateContactIfNotFound", "False");
            this.ring("0611 223366");
            TestEnv.WaitForLog("Salesforce.log", "0611 223366: No Salesforce record was found for this phone number.");
        }

        [Fact]
        public void EndedCallIsStoredAsACompletedTask()
        {
            Setup(this.fx, 200, record("Contact", Contact1, "Phone", "+39 02 555 1234"));
            string answered = this.ring("+39025551234");
            waitForUrl(1);
            this.fx.Phone.Connect(answered);
            TestEnv.WaitForLog("Salesforce.log", "Call connected - callType='Inbound' - callId='" + answered + "'");
            // Waiting over a second gives a duration of at least 1, which the InRange check below
            // expects.
            Thread.Sleep(1100);
            this.fx.Phone.End(answered);
            waitForTasks(1);
            string missed = this.ring("+39025551234");
            waitForUrl(2);
            // This call was never connected, so its task subject reads "Missed" while its type
            // stays Inbound.
            this.fx.Phone.End(missed);

            XElement[] tasks = waitForTasks(2);
            Assert.Equal(new[] { "Inbound call from +39025551234", "Missed inbound call from +39025551234" }, tasks.Select(t => (string)t.Attribute("Subject")));
            Assert.All(tasks, t => Assert.Equal(new[] { Contact1, "Inbound", "Completed" }, new[] { "WhoId", "CallType", "Status" }.Select(a => (string)t.Attribute(a))));
            Assert.InRange(int.Parse((string)tasks[0].Attribute("CallDurationInSeconds")), 1, 30);
        }

        [Fact]
        public void ClickToDialCallsTheDestinationAndStoresTheCallOnTheContact()
        {
            Setup(this.fx, 200, record("Contact", Contact1, "Phone", "555 1234"));
            // "555%201234" arrives as "555 1234". The page shows it with HTML-encoded apostrophes,
            // and the phone dials it without the space.
            string page = get("/SalesforceAPI.aspx?UserAccount=u&Destination=555%201234&ContactId=" + Contact1);
            Assert.Contains("Call request in progress to destination &#39;555 1234&#39;...", page);
            TestEnv.WaitForLog("Salesforce.log", "Outbound Call added to table.");
            string dialing;
            // The phone adds to Output from other threads, so each read takes the same lock.
            lock (this.fx.Phone.Output)
            {
                Assert.Contains("MakeCall 5551234", this.fx.Phone.Output);
                dialing = this.fx.Phone.Output.Last(l => l.EndsWith(" out 5551234 Dialing"));
            }
            // The second space-separated word of the Dialing line is the call id that End needs.
            this.fx.Phone.End(dialing.Split(' ')[1]);
            XElement task = waitForTasks(1).Single();
            Assert.Equal(new[] { Contact1, "Outbound", "Unanswered outbound call to 555 1234" }, new[] { "WhoId", "CallType", "Subject" }.Select(a => (string)task.Attribute(a)));

            Assert.Contains("The call request has no destination number.", get("/SalesforceAPI.aspx?UserAccount=u&Destination=&ContactId=" + Contact1));
            // A browser's favicon request must still get a 200 answer and not be treated as a call
            // request.
            Assert.Contains("HTTP/1.1 200 OK", get("/favicon.ico"));
            Assert.DoesNotContain("Data received could not be processed", TestEnv.Log("Salesforce.log"));

            // the field's link encodes the number: '+' and spaces arrive as they are stored
            get("/SalesforceAPI.aspx?UserAccount=u&Destination=%2B39%2002%20555%201234&ContactId=" + Contact1);
            // "+39 02 555 1234" decodes with its plus and spaces, and is dialled as "39025551234".
            TestEnv.WaitFor(() => { lock (this.fx.Phone.Output) { return this.fx.Phone.Output.Any(l => l.EndsWith(" out 39025551234 Dialing")); } }, "the encoded number dialled");
            TestEnv.WaitForLog("Salesforce.log", "Requesting outbound call to destination: +39 02 555 1234");
            lock (this.fx.Phone.Output)
            {
                dialing = this.fx.Phone.Output.Last(l => l.EndsWith(" out 39025551234 Dialing"));
            }
            TestEnv.WaitForLog("Salesforce.log", "Outbound Call added to table.");
            this.fx.Phone.End(dialing.Split(' ')[1]);
            waitForTasks(2);
        }

        [Fact]
        public void LateQueriesOfALookupThatMatchedEarlyDoNotEndTheNextLookup()
        {
            // the first lookup matches in slot 0 while its slot 1 still pages through leads; the
            // second lookup's own lead is on the last of many pages
            Setup(this.fx, 2, new[] { record("Contact", Contact1, "Phone", "+39 02 555 1234") }
                .Concat(Enumerable.Range(0, 40).Select(i => record("Lead", "00Q000000001" + i.ToString("000") + "AAA", "Phone", "+1 212 1" + i.ToString("00") + " 1234")))
                .Concat(Enumerable.Range(0, 80).Select(i => record("Lead", "00Q000000002" + i.ToString("000") + "AAA", "Phone", "+1 212 2" + i.ToString("00") + " 5678")))
                .Concat(new[] { record("Lead", "00Q000000000499AAA", "Phone", "+39 02 999 5678") }).ToArray());
            // This binding talks to the server directly, outside the plug-in. Its password is the
            // user's password followed by the security token.
            SOLLAVEX.CRM.enterprise.SforceService binding = new SOLLAVEX.CRM.enterprise.SforceService();
            SOLLAVEX.CRM.enterprise.LoginResult login = binding.login("agent@example.org", "secretTOKEN42");
            binding.Url = login.serverUrl;
            binding.SessionHeaderValue = new SOLLAVEX.CRM.enterprise.SessionHeader { sessionId = login.sessionId };

            // Disposing the first finder leaves its slot-1 lead queries unfinished. The data has
            // 122 records at 2 per page, and the second finder's lead is the last one.
            using (ContactFinder first = new ContactFinder(binding))
            {
                Assert.Equal(Contact1, first.GetContactInformation("+39025551234", 4).Id);
            }
            using (ContactFinder second = new ContactFinder(binding))
            {
                ContactInfo lead = second.GetContactInformation("+39029995678", 4);
                Assert.Equal("00Q000000000499AAA", lead == null ? null : lead.Id);
            }
        }

        [Fact]
        public void ExpiredSessionIsDroppedAndTheNextCallLogsInAgain()
        {
            Setup(this.fx, 200, record("Contact", Contact1, "Phone", "+39 02 555 1234"));
            string call = this.ring("+39025551234");
            waitForUrl(1);
            // Removing every Session makes the server reject the plug-in's current session id.
            XDocument records = this.fx.Records();
            records.Root.Elements("Session").Remove();
            records.Save(this.fx.RecordsFile);

            this.fx.Phone.End(call);
            // The save of the ended call fails with INVALID_SESSION_ID, and the plug-in drops that
            // session.
            TestEnv.WaitForLog("Salesforce.log", "Error saving call information: INVALID_SESSION_ID");
            this.ring("+39025551234");
            Assert.Equal(recordUrl(Contact1), waitForUrl(2));
            // The next ring logged in again and got the match, leaving exactly one new session.
            Assert.Single(this.fx.Records().Root.Elements("Session"));
        }
    }
}
