/*
 * Links phone call events to a CRM session through one plugin instance, and turns click-to-call
 * requests into outbound calls. Loader builds the instance once under lockObj. The constructor
 * subscribes to the call handler and reads two ini files. It then either connects to a local
 * listener service, retrying on a timer, or listens on its own TCP port. Incoming GET requests go
 * through onDataArrival, which reads type, phone_type and id, looks up the destination in the
 * session and calls MakeCall. The request parser, the show-contact and store-call hooks and
 * reloadConfiguration share the session and credential fields under the one static lock.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Security;
using System.Text;
using MyPhonePlugins;

namespace SOLLAVEX.CRM
{
    [CRMPluginLoader()]
    public class SugarCrmPlugin : AbsCallNotifier
    {
        #region Attributes

        /// <summary>
        /// Guards creation of instance and every call on session, and the four credential fields,
        /// across pool, timer and event threads.
        /// </summary>
        private static object lockObj = new object();
        /// <summary>
        /// Set once by Loader; a later Loader call is ignored, so the call handler passed then is
        /// never subscribed.
        /// </summary>
        private static SugarCrmPlugin instance = null;        

        /// <summary>
        /// Plugin's own ini: server, port, user name, encrypted password and the listening port for
        /// requests.
        /// </summary>
        private ConfigurationManager configurationManager;
        /// <summary>
        /// Only the TerminalServerEnabled and ClientsPort keys are read from this file.
        /// </summary>
        private ConfigurationManager serviceConfigurationManager;
        private SugarCrmSession session;
        /// <summary>
        /// Exactly one of tcpClient and tcpServer is created, depending on TerminalServerEnabled.
        /// </summary>
        private TcpClient tcpClient;
        private TcpServer tcpServer;
        /// <summary>
        /// Replaced on every disconnect, and cleared by the callback after a successful connect.
        /// </summary>
        private System.Threading.Timer reconnectTimer;

        /// <summary>
        /// Values from the last reload; comparing against them lets reloadConfiguration skip
        /// logging in again when nothing changed.
        /// </summary>
        private string server = string.Empty;
        private int port = 80;
        private string userName = string.Empty;
        private string password = string.Empty;

        #endregion

        #region Private Methods

        private SugarCrmPlugin(IMyPhoneCallHandler callHandler)
            : base("SugarCRM.log", callHandler)
        {
            callHandler.OnCallStatusChanged += new CallInfoHandler(callHandler_OnCallStatusChanged);
            callHandler.OnMyPhoneStatusChanged += new MyPhoneStatusHandler(callHandler_OnMyPhoneStatusChanged);
            configurationManager = new ConfigurationManager("3CXCRM.ini");
            serviceConfigurationManager = new ConfigurationManager(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BRIVOLIA CRM Integration"), "BRIVOLIA Outbound Call Listener.ini");
            session = new SugarCrmSession();

            // Only the exact string "True" selects client mode; any other value, including "true",
            // gives server mode.
            if (serviceConfigurationManager.GetValue("BRIVOLIA Outbound Call Listener", "TerminalServerEnabled", "False") == "True")
            {
                tcpClient = new TcpClient();
                tcpClient.OnDataArrival += new AbsTcpClient.DataArrivalHandler(tcpClient_OnDataArrival);
                tcpClient.OnDisconnect += new AbsTcpClient.DisconnectHandler(tcpClient_OnDisconnect);
                // Calling the disconnect handler starts the reconnect timer, so the first connect
                // attempt comes 10 seconds later rather than inside the constructor.
                tcpClient_OnDisconnect();
            }
            else
            {
                tcpServer = new TcpServer();
                tcpServer.OnDataArrival += new AbsTcpServer.DataArrivalHandler(tcpServer_OnDataArrival);
                // Convert.ToInt32 throws on a non-numeric port; the exception leaves the
                // constructor and Loader, and instance stays null.
                tcpServer.Listen(Convert.ToInt32(configurationManager.GetValue("SugarCRM Plug-in", "OutboundCallRequestsPort", "47280")));
            }

            // The first login runs on a pool thread. That thread blocks on lockObj until Loader
            // releases it, so the constructor never waits on the network.
            ThreadPool.QueueUserWorkItem(new WaitCallback(reloadConfiguration));
        }

        /// <summary>
        /// Returns true only when a call was requested, and fills response with a status or error
        /// text. When hasToRespond is false, nobody receives response, so errors are shown in a
        /// message box instead.
        /// </summary>
        private bool onDataArrival(string data, bool hasToRespond, ref string response)
        {
            bool result = false;

            try
            {
                bool isSystemRequest = false;

                // Splitting on Environment.NewLine ("\r\n" on Windows) matches HTTP line endings;
                // header lines that don't start with GET are skipped.
                foreach (string line in data.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (line.StartsWith("GET"))
                    {
                        // A request line such as "GET /call?x HTTP/1.1" gives three parts; a space
                        // inside the URI gives more and the request is rejected.
                        string[] parts = line.Split(' ');

                        if (parts.Length == 3)
                        {
                            string uri = parts[1];

                            // Flagged so a browser's icon request is neither answered with an
                            // error nor logged as unprocessable.
                            if (uri == "/favicon.ico")
                            {
                                isSystemRequest = true;
                            }
                            else
                            {
                                // Example: "/call?type=contact&phone_type=mobile&id=a%20b" splits
                                // into "/call", "type=contact", "phone_type=mobile" and
                                // "id=a%20b". That is four pieces; the path piece matches no
                                // prefix and is ignored. Exactly four are required, so an extra
                                // parameter is rejected.
                                string[] uriInfo = uri.Split(new char[] { '&', '?' });

                                if (uriInfo.Length == 4)
                                {
                                    string phoneType = string.Empty;
                                    string entityType = string.Empty;
                                    string entityId = string.Empty;

                                    foreach (string info in uriInfo)
                                    {
                                        // Parameters may come in any order, and a later duplicate
                                        // overwrites an earlier one. Empty values stay
                                        // string.Empty, and "phone_type=" never matches the
                                        // "type=" prefix. Only id is unescaped; type and
                                        // phone_type are compared raw.
                                        if (info.StartsWith("type=") && info.Length > 5)
                                        {
                                            entityType = info.Substring(5);
                                        }
                                        else if (info.StartsWith("phone_type=") && info.Length > 11)
                                        {
                                            phoneType = info.Substring(11);
                                        }
                                        else if (info.StartsWith("id=") && info.Length > 3)
                                        {
                                            entityId = Uri.UnescapeDataString(info.Substring(3));
                                        }
                                    }

                                    ContactInfo destination = null;

                                    // The session is shared with the call handlers, which use it under the same lock.
                                    lock (lockObj)
                                    {
                                        // Matching is case-sensitive; an empty or unknown type
                                        // falls to default and throws.
                                        switch (entityType)
                                        {
                                            case "account":
                                                // No login is attempted first here. A
                                                // SecurityException triggers a logout, a login with
                                                // the current fields and one retry; a second failure
                                                // goes to the outer catch.
                                                try
                                                {
                                                    destination = session.GetContactByAccountId(phoneType, entityId);
                                                }
                                                catch (System.Security.SecurityException ex)
                                                {
                                                    LogHelper.Log(Environment.SpecialFolder.ApplicationData, "SugarCRM.log", "Login error retrieving account, restarting session and retrying: " + ErrorHelper.GetErrorDescription(ex));

                                                    session.Logout();
                                                    session.Login(server, port, userName, password);

                                                    destination = session.GetContactByAccountId(phoneType, entityId);
                                                }
                                                break;

                                            case "contact":
                                                try
                                                {
                                                    destination = session.GetContactByContactId(phoneType, entityId);
                                                }
                                                catch (System.Security.SecurityException ex)
                                                {
                                                    LogHelper.Log(Environment.SpecialFolder.ApplicationData, "SugarCRM.log", "Login error retrieving contact, restarting session and retrying: " + ErrorHelper.GetErrorDescription(ex));

                                                    session.Logout();
                                                    session.Login(server, port, userName, password);

                                                    destination = session.GetContactByContactId(phoneType, entityId);
                                                }
                                                break;

                                            case "lead":
                                                try
                                                {
                                                    destination = session.GetContactByLeadId(phoneType, entityId);
                                                }
                                                catch (System.Security.SecurityException ex)
                                                {
                                                    LogHelper.Log(Environment.SpecialFolder.ApplicationData, "SugarCRM.log", "Login error retrieving lead, restarting session and retrying: " + ErrorHelper.GetErrorDescription(ex));

                                                    session.Logout();
                                                    session.Login(server, port, userName, password);

                                                    destination = session.GetContactByLeadId(phoneType, entityId);
                                                }
                                                break;

                                            default:
                                                throw new ApplicationException(string.Format(LocalizedResourceManager.GetString("SugarCRM Plugin", "SugarCrmPlugin.Error.InvalidEntityType"), entityType));
                                        }
                                    }

                                    // A null result means the entity has no number for the
                                    // requested phone_type.
                                    if (destination == null)
                                    {
                                        throw new ApplicationException(string.Format(LocalizedResourceManager.GetString("SugarCRM Plugin", "SugarCrmPlugin.Error.DestinationIsEmpty"), phoneType));
                                    }

                                    response = "Call request in progress to destination '" + destination.Number + "'...";
                                    LogHelper.Log(Environment.SpecialFolder.ApplicationData, "SugarCRM.log", "Requesting outbound call to destination: " + destination.Number);
                                    // Called after lockObj is released, so the lookup lock is not
                                    // held while the call is placed.
                                    MakeCall(destination);
                                    result = true;
                                }
                                else
                                {
                                    throw new ApplicationException(LocalizedResourceManager.GetString("SugarCRM Plugin", "SugarCrmPlugin.Error.InvalidRequestFormat") + "\n\n" + data);
                                }
                            }
                        }
                        else
                        {
                            // A GET line that doesn't split into three parts throws, and the whole
                            // received data is echoed in the message.
                            throw new ApplicationException(LocalizedResourceManager.GetString("SugarCRM Plugin", "SugarCrmPlugin.Error.InvalidRequestFormat") + "\n\n" + data);
                        }
                    }
                }

                // Data with no GET line ends here with result false and response empty, and is
                // only logged.
                if ((!result) && (!isSystemRequest))
                {
                    LogHelper.Log(Environment.SpecialFolder.ApplicationData, "SugarCRM.log", "Data received could not be processed, ignoring: " + data);
                }
            }
            catch (Exception ex)
            {
                // Any failure in parsing, lookup or MakeCall becomes a localized error text in
                // response.
                response = string.Format(LocalizedResourceManager.GetString("SugarCRM Plugin", "SugarCrmPlugin.Error.ProcessingOutboundCall"), ErrorHelper.GetErrorDescription(ex));
                LogHelper.Log(Environment.SpecialFolder.ApplicationData, "SugarCRM.log", response);

                if (!hasToRespond)
                {
                    // MessageBox.Show is modal, so the receiving thread waits until the user
                    // closes the box.
                    MessageBox.Show(response, "BRIVOLIA Plugins", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return result;
        }

        /// <summary>
        /// Always answers with HTTP 200; success or failure is shown only in the page body. index
        /// identifies the connection that Send replies on.
        /// </summary>
        private void tcpServer_OnDataArrival(int index, string data)
        {
            string response = string.Empty;
            bool ret = onDataArrival(data, true, ref response);
            // Placeholder {1} gets a script that closes the window after 5000 ms on success, and
            // {0} gets the encoded message, so message text is not read as markup.
            string html = string.Format("<html><head><title>BRIVOLIA CRM Integration API</title></head><body>{1}<div style=\"font-size: 10pt; color: darkblue; font-family: Tahoma\">{0}</div></body></html>",
                System.Net.WebUtility.HtmlEncode(response),
                ret ? "<script>setTimeout('self.close();',5000);</script>" : "");
            DateTime date = DateTime.Now.ToUniversalTime();
            StringBuilder serverResponse = new StringBuilder();

            serverResponse.AppendLine("HTTP/1.1 200 OK");
            serverResponse.AppendLine(string.Format("Content-Length: {0}", html.Length));
            serverResponse.AppendLine("Content-Type: text/html");
            serverResponse.AppendLine("Cache-Control: no-cache");
            serverResponse.AppendLine("Cache-Control: no-store");
            // The "R" format gives an RFC 1123 date, which expects UTC, hence the conversion
            // above.
            serverResponse.AppendLine(string.Format("Last-Modified: {0}", date.ToString("R")));
            serverResponse.AppendLine("Accept-Ranges: bytes");
            serverResponse.AppendLine(string.Format("Date: {0}", date.ToString("R")));
            // The empty line separates the headers from the body.
            serverResponse.AppendLine();
            serverResponse.AppendLine(html);

            tcpServer.Send(index, serverResponse.ToString());
        }

        private void tcpClient_OnDataArrival(string data)
        {
            string response = string.Empty;
            // The result and response are dropped; errors surface through the message box in
            // onDataArrival.
            onDataArrival(data, false, ref response);
        }

        private void tcpClient_OnDisconnect()
        {
            // First attempt after 10 seconds, then every 10 seconds until a connect succeeds.
            reconnectTimer = new System.Threading.Timer(new TimerCallback(connectTimerCallback), null, 10000, 10000);
        }

        private void connectTimerCallback(Object state)
        {
            // A drop right after the connect below makes a new timer, which must be left running.
            System.Threading.Timer timer = reconnectTimer;
            try
            {
                // Logged on every attempt, so a long outage writes one line every 10 seconds.
                LogHelper.Log(Environment.SpecialFolder.ApplicationData, "SugarCRM.log", "BRIVOLIA Outbound Call Listener is disconnected, trying to re-connect.");
                tcpClient.Connect(new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, Convert.ToInt32(serviceConfigurationManager.GetValue("BRIVOLIA Outbound Call Listener", "ClientsPort", "47281"))));
                LogHelper.Log(Environment.SpecialFolder.ApplicationData, "SugarCRM.log", "BRIVOLIA Outbound Call Listener successfully re-connected.");
                // Stops only the timer this callback captured at entry.
                timer.Dispose();
                // Clears the field only if it still refers to the disposed timer, so a timer
                // stored by a newer disconnect stays referenced.
                Interlocked.CompareExchange(ref reconnectTimer, null, timer);
            }
            catch (Exception ex)
            {
                // The timer keeps running, so the next attempt follows on schedule.
                LogHelper.Log(Environment.SpecialFolder.ApplicationData, "SugarCRM.log", "BRIVOLIA Outbound Call Listener could not be re-connected: " + ErrorHelper.GetErrorDescription(ex));
            }
        }

        /// <summary>
        /// Forwards to the base class handler unchanged.
        /// </summary>
        private void callHandler_OnMyPhoneStatusChanged(object sender, MyPhoneStatus status)
        {
            onMyPhoneStatusChanged(sender, status);
        }

        private void callHandler_OnCallStatusChanged(object sender, CallStatus callInfo)
        {
            onCallStatusChanged(sender, callInfo);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Entry point that receives the phone client's call handler; the lock keeps concurrent
        /// calls from building two instances.
        /// </summary>
        [CRMPluginInitializer()]
        public static void Loader(IMyPhoneCallHandler callHandler)
        {
            lock (lockObj)
            {
                if (instance == null)
                {
                    instance = new SugarCrmPlugin(callHandler);
                }
            }
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Passes the destination string straight to the call handler.
        /// </summary>
        protected override void invokeMakeCallOnCallHandler(IMyPhoneCallHandler callHandler, string destination)
        {
            callHandler.MakeCall(destination);
        }

        /// <summary>
        /// Reloads the configuration first, so ini edits take effect before each lookup. The reload
        /// may log in itself when values changed. Monitor locks are re-entrant, so its nested lock
        /// on lockObj does not deadlock.
        /// </summary>
        protected override ContactInfo onShowContact(string contactNumber, bool createIfNotFound)
        {
            ContactInfo result;

            lock (lockObj)
            {
                try
                {
                    reloadConfiguration(null);

                    if (!session.IsActive)
                    {
                        session.Login(server, port, userName, password);
                    }

                    result = session.ShowContactRecord(contactNumber, createIfNotFound);
                }
                catch (SecurityException ex)
                {
                    // If the retried call throws again, the exception leaves the method; the
                    // sibling catch below does not handle exceptions thrown inside this catch.
                    LogHelper.Log(Environment.SpecialFolder.ApplicationData, "SugarCRM.log", "Login error showing contact, restarting session and retrying: " + ErrorHelper.GetErrorDescription(ex));

                    session.Logout();
                    session.Login(server, port, userName, password);

                    result = session.ShowContactRecord(contactNumber, createIfNotFound);
                }
                catch (Exception ex)
                {
                    // Logging out makes IsActive false, so the next call starts with a fresh
                    // login. The bare throw keeps the original stack trace.
                    LogHelper.Log(Environment.SpecialFolder.ApplicationData, "SugarCRM.log", "General error showing contact, restarting session: " + ErrorHelper.GetErrorDescription(ex));

                    session.Logout();

                    throw;
                }
            }

            return result;
        }

        /// <summary>
        /// Same login, retry and logout pattern as onShowContact, but without a reload, so it uses
        /// the credentials from the last reload.
        /// </summary>
        protected override void onStoreCallInformation(CallInformation callInformation)
        {
            lock (lockObj)
            {
                try
                {
                    if (!session.IsActive)
                    {
                        session.Login(server, port, userName, password);
                    }

                    session.StoreCallInformation(callInformation);
                }
                catch (SecurityException ex)
                {
                    LogHelper.Log(Environment.SpecialFolder.ApplicationData, "SugarCRM.log", "Login error storing call information, restarting session and retrying: " + ErrorHelper.GetErrorDescription(ex));

                    session.Logout();
                    session.Login(server, port, userName, password);

                    session.StoreCallInformation(callInformation);
                }
                catch (Exception ex)
                {
                    LogHelper.Log(Environment.SpecialFolder.ApplicationData, "SugarCRM.log", "General error storing call information, restarting session: " + ErrorHelper.GetErrorDescription(ex));

                    session.Logout();

                    throw;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The state argument is ignored; the signature fits WaitCallback so the method can be
        /// queued on the thread pool.
        /// </summary>
        private void reloadConfiguration(Object state)
        {
            lock (lockObj)
            {
                try
                {
                    string newServer = configurationManager.GetValue("SugarCRM Plug-in", "Server", "");
                    int newPort = 80;

                    // TryParse writes 0 on failure, replacing the 80 initializer. Example: "abc"
                    // gives 0, which differs from 80 and triggers a logout and a login with port
                    // 0.
                    int.TryParse(configurationManager.GetValue("SugarCRM Plug-in", "Port", "80"), out newPort);

                    string newUserName = configurationManager.GetValue("SugarCRM Plug-in", "UserName", "");
                    string newPassword = configurationManager.GetCryptedValue("SugarCRM Plug-in", "Password", "");

                    // Example: if only the password changed, all four fields are updated, an
                    // active session is logged out and a login runs. If nothing changed, no
                    // network call is made.
                    if ((server != newServer) ||
                        (port != newPort) ||
                        (userName != newUserName) ||
                        (password != newPassword))
                    {
                        // The fields are updated before the login. If the login throws, the next
                        // reload sees no change and does not log in; the hooks then log in through
                        // their IsActive check.
                        server = newServer;
                        port = newPort;
                        userName = newUserName;
                        password = newPassword;

                        if (session.IsActive)
                        {
                            session.Logout();
                        }

                        session.Login(server, port, userName, password);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are only logged, so a failed reload doesn't stop the caller;
                    // onShowContact goes on to its own login check.
                    LogHelper.Log(Environment.SpecialFolder.ApplicationData, "SugarCRM.log", "Error loading configuration: " + ErrorHelper.GetErrorDescription(ex));
                }
            }
        }

        #endregion
    }
}
