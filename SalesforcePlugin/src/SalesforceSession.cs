/*
 * Wraps a Salesforce SOAP API session around two service bindings that share one session id. Login
 * authenticates, points the data binding at the returned server URL, and derives the metadata
 * binding's URL from it; only after that do the other calls work. ShowContactRecord and
 * StoreCallInformation use the data binding to look up a contact by phone number, first matching
 * the number's last 4 digits and then its last 2. ShowContactRecord then opens the record, or a
 * newly created Contact or Lead, in a browser picked from ini settings. StoreCallInformation saves
 * the call as a completed Task. When a SOAP fault's message starts with INVALID_SESSION_ID, these
 * calls clear the active flag before rethrowing, so callers can check IsActive and log in again.
 */
using System;
using System.Text;
using SOLLAVEX.CRM.enterprise;
using System.Diagnostics;

namespace SOLLAVEX.CRM
{
    public class SalesforceSession
    {
        /// <summary>
        /// Read by launchUrl to pick the browser and by createNewContactRecord to pick the record
        /// type.
        /// </summary>
        private ConfigurationManager configurationManager = new ConfigurationManager("3CXCRM.ini");

        /// <summary>
        /// Used for login, lookups and creates; Login replaces its Url and session header.
        /// </summary>
        private SforceService binding = null;

        /// <summary>
        /// Used only by CreateCustomFields, so Login must run before that call or it has no URL or
        /// session.
        /// </summary>
        private metadata.MetadataService metadataBinding = null;

        /// <summary>
        /// Set true only as the last step of Login; set false by Logout or when a call fails with
        /// INVALID_SESSION_ID.
        /// </summary>
        private bool isActive = false;

        public SalesforceSession()
        {
            binding = new SforceService();
            // SOAP client timeouts are in milliseconds, so each request may take up to 10 seconds.
            binding.Timeout = 10000;
            metadataBinding = new metadata.MetadataService();
            metadataBinding.Timeout = 10000;
        }

        /// <summary>
        /// Gets a value that indicates whether the session is valid or not
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
        }

