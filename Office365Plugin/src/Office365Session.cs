/*
 * Holds one Exchange Web Services connection and performs two actions on it. ShowContactRecord
 * finds a contact by phone number, optionally creating it after asking for a name, and opens it in
 * a browser. StoreCallInformation appends a call note to a contact's body. Login builds the
 * ExchangeService and finds its endpoint by autodiscovery, and Logout drops it. Both actions throw
 * while isActive is false, so Login must succeed first.
 */
#region Using directives

using System;
using System.Text;
using System.Threading;
using System.Diagnostics;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Exchange.WebServices.Autodiscover;

#endregion

namespace SOLLAVEX.CRM
{
	internal class Office365Session
	{
		private ConfigurationManager configurationManager = new ConfigurationManager("3CXCRM.ini");
		/// <summary>
		/// Null before the first Login and after Logout, and replaced on every Login.
		/// </summary>
		private ExchangeService service;
		private bool isActive;
		
		public Office365Session()
		{
			 this.service = null;
		}

		public bool IsActive
		{
			 get
			 {
				  return isActive;
			 }
		}
		
		public void Login(String userName, String password, int timeoutSeconds)
		{
		  // A new login replaces the service, so the session is inactive until it succeeds.
		  isActive = false;
		  try
		  {
			  service = new ExchangeService(ExchangeVersion.Exchange2010_SP2);
			  // The timeout is in milliseconds, so 30 seconds becomes 30000.
			  service.Timeout = 1000 * timeoutSeconds;
			  service.Credentials = new WebCredentials(userName, password);
			  // Autodiscovery uses the user name as the e-mail address and follows only
			  // redirections that the callback below accepts.
			  service.AutodiscoverUrl(userName, redirectionUrlValidationCallback);

			  if (service.Url != null && !String.IsNullOrEmpty(service.Url.ToString()))
			  {
				  LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Office365.log", "Login succeded for user '" + userName + "'.");
				  isActive = true;
			  }
			  else
			  {
				  // Clears the service before throwing. This ApplicationException is not an
				  // AutodiscoverLocalException, so it leaves Login to the caller with isActive
				  // false.
				  Logout();
				  throw new ApplicationException(LocalizedResourceManager.GetString("Office365 Plugin", "Office365Session.Error.LoggedFailed"));
			  }
		  }
		  catch (AutodiscoverLocalException ex)
		  {
			  LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Office365.log", "Autodiscovery error - using default Office365 URL: " + ErrorHelper.GetErrorDescription(ex));
			  // Here the service keeps its credentials, gets the fixed default URL, and the
			  // session counts as active. Any other exception leaves isActive false and
			  // propagates.
			  service.Url = new Uri(Constants.DefaultOffice365ServiceUrl);
			  isActive = true;
		  }
		}

		private Contact createNewContactRecord(String contactName, String contactNumber)
		{
			 Contact contact = new Contact(service);
			 contact.GivenName = contactName;
			 contact.PhoneNumbers[PhoneNumberKey.BusinessPhone] = contactNumber;
			 contact.Save();
			 // Save creates the item on the server, and Load then reads its properties back so the
			 // caller can use contact.Id.
			 contact.Load();

			 return contact;
		}

		private static bool redirectionUrlValidationCallback(String redirectionUrl)
		{
			Uri redirectionUri = new Uri(redirectionUrl);
			// Only https redirections are accepted.
			return redirectionUri.Scheme == "https";
		}

		private void launchUrl(string url)
		{
			LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Office365.log", "Opening contact in Office365 using URL " + url);

			// Settings are read on each call, so a browser choice saved from the settings page
			// applies without a new login.
			if (configurationManager.GetValue("Office365 Plug-in", "UseDefaultBrowser", "True") == "True")
			{
				Process.Start(url);
			}
			else
			{
				String customBrowser = configurationManager.GetValue("Office365 Plug-in", "CustomBrowser", "");

				if (String.IsNullOrEmpty(customBrowser))
				{
					throw new ApplicationException(LocalizedResourceManager.GetString("Office365 Plugin", "Office365Session.Error.CustomBrowserIsEmpty"));
				}

				Process.Start(customBrowser, url);
			}
		}

		public void Logout()
		{
			 isActive = false;
			 this.service = null;
		}

		public ContactInfo ShowContactRecord(String contactNumber, bool createIfNotFound)
		{
			if (!isActive)
			{
				throw new ApplicationException(LocalizedResourceManager.GetString("Office365 Plugin", "Office365Session.Error.NotLoggedIn"));
			}
			
			ContactFinder contactFinder = new ContactFinder(service);
			Contact contact = contactFinder.GetContact(contactNumber);

			if (contact == null)
			{
				if (createIfNotFound)
				{
					// The form is disposed when the block ends. Cancelling it throws the same
					// not-found error as when creation is not allowed.
					using (EnterContactNameForm form = new EnterContactNameForm())
					{
						if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							contact = createNewContactRecord(form.ContactName, contactNumber);
						}
						else
						{
							throw new ApplicationException(LocalizedResourceManager.GetString("Office365 Plugin", "Office365Session.Error.ContactNotFound"));
						}
					}
				}
				else
				{
					throw new ApplicationException(LocalizedResourceManager.GetString("Office365 Plugin", "Office365Session.Error.ContactNotFound"));
				}
			}
		
