// The SugarCRM stand-in and the phone stand-in with the plug-in loaded once for the test assembly
// (the plug-in is a static singleton), and the settings every test starts from.
using System;
using System.IO;
using System.Text;
using BRIVOLIA.PhoneStandIn;
using BRIVOLIA.SugarCrmStandIn;
using MyPhonePlugins;
using SOLLAVEX.CRM;

namespace BRIVOLIA.Tests
{
    public class SugarCrmFixture : IDisposable
    {
        public const string Section = "SugarCRM Plug-in";
        public const string ServerUrl = "http://127.0.0.1:47210/sugarcrm/index.php";
        public const int DialPort = 47211;

        /// <summary>
        /// The Guid in the name keeps this fixture's records file apart from any other in the temp
        /// folder, and Dispose deletes it.
        /// </summary>
        public readonly string RecordsFile = Path.Combine(Path.GetTempPath(), "sugarcrm-tests-" + Guid.NewGuid().ToString("N") + ".xml");
        public readonly Phone Phone = new Phone { Writer = TextWriter.Null };
        public readonly string StartLog;
        private readonly StringBuilder serverLog = new StringBuilder();
        private readonly TextWriter serverWriter;
        private SoapServer server;

        public SugarCrmFixture()
        {
            // The server writes through this synchronized wrapper, and ServerLog locks the same
            // wrapper object before reading the builder.
            serverWriter = TextWriter.Synchronized(new StringWriter(serverLog));
            TestEnv.Reset();
            Seed();
            Configure(ServerUrl, "admin", "secret");
            // The server has to be listening before the plug-in loads, because the ready plug-in
            // logs in and the next lines wait for that login in the log.
            RestartServer();
            Phone.Load(Path.Combine(TestEnv.BinFolder, "SugarCrmPlugin.dll"));
            Phone.SetStatus(MyPhoneStatus.Ready);
            TestEnv.WaitFor(() => ServerLog.Contains("login admin: session"), "the login at start");
            // Keeps the log as it stood right after the start login, so a test can check that
            // login even after later rings have added to the log.
            StartLog = ServerLog;
        }

        public string ServerLog
        {
            get { lock (serverWriter) { return serverLog.ToString(); } }
        }

        public string Records
        {
            get { return File.ReadAllText(RecordsFile); }
        }

        public void Seed()
        {
            File.WriteAllText(RecordsFile,
                "<records><Users id='u1' user_name='admin' password='secret' /><Users id='u2' user_name='sales' password='secret2' />" +
                "<Leads id='decoy' phone_work='999 4567' /><Leads id='lead-1' phone_work='+49 30 1234567' />" +
                "<Contacts id='contact-1' phone_mobile='0171 2223344' /><Accounts id='account-1' phone_office='089 99 88-77' /></records>");
        }

        /// <summary>
        /// A new server on the same port: it knows none of the sessions of the one before.
        /// </summary>
        public void RestartServer()
        {
            if (server != null)
            {
                server.Stop();
            }
            // Each restart builds a fresh SoapServer on the same port and records file and reuses
            // the writer, so ServerLog covers every server instance in turn.
            server = new SoapServer(47210, RecordsFile) { Log = serverWriter };
            server.Start();
        }

        public static void Configure(string url, string userName, string password)
        {
            ConfigurationManager ini = TestEnv.Ini;
            ini.SetValue(Section, "SugarCrmUrl", url);
            ini.SetValue(Section, "UserName", userName);
            ini.SetCryptedValue(Section, "Password", password);
            ini.SetValue(Section, "UseDefaultBrowser", "False");
            ini.SetValue(Section, "CustomBrowser", TestEnv.BrowserScript());
            ini.SetValue(Section, "OutboundCallRequestsPort", DialPort.ToString());
        }

        public void Dispose()
        {
            server.Stop();
            File.Delete(RecordsFile);
        }
    }
}
