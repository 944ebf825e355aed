/*
 * Opens Exact Online pages in a browser for phone contacts and calls, using OAuth tokens kept in
 * an ini file. Login builds the connector from the stored tokens, creates the API client, picks
 * the division and starts the local web server. ShowContactRecord and StoreCallInformation work
 * only between Login and Logout, which they check through isActive. Both look a phone number up
 * first as a sole proprietorship and then as an account. They then build a division-scoped page
 * URL, which launchUrl hands to the default browser or a configured one. ShowContactRecord can
 * also insert a new account when nothing matches and creation is requested.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Web;
using ExactOnline.Client.Sdk.Controllers;
using ExactOnline.Client.Models;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using ExactOnline.Client.OAuth;
using ExactOnline.Client.Sdk.Delegates;

namespace SOLLAVEX.CRM
{
    internal class ExactOnlineSession
    {
        /// <summary>
        /// Built from the stored tokens in Login and null until then; Logout leaves it in place, so
        /// getEndpoint keeps returning its endpoint.
        /// </summary>
        private Connector connector;
        private WebServer webServer;
        /// <summary>
        /// Every setting in this class is read from the "ExactOnline Plug-in" section of this ini
        /// file.
        /// </summary>
        private ConfigurationManager configurationManager = new ConfigurationManager("3CXCRM.ini");
        /// <summary>
        /// Null before Login and after Logout; the methods that use it are guarded by isActive, not
        /// by a null check.
        /// </summary>
        private ExactOnlineClient client;

        /// <summary>
        /// Division number placed in every page URL; Login takes it from the API unless the
        /// Division setting overrides it.
        /// </summary>
        private int currentDivision;

        private Boolean isActive;
        public Boolean IsActive { get { return isActive; } }

        private void launchUrl(String url)
        {
            LogHelper.Log(Environment.SpecialFolder.ApplicationData, "ExactOnline.log", String.Format("Opening contact in Exact Online using URL {0}", url));

            // The comparison is ordinal, so any value other than exactly "True" selects the custom
            // browser path, including "true" in lower case.
            if (configurationManager.GetValue("ExactOnline Plug-in", "UseDefaultBrowser", "True")
                  == "True")
            {
                // Passing only a URL lets the shell open it in the registered default browser.
                System.Diagnostics.Process.Start(url);
                return;
            }
            else
            {
                String customBrowser = configurationManager.GetValue("ExactOnline Plug-in",
                                                                      "CustomBrowser", "");
                // When the default browser is turned off, an empty CustomBrowser raises an error
                // instead of falling back.
                if (String.IsNullOrEmpty(customBrowser))
                    throw new ApplicationException(LocalizedResourceManager.GetString("ExactOnline Plugin",
                                                                                      "ExactOnlineSession.Error.CustomBrowserIsEmpty"));
                // The URL is passed as the only argument to the configured executable.
                System.Diagnostics.Process.Start(customBrowser, url);
            }
        }

        public ExactOnlineSession()
        {
            webServer = null;
            client = null;
        }

        /// <summary>
        /// Order matters: the client needs the connector's endpoint and token delegate, and
        /// isActive is set last. If any step throws, for example in GetDivision or in
        /// Convert.ToInt32 on a non-numeric Division setting, the session stays inactive.
        /// </summary>
        public void Login()
        {
            webServer = new WebServer();
            // Missing or malformed timestamps become null through convertToDateTime instead of
            // failing.
            DateTime? accessTokenExpirationUtc = convertToDateTime(configurationManager.GetValue("ExactOnline Plug-in", "AccessTokenExpirationUtc", ""));
            DateTime? accessTokenIssueDateUtc = convertToDateTime(configurationManager.GetValue("ExactOnline Plug-in", "AccessTokenIssueDateUtc", ""));
            connector = new Connector(
                                configurationManager.GetValue("ExactOnline Plug-in", "AccessToken", ""),
                                accessTokenExpirationUtc,
                                accessTokenIssueDateUtc,
                                configurationManager.GetValue("ExactOnline Plug-in", "RefreshToken", "")
                                );
            // GetAccessToken is passed as a method, so the client asks the connector for a token
            // each time it needs one rather than holding a fixed value.
            client = new ExactOnlineClient(connector.EndPoint,
                connector.GetAccessToken);
            currentDivision = client.GetDivision();
            // A non-empty Division setting replaces the division reported by the API; for example
            // "123" gives 123.
            String division = configurationManager.GetValue("ExactOnline Plug-in", "Division", "");
            if (!String.IsNullOrEmpty(division))
            {
                currentDivision = Convert.ToInt32(division);
            }
            isActive = true;
        }

        /// <summary>
        /// Stops the local web server and marks the session inactive; the connector is left as it
        /// is.
        /// </summary>
        public void Logout()
        {
            isActive = false;
            client = null;
            if (webServer != null)
            {
                webServer.Dispose();
                webServer = null;
            }
        }

        private string getEndpoint()
        {
            if (connector != null)
            {
                return connector.EndPoint;
            }
            else
            {
                // Fallback used before Login has created a connector.
                return "https://start.exactonline.com/";

            }
        }

        /// <summary>
        /// Inserts an account that holds only the phone number and a fixed name, then opens its
        /// page so the user can complete it.
        /// </summary>
        private ContactInfo createNewContactRecord(String contactNumber)
        {
            Account account = new Account();
            account.Phone = contactNumber;
            account.Name = "New account name";
	        // Insert takes the account by ref, so the ID read afterwards comes from the object as
	        // it stands after the call. A false result throws before any page is opened.
	        if (!client.For<Account>().Insert(ref account))
            {
                throw new ApplicationException("Failed to create new account record in Exact Online.");
            }

            launchUrl(String.Format("{0}/docs/CRMAccount.aspx?ID={1}&_Division_={2}",
                                    getEndpoint(),
                                    account.ID,
                                    currentDivision));
            // The result is typed Account, matching the kind of record just inserted.
            return new ContactInfo(account.ID.ToString(), contactNumber, ContactTypes.Account);
        }


        /// <summary>
        /// Throws when not logged in, or when nothing matches and createIfNotFound is false.
        /// </summary>
        public ContactInfo ShowContactRecord(String contactNumber, Boolean createIfNotFound)
        {
            if (!isActive)
                throw new ApplicationException(LocalizedResourceManager.GetString("ExactOnline Plugin",
                                                                                  "ExactOnlineSession.Error.NotLoggedIn"));
            ContactFinder contactFinder = new ContactFinder(client);
            // Sole proprietorships are tried before accounts, so a number stored on both resolves
            // to the sole proprietorship.
            ContactInfo contactInfo = contactFinder.GetContactInformation(contactNumber, ContactTypes.SoleProprietorship);
            if (contactInfo == null)
                contactInfo = contactFinder.GetContactInformation(contactNumber, ContactTypes.Account);
            if (contactInfo == null)
            {
                if (createIfNotFound)
                {
                    // Returns early because createNewContactRecord has already opened the new
                    // record's page.
                    return createNewContactRecord(contactNumber);
                }
                else
                {
                    throw new ApplicationException(LocalizedResourceManager.GetString("ExactOnline Plugin",
                                                                                      "ExactOnlineSession.Error.ContactNotFound"));
                }
            }
            else
            {
                // Accounts open the account card with AccountID; every other type opens the
                // contact card with _ID.
                String url = contactInfo.Type == ContactTypes.Account
                               ?
                                String.Format("{0}/docs/CRMAccountCard.aspx?_Division_={1}&AccountID={2}",
                                              getEndpoint(),
                                              currentDivision,
                                              contactInfo.Id)
                               :
                                String.Format("{0}/docs/CrmContactCard.aspx?_Division_={1}&_ID={2}",
                                              getEndpoint(),
                                              currentDivision,
                                              contactInfo.Id);
                launchUrl(url);
            }
            return contactInfo;
        }


        /// <summary>
        /// Opens a prefilled request page that describes the call, rather than storing the call
        /// through the API.
        /// </summary>
        public void StoreCallInformation(CallInformation callInformation)
        {
            if (!isActive)
                throw new ApplicationException(LocalizedResourceManager.GetString("ExactOnline Plugin",
                                                                                  "ExactOnlineSession.Error.NotLoggedIn"));
            ContactFinder contactFinder = new ContactFinder(client);

            // A contact already attached to the call is used as is, which skips both lookups.
            ContactInfo contactInfo = callInformation.ContactInfo;
            if (contactInfo == null)
                contactInfo = contactFinder.GetContactInformation(callInformation.ContactNumber, ContactTypes.SoleProprietorship);
            if (contactInfo == null)
                contactInfo = contactFinder.GetContactInformation(callInformation.ContactNumber, ContactTypes.Account);
            // Unlike ShowContactRecord, an unknown number is only logged: no exception is thrown
            // and no browser window opens.
            if (contactInfo == null)
            {
                LogHelper.Log(Environment.SpecialFolder.ApplicationData, "ExactOnline.log",
                              String.Format("Error storing call information: contact with phone number '{0}' could not be found.", callInformation.ContactNumber));
                return;
            }
            // Any call type other than Inbound gets the outbound texts. Any state other than
            // Answered gets the missed or not-answered text. Each format receives the number, the
            // start and the duration rounded up to whole minutes, so 61 seconds gives 2 and 0
            // seconds gives 0.
            String description = callInformation.CallType == CallTypes.Inbound
                                    ?
                                     (callInformation.CallState == CallStates.Answered
                                         ? String.Format(LocalizedResourceManager.GetString("ExactOnline Plugin",
                                                                                            "ExactOnlineSession.Activities.InboundCallText"),
                                                         callInformation.ContactNumber,
                                                         callInformation.Start,
                                                         Math.Ceiling((callInformation.End - callInformation.Start).TotalMinutes))
                                         : String.Format(LocalizedResourceManager.GetString("ExactOnline Plugin",
                                                                                            "ExactOnlineSession.Activities.MissedInboundCallText"),
                                                         callInformation.ContactNumber,
                                                         callInformation.Start,
                                                         Math.Ceiling((callInformation.End - callInformation.Start).TotalMinutes)))
                                    :
                                    (callInformation.CallState == CallStates.Answered
                                                ? String.Format(LocalizedResourceManager.GetString("ExactOnline Plugin",
                                                                                            "ExactOnlineSession.Activities.OutboundCallText"),
                                                         callInformation.ContactNumber,
                                                         callInformation.Start,
                                                         Math.Ceiling((callInformation.End - callInformation.Start).TotalMinutes))
                                                : String.Format(LocalizedResourceManager.GetString("ExactOnline Plugin",
                                                                                            "ExactOnlineSession.Activities.NotAnweredOutboundCallText"),
                                                         callInformation.ContactNumber,
                                                         callInformation.Start,
                                                         Math.Ceiling((callInformation.End - callInformation.Start).TotalMinutes)))
                                    ;

            // The description is URL-encoded because it is free text inside a query string.
            // Accounts go in the Account parameter and every other type in Contact.
            String url = contactInfo.Type == ContactTypes.Account
                           ? String.Format("{0}/docs/WflRequest.aspx?_Division_={1}&BCAction=0&Account={2}&Type=%7be0995b41-715c-48f1-aa6b-a9d3346c3438%7d&Description={3}",
                                           getEndpoint(),
                                           currentDivision,
                                           contactInfo.Id,
                                           HttpUtility.UrlEncode(description))
                           : String.Format("{0}/docs/WflRequest.aspx?_Division_={1}&BCAction=0&Contact={2}&Type=%7be0995b41-715c-48f1-aa6b-a9d3346c3438%7d&Description={3}",
                                           getEndpoint(),
                                           currentDivision,
                                           contactInfo.Id,
                                           HttpUtility.UrlEncode(description));
            launchUrl(url);

        }

        /// <summary>
        /// Parses exactly 17 digits: year, month, day, hour, minute, second and millisecond.
        /// Anything else, including an empty setting, yields null. The null provider means the
        /// current culture, and DateTimeStyles.None leaves Kind Unspecified.
        /// </summary>
        private DateTime? convertToDateTime(String s)
        {
            DateTime dt;
            if (DateTime.TryParseExact(s, "yyyyMMddHHmmssfff", null, DateTimeStyles.None, out dt))
            {
                return dt;
            }
            else
            {
                return null;
            }


        }
    }
}