        public void Login(string userName, string password, string securityToken)
        {
            LoginResult lr;
            try
            {
                LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Salesforce.log", "Sending Login request to URL: " + binding.Url);
                // The password and the security token are sent as one string, e.g. "pass" and
                // "TOK" become "passTOK".
                lr = binding.login(userName, password + securityToken);
            }
            catch (System.Web.Services.Protocols.SoapException sex)
            {
                // Only the API_DISABLED_FOR_ORG fault becomes a localized ApplicationException
                // with the fault's description; every other SOAP fault is rethrown unchanged.
                if (sex.Message.StartsWith("API_DISABLED_FOR_ORG"))
                {
                    throw new ApplicationException(String.Format(LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.Error.WebServicesAPINotAvailable"), ErrorHelper.GetErrorDescription(sex)));
                }
                else
                {
                    throw;
                }
            }
            // Once the client application has logged in successfully, it will use
            // the results of the login call to reset the endpoint of the service      
            binding.Url = lr.serverUrl;

            // Create a new session header object and set the session id to that
            // returned by the login
            binding.SessionHeaderValue = new SessionHeader();
            binding.SessionHeaderValue.sessionId = lr.sessionId;

            LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Salesforce.log", "Reconfiguring binding to send new requests to URL '" + lr.serverUrl + "'");

            // String.Replace swaps every "/c/" in the data URL for "/m/"; a URL without "/c/" is
            // used as is.
            metadataBinding.Url = binding.Url.Replace("/c/", "/m/");
            metadataBinding.SessionHeaderValue = new metadata.SessionHeader();
            metadataBinding.SessionHeaderValue.sessionId = lr.sessionId;

            // Set only after both bindings are configured; if Login throws earlier, the flag keeps
            // its previous value.
            isActive = true;
        }

        public void Logout()
        {
            // If logout throws, the flag is not cleared.
            binding.logout();
            isActive = false;
        }

        /// <summary>
        /// The port is passed through unchanged to FieldCreator, which works on the metadata
        /// binding.
        /// </summary>
        public void CreateCustomFields(int port)
        {
            try
            {
                FieldCreator fc = new FieldCreator(metadataBinding);
                fc.CreateCustomFields(port);
            }
            catch (System.Web.Services.Protocols.SoapException sex)
            {
                // The session is marked inactive but the fault still reaches the caller.
                if (sex.Message.StartsWith("INVALID_SESSION_ID"))
                {
                    isActive = false;
                }

                throw;
            }
        }

        /// <summary>
        /// Searches with the number's last 4 digits first and with its last 2 only if that finds
        /// nothing. Throws ApplicationException when nothing is found and createIfNotFound is
        /// false.
        /// </summary>
        public ContactInfo ShowContactRecord(string contactNumber, bool createIfNotFound)
        {
            try
            {
                // The finder is disposed on every exit, including the return statements and the
                // throw below.
                using (ContactFinder finder = new ContactFinder(binding))
                {

                    // try to find a record whose numbers end with the last 4 digits
                    ContactInfo ci = finder.GetContactInformation(contactNumber, 4);

                    // if no record was found, search with the last 2 digits
                    if (ci == null)
                    {
                        // Matching fewer trailing digits is a looser search, tried only when the
                        // 4-digit search returned null.
                        ci = finder.GetContactInformation(contactNumber, 2);
                    }

                    // how was the result?
                    // if a record was found, grab its Id and launch the browser
                    if (ci != null && !string.IsNullOrEmpty(ci.Id))
                    {
                        // clean contact Id
                        string contactId = ci.Id.Length > 3 ? ci.Id.Substring(0, ci.Id.Length - 3) : ci.Id;

                        // create URL to view record
                        string displayUrl = binding.Url.Substring(0, binding.Url.IndexOf("/", 8)).Replace("-api.salesforce.com", ".salesforce.com") + "/" + contactId;

                        launchUrl(displayUrl);

                        // If launchUrl throws, for example when no custom browser is set, the
                        // found record is not returned.
                        return ci;
                    }

                    // if no record was found, check if the option to create one is checked
                    if (createIfNotFound == true)
                    {
                        // A result that is non-null but has an empty Id also reaches this branch.
                        return createNewContactRecord(contactNumber);
                    }

                    // if no record was found and we were not asked to create a new one, stop now
                    throw new ApplicationException(LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.Error.ContactNotFound"));
                }
            }
            catch (System.Web.Services.Protocols.SoapException sex)
            {
                if (sex.Message.StartsWith("INVALID_SESSION_ID"))
                {
                    isActive = false;
                }

                throw;
            }
        }

        /// <summary>
        /// UseDefaultBrowser must equal "True" exactly (the default when the key is missing); any
        /// other value, including "true", starts the CustomBrowser executable with the URL as its
        /// argument.
        /// </summary>
        private void launchUrl(string url)
        {
            if (configurationManager.GetValue("Salesforce Plug-in", "UseDefaultBrowser", "True") == "True")
            {
                // Process.Start with a URL lets the shell open it in the default handler.
                Process.Start(url);
            }
            else
            {
                string browser = configurationManager.GetValue("Salesforce Plug-in", "CustomBrowser", "");
                if (string.IsNullOrEmpty(browser) == true)
                {
                    throw new ApplicationException(LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.Error.CustomBrowserIsEmpty"));
                }

                Process.Start(browser, url);
            }
        }

        /// <summary>
        /// CreateNewRecordType defaults to "Contact"; any other value creates a Lead, which also
        /// needs a placeholder Company.
        /// </summary>
        private ContactInfo createNewContactRecord(string contactNumber)
        {
            try
            {
                // save result is what is returned
                SaveResult sr = null;

                // create an instance of the type
                if (configurationManager.GetValue("Salesforce Plug-in", "CreateNewRecordType", "Contact") == "Contact")
                {
                    Contact c = new Contact();
                    c.LastName = "Edit Last Name";
                    c.Phone = contactNumber;
                    // One object is sent, so the first SaveResult belongs to it.
                    SaveResult[] srArr = binding.create(new sObject[] { c });
                    sr = srArr[0];
                }
                else
                {
                    Lead l = new Lead();
                    l.LastName = "Edit Last Name";
                    l.Company = "Edit Company";
                    l.Phone = contactNumber;
                    SaveResult[] srArr = binding.create(new sObject[] { l });
                    sr = srArr[0];
                }

                // was the save operation a success?
                if (sr.success)
                {
                    // clean contact Id                    
                    string contactId = sr.id.Length > 3 ? sr.id.Substring(0, sr.id.Length - 3) : sr.id;

                    // create URL to edit the new contact
                    string displayUrl = binding.Url.Substring(0, binding.Url.IndexOf("/", 8)).Replace("-api.salesforce.com", ".salesforce.com") + "/" + contactId + "/e";

                    // Same host and id trimming as in ShowContactRecord, with "/e" appended to
                    // open the new record for editing.
                    launchUrl(displayUrl);

                    // The result is typed as Contact even when a Lead was created.
                    return new ContactInfo(contactId, contactNumber, ContactTypes.Contact);
                }
                else
                {
                    // Only the first error's status code and message are reported.
                    Error err = sr.errors[0];
                    throw new ApplicationException(string.Format(LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.Error.CreatingContact"), err.statusCode, err.message));
                }
            }
            catch (System.Web.Services.Protocols.SoapException sex)
            {
                if (sex.Message.StartsWith("INVALID_SESSION_ID"))
                {
                    isActive = false;
                }

                throw;
            }
        }

        /// <summary>
        /// Uses the ContactInfo carried by the call if present, otherwise searches by number as
        /// ShowContactRecord does. A contact that cannot be found is only logged; exceptions come
        /// from a failed save or a SOAP fault.
        /// </summary>
        public void StoreCallInformation(CallInformation callInformation)
        {
            try
            {
                using (ContactFinder finder = new ContactFinder(binding))
                {

                    ContactInfo ci = callInformation.ContactInfo;

                    if (ci == null)
                    {
                        ci = finder.GetContactInformation(callInformation.ContactNumber, 4);
                    }

                    if (ci == null)
                    {
                        ci = finder.GetContactInformation(callInformation.ContactNumber, 2);
                    }

                    // A carried ContactInfo with an empty Id also ends here, without a search.
                    if (ci == null || string.IsNullOrEmpty(ci.Id))
                    {
                        LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Salesforce.log", "Error storing call information: contact with phone number '" + callInformation.ContactNumber + "' could not be found.");
                        return;
                    }

                    enterprise.Task task = new enterprise.Task();
                    task.ActivityDate = callInformation.Start;
                    task.ActivityDateSpecified = true;
                    // Convert.ToInt32 rounds fractional seconds to the nearest integer, with ties
                    // going to the even number, so a 90.6-second call is stored as 91. An End
                    // before Start gives a negative value.
                    task.CallDurationInSeconds = Convert.ToInt32((callInformation.End - callInformation.Start).TotalSeconds);
                    task.CallDurationInSecondsSpecified = true;
                    // Any call type other than Inbound is recorded as "Outbound".
                    task.CallType = callInformation.CallType == CallTypes.Inbound ? "Inbound" : "Outbound";
                    task.Status = "Completed";

                    // Picks one of four localized subject templates by direction and by whether
                    // the call was answered, formatting the contact number into it.
                    if (callInformation.CallType == CallTypes.Inbound)
                    {
                        if (callInformation.CallState == CallStates.Answered)
                        {
                            task.Subject = string.Format(LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.Activities.InboundCallText"), callInformation.ContactNumber);
                        }
                        else
                        {
                            task.Subject = string.Format(LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.Activities.MissedInboundCallText"), callInformation.ContactNumber);
                        }
                    }
                    else
                    {
                        if (callInformation.CallState == CallStates.Answered)
                        {
                            task.Subject = string.Format(LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.Activities.OutboundCallText"), callInformation.ContactNumber);
                        }
                        else
                        {
                            task.Subject = string.Format(LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.Activities.NotAnweredOutboundCallText"), callInformation.ContactNumber);
                        }
                    }

                    LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Salesforce.log", "Saving call information for Id='" + ci.Id + "' - Type='" + ci.Type + "'");
                    // Opportunities are linked through WhatId; every other contact type is linked
                    // through WhoId.
                    if (ci.Type == ContactTypes.Opportunity)
                    {
                        task.WhatId = ci.Id;
                    }
                    else
                    {
                        task.WhoId = ci.Id;
                    }

                    SaveResult[] sr = binding.create(new sObject[] { task });
                    // A save that fails without a SOAP fault is reported as an
                    // ApplicationException with the first error.
                    if (sr[0].success == false)
                    {
                        Error err = sr[0].errors[0];
                        throw new ApplicationException(string.Format(LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.Error.StoringCallInformation"), err.statusCode, err.message));
                    }
                }
            }
            catch (System.Web.Services.Protocols.SoapException sex)
            {
                // Unlike the other methods, this one logs the fault before clearing the flag and
                // rethrowing.
                LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Salesforce.log", "Error saving call information: " + ErrorHelper.GetErrorDescription(sex));
                if (sex.Message.StartsWith("INVALID_SESSION_ID"))
                {
                    isActive = false;
                }

                throw;
            }
        }
    }
}
