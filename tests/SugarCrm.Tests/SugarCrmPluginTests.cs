// The SugarCRM plug-in's jobs through SugarCrmPlugin.Loader, the phone stand-in's events and the
// SugarCRM stand-in, then the rules they rest on.
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using SOLLAVEX.CRM;
using Xunit;

namespace BRIVOLIA.Tests
{
    public class SugarCrmPluginTests : IClassFixture<SugarCrmFixture>
    {
        private const string LeadNumber = "+49301234567";
        /// <summary>
        /// Static, because xUnit builds a new instance of the class for each test; this keeps call
        /// ids such as c1, c2 and so on distinct for the phone across all tests.
        /// </summary>
        private static int nextCallId = 1;
        private readonly SugarCrmFixture fixture;

        public SugarCrmPluginTests(SugarCrmFixture fixture)
        {
            this.fixture = fixture;
            // Empties the folder, which removes earlier opened URLs, the logs and the browser
            // script; Configure below writes the script again.
            TestEnv.Reset();
            fixture.Seed();
            SugarCrmFixture.Configure(SugarCrmFixture.ServerUrl, "admin", "secret");
        }

        private string ring(string number)
        {
            string callId = "c" + nextCallId++;
            fixture.Phone.Ring(callId, number, null);
            return callId;
        }

        /// <summary>
        /// A ring reloads the settings and logs in; storing a call and click-to-dial do not.
        /// </summary>
        private void logIn()
        {
            ring(LeadNumber);
            waitForUrl("record=lead-1");
            // Deleting the URL file drops the lookup URL from this ring, so later waits match only
            // URLs caused by the test's own step.
            System.IO.File.Delete(TestEnv.UrlsFile);
        }

        private static string waitForUrl(string part)
        {
            // Polls the appended URL file and returns the first line containing the part. An
            // earlier matching URL in the same test would therefore be returned in place of a
            // newer one.
            TestEnv.WaitFor(() => TestEnv.OpenedUrls().Any(u => u.Contains(part)), "a URL with " + part);
            return TestEnv.OpenedUrls().First(u => u.Contains(part));
        }


        private static string browse(string query)
        {
            using (WebClient client = new WebClient())
            {
                // A GET to the plug-in's outbound-call port, with type, phone_type and id in the
                // query. WebClient throws on an error status, so a returned string means the port
                // answered with success.
                return client.DownloadString("http://localhost:" + SugarCrmFixture.DialPort + "/?" + query);
            }
        }

        [Fact]
        public void LogsInAtStartAndAgainWhenTheSettingsChange()
        {
            Assert.Contains("login admin: session", fixture.StartLog);

            // Changing only the ini is enough: the next ring reloads the settings and logs in as
            // sales, which the server log shows.
            SugarCrmFixture.Configure(SugarCrmFixture.ServerUrl, "sales", "secret2");
            ring(LeadNumber);

            waitForUrl("record=lead-1");
            Assert.Contains("login sales: session", fixture.ServerLog);
        }

        [Fact]
        public void WrongPasswordIsLoggedAndLeavesTheSessionInactive()
        {
            SugarCrmFixture.Configure(SugarCrmFixture.ServerUrl, "admin", "wrong");
            ring(LeadNumber);

            // inactive: the ring logs in again, and fails again
            TestEnv.WaitForLog("SugarCRM.log", "General error showing contact, restarting session: Login attempt failed");
            // Both log lines carry the server's login failure text, and the empty URL list shows
            // that no record page was opened for the ring.
            Assert.Contains("Error loading configuration: Login attempt failed", TestEnv.Log("SugarCRM.log"));
            Assert.Empty(TestEnv.OpenedUrls());
        }

        [Fact]
        public void RingOpensTheLeadOrContactWhoseNumberMatches()
        {
            // the decoy lead "999 4567" passes the LIKE '%4567' filter but not the number match
            ring(LeadNumber);
            // The rung number has no spaces while the stored "+49 30 1234567" has them, yet lead-1
            // still matches; the same holds for contact-1's mobile "0171 2223344" against
            // 01712223344.
            waitForUrl("index.php?module=Leads&offset=1&return_module=Leads&action=DetailView&record=lead-1");
            ring("01712223344");
            waitForUrl("index.php?module=Contacts&offset=1&return_module=Contacts&action=DetailView&record=contact-1");
            Assert.DoesNotContain(TestEnv.OpenedUrls(), u => u.Contains("decoy"));
        }