			// The UniqueId is URL-encoded to fit as a query value. The returned ContactInfo
			// carries the same id.
			launchUrl(Constants.OpenContactBaseUrl + "?ItemID=" + System.Web.HttpUtility.UrlEncode(contact.Id.UniqueId));
			
			return new ContactInfo(contact.Id.UniqueId, contactNumber, ContactTypes.Unknown);
		}

		public void StoreCallInformation(CallInformation callInformation)
		{
			if (!isActive)
			{
				throw new ApplicationException(LocalizedResourceManager.GetString("Office365 Plugin", "Office365Session.Error.NotLoggedIn"));
			}
			
			Contact contact = null;
			ContactFinder contactFinder = new ContactFinder(service);

			ContactInfo contactInfo = callInformation.ContactInfo;
			if (contactInfo != null)
			{
				// An id from ContactInfo, such as the UniqueId that ShowContactRecord returns, is
				// bound first. The number is looked up only if that yields nothing.
				contact = Contact.Bind(service, new ItemId(contactInfo.Id));
			}

			if (contact == null)
			{
				contact = contactFinder.GetContact(callInformation.ContactNumber);
			}

			if (contact == null)
			{
				 LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Office365.log", "Error storing call information: contact with phone number '" + callInformation.ContactNumber + "' could not be found.");
				 // A contact that cannot be found is only logged. The call is not stored and no
				 // exception reaches the caller.
				 return;
			}

			// Inbound calls and all other call types each choose between an answered and an
			// unanswered template. Each template gets the number, the start time and the duration
			// in minutes rounded up, so a 61-second call shows 2 and a zero-length call shows 0.
			String activityText = callInformation.CallType == CallTypes.Inbound ?
				callInformation.CallState == CallStates.Answered ?
					 String.Format(LocalizedResourceManager.GetString("Office365 Plugin", "Office365Session.Activities.InboundCallText"), callInformation.ContactNumber, callInformation.Start, Math.Ceiling((callInformation.End - callInformation.Start).TotalMinutes)) :
					 String.Format(LocalizedResourceManager.GetString("Office365 Plugin", "Office365Session.Activities.MissedInboundCallText"), callInformation.ContactNumber, callInformation.Start, Math.Ceiling((callInformation.End - callInformation.Start).TotalMinutes))
				:
				callInformation.CallState == CallStates.Answered ?
					 String.Format(LocalizedResourceManager.GetString("Office365 Plugin", "Office365Session.Activities.OutboundCallText"), callInformation.ContactNumber, callInformation.Start, Math.Ceiling((callInformation.End - callInformation.Start).TotalMinutes)) :
					 String.Format(LocalizedResourceManager.GetString("Office365 Plugin", "Office365Session.Activities.NotAnweredOutboundCallText"), callInformation.ContactNumber, callInformation.Start, Math.Ceiling((callInformation.End - callInformation.Start).TotalMinutes));

			StringBuilder bodyText = new StringBuilder();
			// An empty body becomes just the note. A plain-text body is rebuilt, HTML-encoded, with
			// "<br/>" after each non-empty line, dropping blank lines, before the note is added. An
			// HTML body gets the note inserted before its closing tag, in any case, or at its end.
			if (String.IsNullOrEmpty(contact.Body.Text))
			{
				bodyText.Append(activityText);
			}
			else if (contact.Body.BodyType == BodyType.Text)
			{
				String[] lines = contact.Body.Text.Split('\n');
				foreach (String line in lines)
				{
					if (!String.IsNullOrEmpty(line))
					{
						bodyText.Append(System.Web.HttpUtility.HtmlEncode(line));
						bodyText.Append("<br/>");
					}
				}
				bodyText.Append(activityText);
			}
			else
			{
				int bodyEnd = contact.Body.Text.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase);
				// For "<html><body>x</body></html>" the note goes in as "<br/>" plus the text just
				// before "</body>".
				bodyText.Append(contact.Body.Text.Insert(bodyEnd < 0 ? contact.Body.Text.Length : bodyEnd, "<br/>" + activityText));
			}
			
			// Whatever the original type was, the body is saved as HTML.
			contact.Body = new MessageBody(BodyType.HTML, bodyText.ToString());
			// AlwaysOverwrite replaces the server's body even if the contact changed after it was
			// read.
			contact.Update(ConflictResolutionMode.AlwaysOverwrite);
		}
	}
}
