/*
 * Creates the call-link formula fields through the asynchronous Metadata API: six on Contact,
 * three on Lead and two on Account, with one create request per object. The create handler reads
 * results by position against the descriptor array passed as user state. When a field already
 * exists, it sends an update for that single field so it takes the current definition. Other
 * failures are thrown inside the handler, then caught and logged. The caller gets nothing back;
 * outcomes reach only the log.
 */
using System;
using System.Text;
using SOLLAVEX.CRM.metadata;

namespace SOLLAVEX.CRM
{
	public class FieldCreator
	{
		/// <summary>
		/// Its completed events reach every subscriber, so the handlers rely on the user state to
		/// know which descriptors a result belongs to.
		/// </summary>
		private MetadataService metadataBinding;
		
		/// <summary>
		/// The metadata array keeps the descriptors' order, so result i in the completion refers to
		/// descriptor i. The descriptor array travels as user state to keep that mapping.
		/// </summary>
		private void createCustomFields(CustomFieldDescriptor[] customFieldDescriptors)
		{
			Metadata[] metadataArray = new Metadata[customFieldDescriptors.Length];
			for (int i = 0; i < customFieldDescriptors.Length; i++)
			{
				metadataArray[i] = customFieldDescriptors[i].CustomField;
			}
			metadataBinding.createMetadataAsync(metadataArray, customFieldDescriptors);
		}