        [Fact]
        public void TwoDigitPassFindsWhatTheFourDigitFilterMisses()
        {
            // 0899998877 ends in 8877, but the stored "089 99 88-77" ends in "8-77". The
            // four-digit LIKE '%8877' therefore finds nothing, and the second pass on the last two
            // digits, '%77', finds account-1 as one record.
            ring("0899998877");

            waitForUrl("index.php?module=Accounts&offset=1&return_module=Accounts&action=DetailView&record=account-1");
            string log = fixture.ServerLog;
            Assert.Contains("accounts.phone_office LIKE '%8877'", log);
            Assert.Contains("accounts.phone_office LIKE '%77' OR accounts.phone_alternate LIKE '%77' OR accounts.phone_fax LIKE '%77': 1 record", log);
        }

        [Fact]
        public void UnknownCallerIsCreatedAsContact()
        {
            ring("5550001");

            string url = waitForUrl("index.php?module=Contacts&action=EditView&return_module=Contacts&return_action=index&record=");
            // "record=" is seven characters long, so the substring after it is the new contact's
            // id. That id must then appear in the records file with the rung number as phone_work.
            string id = url.Substring(url.IndexOf("record=") + 7);
            Assert.Contains("<Contacts id=\"" + id + "\" phone_work=\"5550001\" />", fixture.Records);
        }

        [Fact]
        public void UnknownCallerIsLoggedAsNotFoundWhenCreationIsOff()
        {
            TestEnv.Ini.SetValue("General", "CreateContactIfNotFound", "False");
            // the quote reaches the where clause escaped: the search runs and finds nothing
            ring("555'01");

            TestEnv.WaitForLog("SugarCRM.log", "No SugarCRM contact was found for this phone number.");
            // The pattern holds the last digits 5'01 with the quote escaped as \' inside the LIKE,
            // and the records stay without any contact for the number.
            Assert.Contains("LIKE '%5\\'01'", fixture.ServerLog);
            Assert.DoesNotContain("555'01", fixture.Records);
        }

        [Fact]
        public void EndedCallOpensTheCallsEditViewOfItsRecord()
        {
            string callId = ring(LeadNumber);
            waitForUrl("record=lead-1");
            // Ending the call after its record page opened makes the plug-in open a Calls EditView
            // prefilled with direction, start, duration and the parent lead.
            fixture.Phone.End(callId);

            string url = waitForUrl("?module=Calls&action=EditView&return_module=Calls&return_action=DetailView&direction=Inbound&date_start=");
            // date_start comes as two-digit day and month, a four-digit year, an escaped space and
            // hours:minutes. This call was only rung, and it gets 0 hours and 15 minutes.
            Assert.Matches(@"date_start=\d\d-\d\d-\d{4}%20\d\d:\d\d&duration_hours=0&duration_minutes=15&parent_type=Leads&parent_id=lead-1$", url);
        }

        [Fact]
        public void AnsweredCallDurationGoesIntoQuarterHourSlotsOfAtLeast15Minutes()
        {
            logIn();
            // Reflection reaches the private static instance and its private
            // onStoreCallInformation handler, so calls with a chosen End can be stored without
            // real minutes passing.
            object plugin = typeof(SugarCrmPlugin).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            MethodInfo store = typeof(SugarCrmPlugin).GetMethod("onStoreCallInformation", BindingFlags.NonPublic | BindingFlags.Instance);
            DateTime start = new DateTime(2024, 3, 5, 9, 7, 0);
            // The durations go down to whole quarter hours with a floor of 15 minutes. 100 minutes
            // hold six quarters, giving 90, shown as 1 hour and 30 minutes. 50 hold three, giving
            // 0 hours and 45 minutes. 10 hold none and become 15.
            foreach (Tuple<int, string> duration in new[] { Tuple.Create(100, "1&duration_minutes=30"), Tuple.Create(50, "0&duration_minutes=45"), Tuple.Create(10, "0&duration_minutes=15") })
            {
                // An account contact and the Outbound type give the URL its parent_type=Accounts
                // and direction=Outbound.
                CallInformation call = new CallInformation(start, CallTypes.Outbound, "089999", new ContactInfo("account-1", "089999", ContactTypes.Account));
                call.CallState = CallStates.Answered;
                call.End = start.AddMinutes(duration.Item1);
                store.Invoke(plugin, new object[] { call });

                waitForUrl("&direction=Outbound&date_start=05-03-2024%2009:07&duration_hours=" + duration.Item2 + "&parent_type=Accounts");
            }
        }

