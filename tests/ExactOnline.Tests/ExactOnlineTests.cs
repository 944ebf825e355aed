using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using BRIVOLIA.PhoneStandIn;
using ExactOnline.Client.Models;
using ExactOnline.Client.Sdk;
using MyPhonePlugins;
using SOLLAVEX.CRM;
using Xunit;

namespace BRIVOLIA.Tests
{
    /// <summary>
    /// The Exact Online plug-in loaded once by the phone stand-in; each test starts logged out, with
    /// fresh settings and a seeded service: a person, an account, and a number stored in both.
    /// </summary>
    public class ExactOnlineTests
    {
        private const string Section = "ExactOnline Plug-in";
        private const string Person = "22222222-2222-2222-2222-222222222222";
        private const string Company = "11111111-1111-1111-1111-111111111111";
        private const string Both = "44444444-4444-4444-4444-444444444444";

        private static readonly Phone phone = load();
        private static int nextCallId = 1;

        private static Phone load()
        {
            TestEnv.Reset();
            Phone loaded = new Phone { Writer = TextWriter.Null };
            loaded.Load(Path.Combine(TestEnv.BinFolder, "ExactOnlinePlugin.dll"));
            loaded.SetStatus(MyPhoneStatus.Ready);
            return loaded;
        }

        public ExactOnlineTests()
        {
            logout();
            TestEnv.Reset();
            TestEnv.Ini.SetValue(Section, "AccessToken", "token-1");
            TestEnv.Ini.SetValue(Section, "RefreshToken", "refresh-1");
            TestEnv.Ini.SetValue(Section, "UseDefaultBrowser", "False");
            TestEnv.Ini.SetValue(Section, "CustomBrowser", TestEnv.BrowserScript());
            ServiceStore store = new ServiceStore { Division = 2211 };
            store.Contacts.Add(new Contact { ID = new Guid(Person), Phone = "+31 6 1234 2000" });
            store.Contacts.Add(new Contact { ID = new Guid(Both), Mobile = "+31 20 555 3000" });
            store.Accounts.Add(new Account { ID = new Guid(Company), Name = "Acme", Phone = "+31 20 555 1000" });
            store.Accounts.Add(new Account { ID = Guid.NewGuid(), Name = "Both", Phone = "020 555 3000" });
            store.Save();
        }

        /// <summary>
        /// Logs the plug-in's session out, so that the next call logs in again with the current settings.
        /// </summary>
        private static void logout()
        {
            object plugin = typeof(ExactOnlinePlugin).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            object session = typeof(ExactOnlinePlugin).GetField("session", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(plugin);
            session.GetType().GetMethod("Logout").Invoke(session, null);
        }

        private static string ring(string number)
        {
            string callId = (nextCallId++).ToString();
            phone.Ring(callId, number, null);
            return callId;
        }

        /// <summary>
        /// Rings and returns the URL the plug-in opened.
        /// </summary>
        private static string show(string number)
        {
            int count = TestEnv.OpenedUrls().Count;
            ring(number);
            TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count > count, "a URL for " + number);
            return TestEnv.OpenedUrls().Last();
        }


        [Fact]
        public void LoginUsesTheServiceDivisionAndServesTheSignInPage()
        {
            Assert.Contains("_Division_=2211&", show("0612342000"));
            using (WebClient client = new WebClient())
            {
                Assert.Contains("Code Received", client.DownloadString("http://127.0.0.1:" + Constants.WebServerPort + "/?code=abc"));
            }
        }

        [Fact]
        public void CallerIsShownOnRing()
        {
            Assert.Equal("https://start.exactonline.com/docs/CrmContactCard.aspx?_Division_=2211&_ID=" + Person, show("06-12342000"));
            Assert.Equal("https://start.exactonline.com/docs/CRMAccountCard.aspx?_Division_=2211&AccountID=" + Company, show("0205551000"));
        }

