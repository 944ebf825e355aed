/*
 * Manages one logged-in session against a SugarCRM SOAP server and opens CRM pages in a browser
 * for phone contacts and calls. Login sets the service URL from configuration and stores the login
 * result, whose id every later lookup passes to a new ContactFinder. Lookups and call logging look
 * up the number with code 4 first, then code 2. Pages are opened by turning the SOAP URL back into
 * the web URL and appending module and action query strings. Login must succeed before any public
 * method other than Logout and IsActive. Those methods throw when loginResult is null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using SOLLAVEX.CRM.SugarCRM;
using System.Runtime;
namespace SOLLAVEX.CRM {
    class SugarCrmSession {
        /// <summary>
        /// Every setting below is read from the "SugarCRM Plug-in" section of this ini file, with
        /// the third argument used as the default.
        /// </summary>
        private ConfigurationManager configurationManager = new ConfigurationManager("3CXCRM.ini");
        private sugarsoap soap = null;
        /// <summary>
        /// Holds the accepted login response; its id is the session id sent with every SOAP call.
        /// Null means not logged in, and the public methods check exactly that.
        /// </summary>
        private set_entry_result loginResult = null;
        /// <summary>
        /// Kept in step with loginResult: set only after a successful Login and cleared by Logout.
        /// </summary>
        private bool isActive = false;

        public SugarCrmSession() {
            this.soap = new SOLLAVEX.CRM.SugarCRM.sugarsoap();
            // The setting is in seconds and the proxy timeout is in milliseconds, so the default
            // "20" gives 20000. A non-numeric value makes Convert.ToInt32 throw, so construction
            // fails.
            this.soap.Timeout = 1000 * Convert.ToInt32(configurationManager.GetValue(
                                                            "SugarCRM Plug-in",
                                                            "ConnectionTimeout",
                                                            "20"));
        }


        public bool IsActive {
            get { return isActive; }
        }


        /// <summary>
        /// Each byte becomes exactly two lowercase hex digits, so 0x0A gives "0a" and a 16-byte MD5
        /// hash gives 32 characters.
        /// </summary>
        private string convertToHexadecimal(byte[] data) {
            StringBuilder sb = new StringBuilder();
            for(int i = 0; i < data.Length; i++) {
                sb.AppendFormat("{0,2:x2}", data[i]);
            }
            return sb.ToString();
        }


        /// <summary>
        /// Hashes the text's bytes in the system default code page, so the resulting hex digest
        /// depends on that encoding for non-ASCII characters.
        /// </summary>
        private string computeMd5(string text) {
            MD5CryptoServiceProvider s = new MD5CryptoServiceProvider();
            byte[] md5Data = Encoding.Default.GetBytes(text);
            byte[] encodedData = s.ComputeHash(md5Data);
            return convertToHexadecimal(encodedData);
        }


        private void launchUrl(string url) {
            // The comparison is exact and case-sensitive, so only "True" uses the shell's default
            // handler. Any other value, such as "true", takes the custom-browser path.
            if(configurationManager.GetValue("SugarCRM Plug-in", "UseDefaultBrowser", "True") == "True") {
                Process.Start(url);
            }
            else {
                string customBrowser = configurationManager.GetValue("SugarCRM Plug-in", "CustomBrowser", "");
                if(String.IsNullOrEmpty(customBrowser)) {
                    throw new ApplicationException(LocalizedResourceManager.GetString("SugarCRM Plugin", "SugarCrmSession.Error.CustomBrowserIsEmpty"));
                }
                // The browser executable is started with the whole URL as its single argument
                // string.
                Process.Start(customBrowser, url);
            }
        }


        private name_value createNameValue(string name, string value) {
            name_value nameValue = new name_value();
            nameValue.name = name;
            nameValue.value = value;
            return nameValue;
        }


        /// <summary>
        /// Only opens a prefilled call edit form in the browser. Nothing is saved through SOAP, so
        /// the record exists only if the user saves the form.
        /// </summary>
        private void openCallLog(ContactInfo contactInfo, CallTypes callType, CallStates callState, DateTime startDt, DateTime endDt) {
            string url;

            // Open a new tab or window with the new call log record
            url = soap.Url.Replace("soap.php", "index.php") + "?module=Calls&action=EditView&return_module=Calls&return_action=DetailView";
            url += (callType == CallTypes.Inbound) ? "&direction=Inbound" : "&direction=Outbound";
            // Writes day-month-year with zero padding, then an encoded space and the time. For
            // example, the 7th of November at 9:05 gives "07-11-yyyy%2009:05".
            url += String.Format("&date_start={0:D2}-{1:D2}-{2:D4}%20{3:D2}:{4:D2}",
                startDt.Day,
                startDt.Month,
                startDt.Year,
                startDt.Hour,
                startDt.Minute);
            // Set the call duration only if the call was actually answered
            if(callState == CallStates.Answered) {
                TimeSpan duration = endDt - startDt;
                // Hours is the 0–23 component, so whole days are not carried. Minutes are cut down
                // to 45, 30 or 15, and anything under 30, including 0, becomes 15. For example, 1h
                // 38m gives hours 1 and minutes 30, and 0h 10m gives 0 and 15.
                url += String.Format("&duration_hours={0}&duration_minutes={1}",
                                     duration.Hours,
                                     duration.Minutes >= 45 ? 45 : duration.Minutes >= 30 ? 30 : 15);
            }
            else {
                url += "&duration_hours=0&duration_minutes=15";
            }
            // Open the call log associated with a specific contact
            switch(contactInfo.Type) {
                case ContactTypes.Account:
                    url += String.Format("&parent_type=Accounts&parent_id={0}", contactInfo.Id);
                    break;
                case ContactTypes.Contact:
                    url += String.Format("&parent_type=Contacts&parent_id={0}", contactInfo.Id);
                    break;
                case ContactTypes.Lead:
                    url += String.Format("&parent_type=Leads&parent_id={0}", contactInfo.Id);
                    break;
            }
            launchUrl(url);
        }


        /// <summary>
        /// Creates a contact holding only the work phone, then opens its edit view so the user can
        /// fill in the rest.
        /// </summary>
        private ContactInfo createNewContactRecord(string contactNumber) {
            List<name_value> newRecordValue = new List<name_value>();
            newRecordValue.Add(createNameValue("phone_work", contactNumber));
            // Create a new record
            set_entry_result result = soap.set_entry(loginResult.id, "Contacts", newRecordValue.ToArray());
            // Check if the record was actually created
            error_value errorValue = result.error;
            // A null error, or an error numbered 0, counts as success. A non-numeric number makes
            // Convert.ToInt32 throw a FormatException before anything is logged.
            if((errorValue != null) && (Convert.ToInt32(errorValue.number) != 0)) {
                LogHelper.Log(Environment.SpecialFolder.ApplicationData,
                              "SugarCRM.log",
                              "Server error trying to create new contact - ErrorNumber='" + errorValue.number + "' - ErrorName='" + errorValue.name + "' - ErrorDescription='" + errorValue.description + "'");
                throw new ApplicationException(errorValue.description);
            }
            // Open a new tab or window with the new contact record
            string newRecordUrl = soap.Url.Replace("soap.php", "index.php") +
                                  "?module=Contacts&action=EditView&return_module=Contacts&return_action=index&record=" + result.id;
            launchUrl(newRecordUrl);
            // The returned info is always typed Contact and carries the server-assigned id.
            return new ContactInfo(result.id, contactNumber, ContactTypes.Contact);
        }


        public void Login(string server, int port, string userName, string password) {
            // The service URL comes from configuration with index.php replaced by soap.php. The
            // other pages rebuild the web URL by reversing this replacement.
            this.soap.Url = configurationManager.GetValue(
                                "SugarCRM Plug-in",
                                "SugarCrmUrl",
                                "").Replace("index.php", "soap.php");
            user_auth u = new user_auth();
            u.user_name = userName;
            // Sends the MD5 hex digest unless the setting is exactly "True".
            u.password = configurationManager.GetValue("SugarCRM Plug-in",
                                                     "SendPassworkInPlainText",
                                                     "False") == "True" ? password : this.computeMd5(password);
            set_entry_result response = soap.login(u, "BRIVOLIA SugarCRM plug-in");
            error_value errorValue = response.error;
            // No error object means success. A numeric error number other than 0 throws its
            // description. A non-numeric number throws a message combining number and description.
            if(errorValue != null) {
                int result;
                if(Int32.TryParse(errorValue.number, out result)) {
                    if(result != 0) {
                        throw new ApplicationException(errorValue.description);
                    }
                }
                else {
                    throw new ApplicationException("Login error result: " + errorValue.number + " - description: " + errorValue.description);
                }
            }
            // Only set once the login response is accepted, so any exception above leaves the
            // session inactive and without a session id.
            loginResult = response;
            this.isActive = true;
        }


        /// <summary>
        /// Does nothing when not logged in. Local state is cleared even when the server call fails,
        /// so a later Login starts from a clean state.
        /// </summary>
        public void Logout() {
            if(loginResult != null) {
                try {
                    soap.logout(loginResult.id);
                }
                catch(Exception) {
                    // It's not possible to know if the session is really expired or not but
                    // here we handle the case when a SESSION EXPIRED exception was thrown.
                }
                loginResult = null;
                isActive = false;
            }
        }


        /// <summary>
        /// Like the other two Id lookups, this builds a ContactFinder with the current session id
        /// per call and passes the result through unchanged.
        /// </summary>
        public ContactInfo GetContactByLeadId(string phoneType, string leadId) {
            if(loginResult == null) {
                throw new ApplicationException(LocalizedResourceManager.GetString("SugarCRM Plugin", "SugarCrmSession.Error.NotLoggedIn"));
            }
            ContactFinder contactFinder = new ContactFinder(soap, loginResult.id);
            return contactFinder.GetContactByLeadId(phoneType, leadId);
        }


        public ContactInfo GetContactByContactId(string phoneType, string contactId) {
            if(loginResult == null) {
                throw new ApplicationException(LocalizedResourceManager.GetString("SugarCRM Plugin", "SugarCrmSession.Error.NotLoggedIn"));
            }
            ContactFinder contactFinder = new ContactFinder(soap, loginResult.id);
            return contactFinder.GetContactByContactId(phoneType, contactId);
        }


        public ContactInfo GetContactByAccountId(string phoneType, string accountId) {
            if(loginResult == null) {
                throw new ApplicationException(LocalizedResourceManager.GetString("SugarCRM Plugin", "SugarCrmSession.Error.NotLoggedIn"));
            }
            ContactFinder contactFinder = new ContactFinder(soap, loginResult.id);
            return contactFinder.GetContactByAccountId(phoneType, accountId);
        }


        /// <summary>
        /// Returns the found contact after opening its detail view. When createIfNotFound is true
        /// and no match exists, it creates a contact instead and opens that contact's edit view.
        /// When it is false, it throws.
        /// </summary>
        public ContactInfo ShowContactRecord(string contactNumber, bool createIfNotFound) {
            if(loginResult == null) {
                throw new ApplicationException(LocalizedResourceManager.GetString("SugarCRM Plugin", "SugarCrmSession.Error.NotLoggedIn"));
            }
            ContactFinder contactFinder = new ContactFinder(soap, loginResult.id);
            ContactInfo contactInfo = null;
            // First look for the contact as a lead
            contactInfo = contactFinder.GetContactInformation(contactNumber, 4);
            // If not found, look for the contact now
            if(contactInfo == null) {
                contactInfo = contactFinder.GetContactInformation(contactNumber, 2);
            }
            // If still not found and if so required: create a new contact with a new tab
            if(contactInfo == null) {
                if(createIfNotFound) {
                    return createNewContactRecord(contactNumber);
                }
                else {
                    throw new ApplicationException(LocalizedResourceManager.GetString("SugarCRM Plugin", "SugarCrmSession.Error.ContactNotFound"));
                }
            }
            // Open the record in a new tab or window
            string url = soap.Url.Replace("soap.php", "index.php");
            // Mirrors the parent-type mapping in openCallLog. An unknown type leaves the bare web
            // URL, which is still launched.
            switch(contactInfo.Type) {
                case ContactTypes.Account:
                    url += String.Format("?module=Accounts&offset=1&return_module=Accounts&action=DetailView&record={0}", contactInfo.Id);
                    break;
                case ContactTypes.Contact:
                    url += String.Format("?module=Contacts&offset=1&return_module=Contacts&action=DetailView&record={0}", contactInfo.Id);
                    break;
                case ContactTypes.Lead:
                    url += String.Format("?module=Leads&offset=1&return_module=Leads&action=DetailView&record={0}", contactInfo.Id);
                    break;
            }
            launchUrl(url);
            return contactInfo;
        }


        /// <summary>
        /// Uses the contact already attached to the call when present and only searches by number
        /// otherwise.
        /// </summary>
        public void StoreCallInformation(CallInformation callInformation) {
            if(loginResult == null) {
                throw new ApplicationException(LocalizedResourceManager.GetString("SugarCRM Plugin", "SugarCrmSession.Error.NotLoggedIn"));
            }
            ContactInfo contactInfo = callInformation.ContactInfo;
            ContactFinder contactFinder = new ContactFinder(soap, loginResult.id);
            if(contactInfo == null) {
                // First look for the contact as a lead
                contactInfo = contactFinder.GetContactInformation(callInformation.ContactNumber, 4);
                // If not found, look for the contact now
                if(contactInfo == null) {
                    contactInfo = contactFinder.GetContactInformation(callInformation.ContactNumber, 2);
                }
                // If still not found: exit without doing anything
                if(contactInfo == null) {
                    // Unlike ShowContactRecord, a missing contact here is only logged and the
                    // method returns quietly, so callers get no exception.
                    LogHelper.Log(Environment.SpecialFolder.ApplicationData,
                                  "SugarCRM.log",
                                  "Error storing call information: contact with phone number '" + callInformation.ContactNumber + "' could not be found.");
                    return;
                }
            }
            // Passes the call's start and end times so the form gets a start time and a rounded
            // duration.
            openCallLog(contactInfo, callInformation.CallType, callInformation.CallState, callInformation.Start, callInformation.End);
        }
    }
}