        [Fact]
        public void ClickToDialCallsTheRecordsNumber()
        {
            logIn();
            string page = browse("type=contact&phone_type=phone_mobile&id=contact-1");

            // The page echoes the stored mobile number with its spaces, HTML-encoded inside
            // quotes, while the phone dials it with the spaces removed.
            Assert.Contains("Call request in progress to destination &#39;0171 2223344&#39;...", page);
            TestEnv.WaitFor(() => fixture.Phone.Output.Contains("MakeCall 01712223344"), "the phone to dial");
            TestEnv.WaitForLog("SugarCRM.log", "Outbound Call added to table.");
            string dialed = fixture.Phone.Output.Last(l => l.EndsWith(" out 01712223344 Dialing"));
            // The second word of the phone's Dialing line is the phone's call id. Ending that call
            // leads the plug-in to open an Outbound Calls EditView.
            fixture.Phone.End(dialed.Split(' ')[1]);
            waitForUrl("direction=Outbound");
        }

        [Fact]
        public void ClickToDialAnswersErrorsWithThePage()
        {
            logIn();
            // An unknown entity type and a phone field the record lacks both come back as text in
            // a successful page rather than as a failed request.
            Assert.Contains("Invalid entity type user; expected account, contact or lead.", browse("type=user&phone_type=phone_mobile&id=contact-1"));
            Assert.Contains("The record has no phone number of type phone_home to call.", browse("type=contact&phone_type=phone_home&id=contact-1"));
        }

        [Fact]
        public void SessionTheServerForgotIsLoggedInAgainAndRetried()
        {
            ring(LeadNumber);
            waitForUrl("record=lead-1");
            // The new server knows none of the earlier sessions, so the next lookup gets an
            // invalid session ID, logs in again and retries. That opens lead-1 a second time, and
            // the count of 2 includes the first ring's URL.
            fixture.RestartServer();

            ring(LeadNumber);

            TestEnv.WaitForLog("SugarCRM.log", "Login error showing contact, restarting session and retrying: The session ID is invalid");
            TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count(u => u.Contains("record=lead-1")) == 2, "the retried lookup");
        }

        [Fact]
        public void NonNumericLoginErrorIsReportedWithItsRawText()
        {
            // A bare HttpListener on port 47212 answers the single login request with an error
            // whose number is the text E_DB rather than a number; the log must show that text as
            // it came.
            using (HttpListener service = new HttpListener())
            {
                service.Prefixes.Add("http://127.0.0.1:47212/");
                service.Start();
                // The background thread serves one request and ends, and the using block disposes
                // the listener once the log line has appeared.
                new Thread(() =>
                {
                    HttpListenerContext context = service.GetContext();
                    byte[] answer = Encoding.UTF8.GetBytes(
                        "<s:Envelope xmlns:s='http://schemas.xmlsoap.org/soap/envelope/' xmlns:t='http://www.sugarcrm.com/sugarcrm'><s:Body>" +
                        "<t:loginResponse><return><id>-1</id><error><number>E_DB</number><name>Down</name><description>Database down</description></error></return></t:loginResponse>" +
                        "</s:Body></s:Envelope>");
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }) { IsBackground = true }.Start();
                SugarCrmFixture.Configure("http://127.0.0.1:47212/sugarcrm/index.php", "other", "secret");

                ring(LeadNumber);

                TestEnv.WaitForLog("SugarCRM.log", "Error loading configuration: Login error result: E_DB - description: Database down");
            }
        }
    }
}
