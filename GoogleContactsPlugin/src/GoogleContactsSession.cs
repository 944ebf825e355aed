/*
 * Holds the Google contacts connection for the plug-in. Login builds OAuth2 request settings from
 * the stored access and refresh tokens, and every later request uses them through ContactFinder
 * and ContactsRequest. ShowContactRecord finds a contact by phone number, creates it if asked to,
 * and opens its page in a browser. StoreCallInformation appends a line describing a call to the
 * contact's notes. Both methods throw unless Login has completed and Logout has not been called
 * since.
 */
using System;
using System.Text;
using Google.GData.Client;
using Google.Contacts;
using Google.GData.Extensions;
using Google.GData.Contacts;

namespace SOLLAVEX.CRM
{
	internal class GoogleContactsSession
	{
        /// <summary>
        /// Null before Login and after Logout; every ContactsRequest in this class is built from
        /// it.
        /// </summary>
        private RequestSettings settings;
        private ConfigurationManager configurationManager = new ConfigurationManager("3CXCRM.ini");
        /// <summary>
        /// Set only at the end of Login, after the test query returns, so a Login that throws
        /// leaves the session inactive.
        /// </summary>
        private bool isActive;

        private void launchUrl(string url)
        {
            LogHelper.Log(Environment.SpecialFolder.ApplicationData, "GoogleContacts.log", "Opening contact in Google using URL " + url);
           
            #region Open the browser url
            // The stored settings are read on every call, so a browser choice saved in the panel
            // takes effect without logging in again.
            if (this.configurationManager.GetValue("Google Contacts Plug-in", "UseDefaultBrowser", "True") == "True")
                System.Diagnostics.Process.Start(url);
            else
            {
                string customBrowser = this.configurationManager.GetValue("Google Contacts Plug-in", "CustomBrowser", "");
                // There is no fallback to the default browser here: a blank custom path throws.
                if (string.IsNullOrEmpty(customBrowser))
                {
                    throw new ApplicationException(LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsSession.Error.CustomBrowserIsEmpty"));
                }
                else
                    System.Diagnostics.Process.Start(customBrowser, url);
            }
            #endregion
        }

        /// <summary>
        /// The new contact carries only this number, as its primary work phone, in the user's
        /// default contacts. The entry returned by the server supplies the Id that
        /// ShowContactRecord uses to build the URL.
        /// </summary>
        private Contact createNewContactRecord(string contactNumber)
        {
            Contact contact = new Contact();

            PhoneNumber contactPhoneNumber = new PhoneNumber();
            contactPhoneNumber.Primary = true;
            contactPhoneNumber.Rel = ContactsRelationships.IsWork; 
            contactPhoneNumber.Value = contactNumber;

            contact.Phonenumbers.Add(contactPhoneNumber);

            Uri personalContactUri = new Uri(ContactsQuery.CreateContactsUri("default"));

            ContactsRequest cr = new ContactsRequest(this.settings);
            return cr.Insert<Contact>(personalContactUri, contact);
        }

        private void doDummyQuery()
        {
            // This is needed, bizzare but true, to avoid certain deadlocks in the library. This happens when we call functions that should not be called
            ContactFinder x = new ContactFinder(this.settings);
            // This will cause the System.Net.ServicePointManager to be setup for our application
            x.GetGoogleContact("1234567890", true);
        }
        public GoogleContactsSession()
		{
            this.settings = null;
        }

        public bool IsActive
        {
            get { return this.isActive; }
        }

        public void Login()
        {
			// Tokens that the panel never stored become empty strings here instead of raising an
			// error.
			OAuth2Parameters oAuth2Parameters = new OAuth2Parameters()
			{
				ClientId = Constants.OAuth2ClientId,
				ClientSecret = Constants.OAuth2ClientSecret,
				RedirectUri = Constants.OAuth2RedirectUri,
				Scope = Constants.OAuth2Scope,
				ApprovalPrompt = "force",
				AccessToken = this.configurationManager.GetValue("Google Contacts Plug-in", "OAuth2Parameters_AccessToken", ""),
				RefreshToken = this.configurationManager.GetValue("Google Contacts Plug-in", "OAuth2Parameters_RefreshToken", "")
			};
			this.settings = new RequestSettings("BRIVOLIA Google Contacts Plug-in", oAuth2Parameters);
			// ConnectionTimeout is in seconds and is converted to milliseconds, so the default 30
			// gives 30000. A non-numeric value makes Convert.ToInt32 throw before the session
			// becomes active.
			this.settings.Timeout = 1000 * Convert.ToInt32(this.configurationManager.GetValue("Google Contacts Plug-in", "ConnectionTimeout", "30"));
            // This is a real lookup with exact matching, so unless the number matches, Login pages
            // through the user's entire contact list before it returns.
            this.doDummyQuery();
            this.isActive = true;
        }

        public void Logout()
        {
            this.isActive = false;
            this.settings = null;
        }

        public ContactInfo ShowContactRecord(string contactNumber, bool createIfNotFound)
        {
            if (!this.isActive)
                throw new ApplicationException(LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsSession.Error.NotLoggedIn"));

            // Lookups here use non-exact matching, unlike the exact match used in doDummyQuery.
            ContactFinder finder = new ContactFinder(this.settings);

            Contact contactEntry = finder.GetGoogleContact(contactNumber, false);
            if (contactEntry == null)
            {
                if (createIfNotFound)
                {
                    contactEntry = createNewContactRecord(contactNumber);
                }
                else
                {
                    throw new ApplicationException(LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsSession.Error.ContactNotFound"));
                }
            }

            #region Build the URL for the contact to be shown in a web browser
            string openContactBaseUrl = this.configurationManager.GetValue("Google Contacts Plug-in", "OpenContactBaseUrl", Constants.DefaultOpenContactBaseUrl);
            // Only the part of the Id after its last '/' is appended; for example, an Id ending in
            // "/base/abc123" yields the base URL followed by "abc123". An Id with no '/' gives
            // LastIndexOf -1, so the whole Id is used.
            this.launchUrl(openContactBaseUrl + contactEntry.Id.Substring(contactEntry.Id.LastIndexOf('/') + 1));
            #endregion Build the URL for the contact to be shown in a web browser

            // Returns the full Id, not the trimmed part used in the URL.
            return new ContactInfo(contactEntry.Id, contactNumber, ContactTypes.Unknown);
        }

        public void StoreCallInformation(CallInformation callInformation)
        {
            if (!this.isActive)
                throw new ApplicationException(LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsSession.Error.NotLoggedIn"));

            ContactFinder finder = new ContactFinder(this.settings);
            // A missing contact is logged and skipped instead of thrown as in ShowContactRecord,
            // and no contact is created here.
            Contact contactEntry = finder.GetGoogleContact(callInformation.ContactNumber, false);
            if (contactEntry == null)
            {
                LogHelper.Log(Environment.SpecialFolder.ApplicationData, "GoogleContacts.log", "Error storing call information: contact with phone number '" + callInformation.ContactNumber + "' could not be found.");
                return;
            }

            #region Add the call information text to the note
            // Picks one of four localized templates by direction (inbound or otherwise) and by
            // whether the call was answered. Each template gets the number, the start time and the
            // duration rounded up to whole minutes; for example, a call of 2 minutes 10 seconds
            // shows as 3.
            string newText = callInformation.CallType == CallTypes.Inbound ? callInformation.CallState == CallStates.Answered ? string.Format(LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsSession.Activities.InboundCallText"), callInformation.ContactNumber, callInformation.Start, Math.Ceiling((callInformation.End - callInformation.Start).TotalMinutes)) : string.Format(LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsSession.Activities.MissedInboundCallText"), callInformation.ContactNumber, callInformation.Start, Math.Ceiling((callInformation.End - callInformation.Start).TotalMinutes)) : callInformation.CallState == CallStates.Answered ? string.Format(LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsSession.Activities.OutboundCallText"), callInformation.ContactNumber, callInformation.Start, Math.Ceiling((callInformation.End - callInformation.Start).TotalMinutes)) : string.Format(LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsSession.Activities.NotAnweredOutboundCallText"), callInformation.ContactNumber, callInformation.Start, Math.Ceiling((callInformation.End - callInformation.Start).TotalMinutes));
            // Appends on a new line so earlier notes are kept; if the note is empty, the new text
            // becomes the whole note.
            contactEntry.Content = string.IsNullOrEmpty(contactEntry.Content) ? newText : contactEntry.Content + System.Environment.NewLine + newText;
            #endregion

            #region Save the note
            ContactsRequest cr = new ContactsRequest(this.settings);
            // Sends the whole modified entry back; until this call succeeds, the new note exists
            // only in the local object.
            cr.Update(contactEntry);
            #endregion
        }
    }
}