        [Fact]
        public void UnknownCallerGetsANewAccountOrIsLogged()
        {
            string url = show("0207777777");
            Account created = ServiceStore.Load().Accounts.Single(a => a.Phone == "0207777777");
            Assert.Equal("New account name", created.Name);
            Assert.Equal("https://start.exactonline.com/docs/CRMAccount.aspx?ID=" + created.ID + "&_Division_=2211", url);

            GeneralConfiguration.CreateContactIfNotFound = false;
            ring("0208888888");
            TestEnv.WaitForLog("ExactOnline.log", "No Exact Online contact was found for this phone number.");
            Assert.Single(TestEnv.OpenedUrls());
            Assert.Equal(3, ServiceStore.Load().Accounts.Count);
        }

        [Fact]
        public void CallIsStoredOnEnd()
        {
            string answered = ring("0612342000");
            TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count == 1, "the person");
            phone.Connect(answered);
            TestEnv.WaitForLog("ExactOnline.log", "Call connected - callType='Inbound' - callId='" + answered + "'");
            phone.End(answered);
            TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count == 2, "the answered call");
            Assert.StartsWith("https://start.exactonline.com/docs/WflRequest.aspx?_Division_=2211&BCAction=0&Contact=" + Person + "&Type=", TestEnv.OpenedUrls()[1]);
            Assert.Contains("&Description=Inbound+call+from+0612342000+at+", TestEnv.OpenedUrls()[1]);

            string missed = ring("0205551000");
            TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count == 3, "the account");
            phone.End(missed);
            TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count == 4, "the missed call");
            Assert.Contains("&Account=" + Company + "&", TestEnv.OpenedUrls()[3]);
            Assert.Contains("&Description=Missed+inbound+call+from+0205551000+at+", TestEnv.OpenedUrls()[3]);
        }

        [Fact]
        public void BusyWebServerPortIsLoggedAndLoginGoesOn()
        {
            TcpListener blocker = new TcpListener(IPAddress.Loopback, Constants.WebServerPort);
            blocker.Start();
            try
            {
                Assert.Contains("_ID=" + Person, show("0612342000"));
                Assert.Contains("Error starting bundled web server", TestEnv.Log("ExactOnline.log"));
            }
            finally
            {
                blocker.Stop();
            }
        }

        [Fact]
        public void DivisionSettingOverridesTheServiceOrAbortsLogin()
        {
            TestEnv.Ini.SetValue(Section, "Division", "4477");
            Assert.Contains("_Division_=4477&", show("0612342000"));

            logout();
            TestEnv.Ini.SetValue(Section, "Division", "main");
            ring("0612342000");
            TestEnv.WaitForLog("ExactOnline.log", "An error occurred processing an inbound call from 0612342000");
            Assert.Single(TestEnv.OpenedUrls());
        }

        [Fact]
        public void StoredTokensAreRefusedWhenMissingOrExpired()
        {
            // yyyyMMddHHmmssfff: a past time is the token's expiration, other text is no expiration
            TestEnv.Ini.SetValue(Section, "AccessTokenExpirationUtc", "20200101120000000");
            ring("0612342000");
            TestEnv.WaitForLog("ExactOnline.log", "The access token expired at 2020-01-01 12:00:00Z");

            logout();
            TestEnv.Ini.SetValue(Section, "AccessTokenExpirationUtc", "2020-01-01 12:00");
            Assert.Contains("_ID=" + Person, show("0612342000"));

            logout();
            TestEnv.Ini.SetValue(Section, "AccessToken", "");
            ring("0612342000");
            TestEnv.WaitForLog("ExactOnline.log", "No access token");
            Assert.Single(TestEnv.OpenedUrls());
        }

        [Fact]
        public void PersonIsFoundBeforeAccountOnTheLastDigits()
        {
            // the person's +31 20 555 3000 and the account's 020 555 3000 share their last 7 digits
            Assert.Contains("_ID=" + Both, show("0205553000"));
            TestEnv.Ini.SetValue("General", "MaxCompareLength", "10");
            Assert.Contains("CRMAccountCard.aspx", show("0205553000"));
        }
    }
}