		private void metadataBinding_createMetadataCompleted(object sender, createMetadataCompletedEventArgs e)
		{
			try
			{
				CustomFieldDescriptor[] customFieldDescriptors = e.UserState as CustomFieldDescriptor[];
				// Reading e.Result rethrows an error from the call itself, which the catch below
				// logs.
				for (int i = 0; i < e.Result.Length; i++)
				{
					SaveResult result = e.Result[i];
					if (!result.success)
					{
						bool useUpdateCall = false;
						System.Text.StringBuilder builder = new System.Text.StringBuilder();
						// Joins all errors of one result. For example, two errors give
						// "StatusCode0='…' - Message0='…' - StatusCode1='…' - Message1='…'".
						for (int j = 0; j < result.errors.Length; j++)
						{
							if (j > 0) builder.Append(" - ");
							Error error = result.errors[j];
							builder.AppendFormat("StatusCode{0}='{1}' - Message{0}='{2}'", j, error.statusCode, error.message);
							// A duplicate developer name means the field already exists, so it is
							// updated instead of reported.
							if (error.statusCode == StatusCode.DUPLICATE_DEVELOPER_NAME) useUpdateCall = true;
						}

						// Only this one field is updated, with its descriptor as user state. Any
						// other failure throws out of the loop, so later results of the same batch
						// are not examined and only this failure is logged.
						if (useUpdateCall)
							metadataBinding.updateMetadataAsync(new Metadata[] { customFieldDescriptors[i].CustomField }, customFieldDescriptors[i]);
						else
							throw new System.ApplicationException("Custom field creation failed - " + builder.ToString());
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Salesforce.log", "Error creating Salesforce custom fields: " + ErrorHelper.GetErrorDescription(ex));
			}
		}

		private void metadataBinding_updateMetadataCompleted(object sender, updateMetadataCompletedEventArgs e)
		{
			try
			{
				// Each update request carries a single field, so only the first result is read.
				SaveResult result = e.Result[0];
				if (!result.success)
				{
					System.Text.StringBuilder builder = new System.Text.StringBuilder();
					for (int i = 0; i < result.errors.Length; i++)
					{
						if (i > 0) builder.Append(" - ");
						Error error = result.errors[i];
						builder.AppendFormat("StatusCode{0}='{1}' - Message{0}='{2}'", i, error.statusCode, error.message);
					}
					throw new System.ApplicationException("Custom field could not be updated - " + builder.ToString());
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Salesforce.log", "Error updating Salesforce custom fields: " + ErrorHelper.GetErrorDescription(ex));
			}
		}

		public FieldCreator(MetadataService metadataBinding)
		{
			this.metadataBinding = metadataBinding;
			// CreateCustomFields only sends requests and returns; all outcomes arrive later on
			// these two handlers.
			this.metadataBinding.createMetadataCompleted += new createMetadataCompletedEventHandler(metadataBinding_createMetadataCompleted);
			this.metadataBinding.updateMetadataCompleted += new updateMetadataCompletedEventHandler(metadataBinding_updateMetadataCompleted);
		}

		/// <summary>
		/// Sends three independent create requests without waiting between them, so their
		/// completions may arrive in any order. Running it again with another port reaches the
		/// existing fields through the duplicate-name update path and rewrites their links.
		/// </summary>
		public void CreateCustomFields(int port)
		{
			#region Contact

			// One field per Contact phone field searched by contact lookups; the same field name
			// can be used on each object because fullName is prefixed with the object name.
			CustomFieldDescriptor[] contactFieldDescriptors = new CustomFieldDescriptor[]
				{
					new CustomFieldDescriptor("Contact", "Call_via_BRIVOLIA_AssistantPhone", LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallAssistantPhoneDescription"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallAssistantPhoneHelpText"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallAssistantPhoneLabel"), port, "AssistantPhone", ContactTypes.Contact),
					new CustomFieldDescriptor("Contact", "Call_via_BRIVOLIA_Fax", LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallFaxDescription"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallFaxHelpText"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallFaxLabel"), port, "Fax", ContactTypes.Contact),
					new CustomFieldDescriptor("Contact", "Call_via_BRIVOLIA_HomePhone", LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallHomePhoneDescription"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallHomePhoneHelpText"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallHomePhoneLabel"), port, "HomePhone", ContactTypes.Contact),
					new CustomFieldDescriptor("Contact", "Call_via_BRIVOLIA_MobilePhone", LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallMobilePhoneDescription"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallMobilePhoneHelpText"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallMobilePhoneLabel"), port, "MobilePhone", ContactTypes.Contact),
					new CustomFieldDescriptor("Contact", "Call_via_BRIVOLIA_OtherPhone", LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallOtherPhoneDescription"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallOtherPhoneHelpText"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallOtherPhoneLabel"), port, "OtherPhone", ContactTypes.Contact),
					new CustomFieldDescriptor("Contact", "Call_via_BRIVOLIA_Phone", LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallPhoneDescription"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallPhoneHelpText"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Contact.CallPhoneLabel"), port, "Phone", ContactTypes.Contact),
				};

			createCustomFields(contactFieldDescriptors);

			#endregion

			#region Lead

			// Lead fields cover the three lead phone fields.
			CustomFieldDescriptor[] leadFieldDescriptors = new CustomFieldDescriptor[]
				{
					new CustomFieldDescriptor("Lead", "Call_via_BRIVOLIA_Fax", LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Lead.CallFaxDescription"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Lead.CallFaxHelpText"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Lead.CallFaxLabel"), port, "Fax", ContactTypes.Lead),
					new CustomFieldDescriptor("Lead", "Call_via_BRIVOLIA_MobilePhone", LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Lead.CallMobilePhoneDescription"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Lead.CallMobilePhoneHelpText"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Lead.CallMobilePhoneLabel"), port, "MobilePhone", ContactTypes.Lead),
					new CustomFieldDescriptor("Lead", "Call_via_BRIVOLIA_Phone", LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Lead.CallPhoneDescription"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Lead.CallPhoneHelpText"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Lead.CallPhoneLabel"), port, "Phone", ContactTypes.Lead),
				};

			createCustomFields(leadFieldDescriptors);

			#endregion

			#region Account

			// Account fields cover the two account phone fields.
			CustomFieldDescriptor[] accountFieldDescriptors = new CustomFieldDescriptor[]
				{
					new CustomFieldDescriptor("Account", "Call_via_BRIVOLIA_Fax", LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Account.CallFaxDescription"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Account.CallFaxHelpText"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Account.CallFaxLabel"), port, "Fax", ContactTypes.Account),
					new CustomFieldDescriptor("Account", "Call_via_BRIVOLIA_Phone", LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Account.CallPhoneDescription"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Account.CallPhoneHelpText"), LocalizedResourceManager.GetString("Salesforce Plugin", "SalesforceSession.CustomFieldDescriptor.Account.CallPhoneLabel"), port, "Phone", ContactTypes.Account)
				}; 

			createCustomFields(accountFieldDescriptors);

			#endregion
		}
	}
}
