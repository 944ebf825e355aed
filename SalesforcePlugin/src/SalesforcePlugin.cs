/*
 * Bridges phone call events and a CRM session, and turns HTTP-style GET requests into outbound
 * calls. Loader builds one instance under a static lock. The constructor subscribes to call
 * handler events, reads two INI files, and then either listens as a TCP server or, in terminal
 * server mode, connects as a client to a local listener service and retries every ten seconds.
 * Incoming text is parsed for a Destination plus a lead, contact or account id and passed to
 * MakeCall. Contact lookups, call storage and configuration reloads all share the same lock and
 * the same session, which logs in on demand.
 */
using System;
using System.Text;
using MyPhonePlugins;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Loaded through the attribute, which marks the static Loader as the entry point; the
    /// constructor is private, so Loader is the only way to get an instance.
    /// </summary>
    [CRMPluginLoaderAttribute]
    public class SalesforcePlugin : AbsCallNotifier
    {
        /// <summary>
        /// Serializes singleton creation and every session and credential access in Loader,
        /// onShowContact, onStoreCallInformation and reloadConfiguration, so a reload never swaps
        /// credentials during a login.
        /// </summary>
        private static object lockObj = new object();
        private static SalesforcePlugin instance = null;

        /// <summary>
        /// Starts empty, so the first reload logs in only if any configured credential differs from
        /// empty.
        /// </summary>
        string userName = string.Empty;
        string password = string.Empty;
        string securityToken = string.Empty;
        ConfigurationManager configurationManager;
        ConfigurationManager serviceConfigurationManager;
        SalesforceSession session;
        TcpClient tcpClient;
        TcpServer tcpServer;
        /// <summary>
        /// Non-null only while a reconnect loop is running in client mode.
        /// </summary>
        System.Threading.Timer reconnectTimer = null;
        /// <summary>
        /// Limits custom field creation to one attempt per credential set; reloadConfiguration
        /// resets it when the credentials change.
        /// </summary>
        bool customFieldsCreationAttempted=false;
        // the file the base class logs to (it keeps its own copy private)
        readonly string logFileName = "Salesforce.log";

        [CRMPluginInitializerAttribute]
        static public void Loader(IMyPhoneCallHandler callHandler)
        {
            lock (lockObj)
            {
                // A second Loader call keeps the existing instance and ignores the new handler.
                if (instance == null)
                {
                    instance = new SalesforcePlugin(callHandler);
                }
            }
        }

        private SalesforcePlugin(IMyPhoneCallHandler callHandler):base("Salesforce.log", callHandler)
        {
            callHandler.OnCallStatusChanged += new CallInfoHandler(callHandler_OnCallStatusChanged);
            callHandler.OnMyPhoneStatusChanged += new MyPhoneStatusHandler(callHandler_OnMyPhoneStatusChanged);
            configurationManager = new ConfigurationManager("3CXCRM.ini");
            // Reads the listener service settings from the machine-wide common application data
            // folder, not from the per-user file above.
            serviceConfigurationManager = new ConfigurationManager(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BRIVOLIA CRM Integration"), "BRIVOLIA Outbound Call Listener.ini");
            session = new SalesforceSession();
            // Uses a case-sensitive string comparison, so only the exact text "True" selects
            // client mode; "true" falls through to server mode.
            if (serviceConfigurationManager.GetValue("BRIVOLIA Outbound Call Listener", "TerminalServerEnabled", "False") == "True")
            {
                tcpClient = new TcpClient();
                tcpClient.OnDataArrival += new AbsTcpClient.DataArrivalHandler(tcpClient_OnDataArrival);
                tcpClient.OnDisconnect += new AbsTcpClient.DisconnectHandler(tcpClient_OnDisconnect);
                // Invokes the disconnect handler directly to start the retry timer, so the first
                // connection attempt happens ten seconds after construction.
                tcpClient_OnDisconnect();
            }
            else
            {
                tcpServer = new TcpServer();
                tcpServer.OnDataArrival += new AbsTcpServer.DataArrivalHandler(tcpServer_OnDataArrival);
                // Convert.ToInt32 throws on a non-numeric port value, which aborts the
                // constructor.
                tcpServer.Listen(Convert.ToInt32(configurationManager.GetValue("Salesforce Plug-in", "OutboundCallRequestsPort", "47280")));
            }
            // Runs the first reload on the thread pool so that login and field creation do not
            // block plugin loading.
            ThreadPool.QueueUserWorkItem(new WaitCallback(reloadConfiguration));
        }

        /// <summary>
        /// Shared parser for both transports: hasToRespond is true for the server, whose caller
        /// sends response back as HTML, and false for the client, where errors go to a message box
        /// instead. Returns true only when MakeCall was reached without an exception.
        /// </summary>
        private bool onDataArrival(string data, bool hasToRespond, ref string response)
        {
            bool callOk = false;
            try
            {
                bool favicon = false;
                // Splitting on Environment.NewLine matches CRLF request lines on Windows and drops
                // blank lines such as the header terminator.
                string[] rows = data.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string row in rows)
                {
                    if (row.StartsWith("GET"))
                    {
                        // A well-formed request line such as "GET
                        // /call?Destination=555&ContactId=7&x=1 HTTP/1.1" splits into exactly
                        // three parts.
                        string[] getParts = row.Split(' ');
                        if (getParts.Length == 3)
                        {
                            if (getParts[1] == "/favicon.ico")
                            {
                                favicon = true;
                            }
                            else
                            {
                                // The example path splits into "/call", "Destination=555",
                                // "ContactId=7" and "x=1", giving four parts; any other count,
                                // including two parameters only, is rejected as invalid format.
                                string[] parts = getParts[1].Split(new char[] { '&', '?' });
                                if (parts.Length == 4)
                                {
                                    string destination = string.Empty;
                                    string contactId = string.Empty;
                                    ContactTypes contactType = ContactTypes.Contact;
                                    // Later parameters override earlier ones, so if both LeadId
                                    // and ContactId appear, the one further right sets the id and
                                    // type.
                                    foreach (string part in parts)
                                    {
                                        if (part.StartsWith("Destination="))
                                        {
                                            // The length check skips an empty "Destination="; the
                                            // value is fully URL-decoded, so "555%20123" becomes
                                            // "555 123".
                                            if (part.Length > 12)
                                                destination = Uri.UnescapeDataString(part.Substring(12));
                                        }
                                        else if (part.StartsWith("LeadId="))
                                        {
                                            if (part.Length > 7)
                                            {
                                                // Only "%20" is decoded in ids; any other escape
                                                // sequence is kept literally.
                                                contactId = part.Substring(7).Replace("%20", " ");
                                                contactType = ContactTypes.Lead;
                                            }
                                        }
                                        else if (part.StartsWith("ContactId="))
                                        {
                                            if (part.Length > 10)
                                            {
                                                contactId = part.Substring(10).Replace("%20", " ");
                                                contactType = ContactTypes.Contact;
                                            }
                                        }
                                        else if (part.StartsWith("AccountId="))
                                        {
                                            if (part.Length > 10)
                                            {
                                                contactId = part.Substring(10).Replace("%20", " ");
                                                contactType = ContactTypes.Account;
                                            }
                                        }
                                    }

                                    // The throw goes to the catch below, which replaces response
                                    // with the localized error text.
                                    if (string.IsNullOrEmpty(destination))
                                    {
                                        throw new ApplicationException(LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforcePlugin.Error.DestinationIsEmpty"));
                                    }
                                    else
                                    {
                                        // Set before MakeCall, so if MakeCall throws, the catch
                                        // overwrites this text and callOk stays false.
                                        response = "Call request in progress to destination '" + destination + "'...";
                                        LogHelper.Log(Environment.SpecialFolder.ApplicationData, this.logFileName, "Requesting outbound call to destination: " + destination);
                                        MakeCall(new ContactInfo(contactId, destination, contactType));
                                        callOk = true;
                                    }
                                }
                                else
                                {
                                    throw new ApplicationException(LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforcePlugin.Error.InvalidRequestFormat") + "\n\n" + data);
                                }
                            }
                        }
                        else
                        {
                            throw new ApplicationException(LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforcePlugin.Error.InvalidRequestFormat") + "\n\n" + data);
                        }
                    }
                }
                // Logs input that had no GET line, or whose GET produced no call, except favicon
                // requests, which browsers send on their own.
                if (!callOk && !favicon)
                {
                    LogHelper.Log(Environment.SpecialFolder.ApplicationData, this.logFileName, "Data received could not be processed, ignoring: " + data);
                }
            }
            catch (Exception exc)
            {
                response = String.Format(LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforcePlugin.Error.ProcessingOutboundCall"), exc.Message);
                LogHelper.Log(Environment.SpecialFolder.ApplicationData, this.logFileName, response);
                // In client mode there is no reply channel, so the error is shown in a modal box,
                // which blocks this callback thread until it is dismissed.
                if (!hasToRespond)
                {
                    MessageBox.Show(response, "BRIVOLIA Plugins", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return callOk;
        }

        private void tcpServer_OnDataArrival(int index, string data)
        {
            string response = string.Empty;
            bool callProcessed = onDataArrival(data, true, ref response);

            // On success, placeholder {1} adds a script that closes the browser window after 5000
            // ms; the message is HTML-encoded before insertion.
            string content = String.Format("<html><head><title>BRIVOLIA CRM Integration API</title></head><body>" + 
                "{1}" + 
                "<div style=\"font-size: 10pt; color: darkblue; font-family: Tahoma\">{0}</div></body></html>", WebUtility.HtmlEncode(response), callProcessed ? "<script>setTimeout('self.close();',5000);</script>" : "");
            // The "R" format does not convert time zones, so the time is made UTC first to produce
            // a correct GMT header value.
            DateTime dNow = DateTime.Now.ToUniversalTime();
            StringBuilder responseHeader = new StringBuilder();
            responseHeader.AppendLine("HTTP/1.1 200 OK");
            responseHeader.AppendLine(String.Format("Content-Length: {0}", content.Length));
            responseHeader.AppendLine("Content-Type: text/html");
            responseHeader.AppendLine("Cache-Control: no-cache");
            responseHeader.AppendLine("Cache-Control: no-store");
            responseHeader.AppendLine(String.Format("Last-Modified: {0}", dNow.ToString("R")));
            responseHeader.AppendLine("Accept-Ranges: bytes");
            responseHeader.AppendLine(String.Format("Date: {0}", dNow.ToString("R")));
            // The empty line ends the headers; everything after it is the body.
            responseHeader.AppendLine();
            responseHeader.AppendLine(content);
            tcpServer.Send(index, responseHeader.ToString());
        }

        void tcpClient_OnDataArrival(string data)
        {
            string response = string.Empty;
            // The result is ignored because the client path sends nothing back.
            onDataArrival(data, false, ref response);
        }

        void tcpClient_OnDisconnect()
        {
            // Creates a new timer on each disconnect, first firing after 10 s and then every 10 s
            // until connectTimerCallback succeeds and disposes it.
            reconnectTimer = new System.Threading.Timer(new System.Threading.TimerCallback(connectTimerCallback), null, 1000 * 10, 1000 * 10);
        }

        private void connectTimerCallback(object state)
        {
            try
            {
                LogHelper.Log(Environment.SpecialFolder.ApplicationData, logFileName, "BRIVOLIA Outbound Call Listener is disconnected, trying to re-connect.");
                //service has been dis-connected, try to re-connect
                tcpClient.Connect(new IPEndPoint(IPAddress.Loopback, Convert.ToInt32(serviceConfigurationManager.GetValue("BRIVOLIA Outbound Call Listener", "ClientsPort", "47281"))));
                // Reached only if Connect did not throw, so the timer is stopped only on a real
                // connection.
                LogHelper.Log(Environment.SpecialFolder.ApplicationData, logFileName, "BRIVOLIA Outbound Call Listener successfully re-connected.");

                //this code is reached only if the client is successfully connected on the service
                reconnectTimer.Dispose();
                reconnectTimer = null; // throw it away
            }
            catch (Exception ex)
            {
                // The timer is left running, so the next attempt follows in 10 s.
                LogHelper.Log(Environment.SpecialFolder.ApplicationData, logFileName, "BRIVOLIA Outbound Call Listener could not be re-connected: " + ErrorHelper.GetErrorDescription(ex));
            }
        }

        void callHandler_OnMyPhoneStatusChanged(object sender, MyPhoneStatus status)
        {
            // Both handlers just forward to the base class, which drives contact display and call
            // storage through the overrides below.
            base.onMyPhoneStatusChanged(sender, status);
        }

        void callHandler_OnCallStatusChanged(object sender, CallStatus callInfo)
        {
            base.onCallStatusChanged(sender, callInfo);
        }

        /// <summary>
        /// Hook the base class uses to place the call once MakeCall has prepared the contact.
        /// </summary>
        protected override void invokeMakeCallOnCallHandler(IMyPhoneCallHandler callHandler, string destination)
        {
            callHandler.MakeCall(destination);
        }

        /// <summary>
        /// Reloads configuration on every lookup so edits to the INI file take effect without a
        /// restart, then logs in lazily if the session is not active.
        /// </summary>
        protected override ContactInfo onShowContact(string contactNumber, bool createIfNotFound)
        {
            lock (lockObj)
            {
                reloadConfiguration(null);
                if (!session.IsActive)
                {
                    //we are not logged, login!
                    session.Login(userName, password, securityToken);
                }
                return session.ShowContactRecord(contactNumber, createIfNotFound);
            }
        }

        /// <summary>
        /// Unlike onShowContact, this does not reload configuration; it uses whatever credentials
        /// the last reload stored.
        /// </summary>
        protected override void onStoreCallInformation(CallInformation callInformation)
        {
            lock (lockObj)
            {
                if (!session.IsActive)
                {
                    //we are not logged, login!
                    session.Login(userName, password, securityToken);
                }
                session.StoreCallInformation(callInformation);
            }
        }

        /// <summary>
        /// The unused state parameter gives the method the WaitCallback signature used by the
        /// constructor.
        /// </summary>
        private void reloadConfiguration(object state)
        {
            lock (lockObj)
            {
                try
                {
                    string newUserName = configurationManager.GetValue("Salesforce Plug-in", "UserName", "");
                    string newPassword = configurationManager.GetCryptedValue("Salesforce Plug-in", "Password", "");
                    string newSecurityToken = configurationManager.GetValue("Salesforce Plug-in", "SecurityToken", "");
                    // A login is attempted only when a credential changed, so repeated reloads
                    // with the same values do not log in again.
                    if (userName != newUserName || password != newPassword || securityToken != newSecurityToken)
                    {
                        userName = newUserName;
                        password = newPassword;
                        securityToken = newSecurityToken;
                        // A new account may lack the custom fields, so creation is allowed again.
                        customFieldsCreationAttempted = false;
                        // If this login throws, the catch logs it but the new values are already
                        // stored, so later reloads will not repeat the login here; the lazy logins
                        // in onShowContact and onStoreCallInformation still apply.
                        session.Login(userName, password, securityToken);
                    }
                    // The default "True" means fields are created unless the setting is exactly
                    // something else.
                    bool hasToCreateCustomFields = configurationManager.GetValue("Salesforce Plug-in", "HasToCreateCustomFields", "True") == "True";
                    if (!customFieldsCreationAttempted)
                    {
                        if (hasToCreateCustomFields)
                        {
                            //ok, we have to create the custom fields!
                            customFieldsCreationAttempted = true;
                            // The flag is set before the call, so a failing creation is not
                            // retried until the credentials change.
                            session.CreateCustomFields(Convert.ToInt32(serviceConfigurationManager.GetValue("BRIVOLIA Outbound Call Listener", "RequestsPort", "47280")));
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged and swallowed so that a reload called from onShowContact
                    // never stops the lookup that follows.
                    LogHelper.Log(Environment.SpecialFolder.ApplicationData, this.logFileName, "Error loading configuration: " + ErrorHelper.GetErrorDescription(e));
                }
            }
        }
    }
}
