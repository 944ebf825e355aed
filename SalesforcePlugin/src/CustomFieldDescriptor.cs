/*
 * Builds the Metadata API definition of a text formula field on Contact, Lead or Account. The
 * formula renders a hyperlink to a local HTTP endpoint on the given port, passing the user's
 * username, the chosen phone field's value and the record Id.
 */
using System;
using System.Text;

using SOLLAVEX.CRM.metadata;

namespace SOLLAVEX.CRM
{
	public class CustomFieldDescriptor
	{
		private CustomField customField;
		private string objectName;

		/// <summary>
		/// Gives the query parameter name that carries the record Id in the link; any other type
		/// throws ArgumentException.
		/// </summary>
		private string getFieldId(ContactTypes contactType)
		{
			switch (contactType)
			{
				case ContactTypes.Lead: return "LeadId";
				case ContactTypes.Contact: return "ContactId";
				case ContactTypes.Account: return "AccountId";
				default: throw new ArgumentException("Invalid ContactType: " + contactType);
			}
		}

		private string getHyperlinkLabel(ContactTypes contactType)
		{
			switch (contactType)
			{
				case ContactTypes.Lead: return LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Lead.Hyperlink");
				case ContactTypes.Contact: return LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.Hyperlink");
				case ContactTypes.Account: return LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Account.Hyperlink");
				default: throw new ArgumentException("Invalid ContactType: " + contactType);
			}
		}

		/// <summary>
		/// For example, port 8080 with "Fax" on a Contact fills {0} with 8080, {1} with the Fax
		/// field reference, {2} with ContactId and {3} with the localized Contact label formatted
		/// with "Fax".
		/// </summary>
		public CustomFieldDescriptor(string objectName, string fieldName, string description, string helpText, string label, int port, string phoneFieldName, ContactTypes contactType)
		{
			this.objectName = objectName;

			customField = new CustomField();
			// Custom field API names need the "__c" suffix, for example
			// "Contact.Call_via_BRIVOLIA_Fax__c".
			customField.fullName = objectName + "." + fieldName + "__c";
			customField.description = description;
			customField.inlineHelpText = helpText;
			customField.label = label;
			customField.type = FieldType.Text;
			// Without the Specified flag set to true, the XML serializer leaves the type element
			// out of the request.
			customField.typeSpecified = true;

			// The localized label is itself a format string, and its {0} receives the phone field
			// name. The values are URL-encoded, so a '+', a space or an '&' reaches the plug-in as is.
			customField.formula = string.Format(
				"HYPERLINK(\"http://localhost:{0}/SalesforceAPI.aspx?UserAccount=\"& URLENCODE($User.Username) &\"&Destination=\"&URLENCODE({1})&\"&{2}=\"&Id,\"{3}\")", 
				port, 
				phoneFieldName, 
				getFieldId(contactType),
				string.Format(getHyperlinkLabel(contactType), phoneFieldName
				));
		}

		public CustomField CustomField
		{
			get { return customField; }
			set { customField = value; }
		}

		public string ObjectName
		{
			get { return objectName; }
			set { objectName = value; }
		}
	}
}
