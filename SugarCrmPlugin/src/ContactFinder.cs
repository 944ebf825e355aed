using System;
using System.Collections.Generic;
using System.Security;

using SOLLAVEX.CRM.SugarCRM;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Looks a caller up in SugarCRM's Leads, then Contacts, then Accounts, and reads the phone
    /// number of a given record for click-to-dial.
    /// </summary>
    public class ContactFinder
    {
        /// <summary>
        /// Number of records asked for in each get_entry_list page.
        /// </summary>
        private const int PageSize = 100;
        /// <summary>
        /// The error number the service answers with when it does not know the session.
        /// </summary>
        private const string InvalidSessionErrorNumber = "11";

        private static readonly string[] leadPhoneFields = new string[] { "phone_home", "phone_mobile", "phone_work", "phone_other", "phone_fax" };
        private static readonly string[] contactPhoneFields = new string[] { "phone_home", "phone_mobile", "phone_work", "phone_other", "phone_fax" };
        private static readonly string[] accountPhoneFields = new string[] { "phone_office", "phone_alternate", "phone_fax" };

        private sugarsoap soap;
        private string sessionId;
        private string contactNumber = string.Empty;

        #region Constructors

        public ContactFinder(sugarsoap soap, string sessionId)
        {
            this.soap = soap;
            this.sessionId = sessionId;
        }

        #endregion

        /// <summary>
        /// Returns the first lead, contact or account with a phone field matching the number, or null.
        /// </summary>
        /// <param name="contactNumber">The caller's number.</param>
        /// <param name="likeCriteriaLength">How many trailing digits the server-side filter uses.</param>
        public ContactInfo GetContactInformation(string contactNumber, int likeCriteriaLength)
        {
            this.contactNumber = contactNumber;

            // The server-side filter uses only the trailing digits. For example, "+441234567890"
            // with length 4 gives "7890". Shorter numbers are used whole.
            string likeCriteria = contactNumber.Length > likeCriteriaLength
                ? contactNumber.Substring(contactNumber.Length - likeCriteriaLength)
                : contactNumber;

            ContactInfo result = searchIn("Leads", "leads", leadPhoneFields, ContactTypes.Lead, likeCriteria);

            if (result == null)
            {
                result = searchIn("Contacts", "contacts", contactPhoneFields, ContactTypes.Contact, likeCriteria);
            }

            if (result == null)
            {
                result = searchIn("Accounts", "accounts", accountPhoneFields, ContactTypes.Account, likeCriteria);
            }

            return result;
        }

        /// <summary>
        /// Returns the lead whose Number is its phoneType field, or null.
        /// </summary>
        public ContactInfo GetContactByLeadId(string phoneType, string id)
        {
            return getContactById("Leads", ContactTypes.Lead, phoneType, id);
        }

        /// <summary>
        /// Returns the contact whose Number is its phoneType field, or null.
        /// </summary>
        public ContactInfo GetContactByContactId(string phoneType, string id)
        {
            return getContactById("Contacts", ContactTypes.Contact, phoneType, id);
        }

        /// <summary>
        /// Returns the account whose Number is its phoneType field, or null.
        /// </summary>
        public ContactInfo GetContactByAccountId(string phoneType, string id)
        {
            return getContactById("Accounts", ContactTypes.Account, phoneType, id);
        }

        #region Private methods

        private ContactInfo searchIn(string moduleName, string tableName, string[] phoneFields, ContactTypes contactType, string likeCriteria)
        {
            List<string> conditions = new List<string>();
            foreach (string phoneField in phoneFields)
            {
                conditions.Add(string.Format("{0}.{1} LIKE '%{2}'", tableName, phoneField, escapeSql(likeCriteria)));
            }

            List<string> selectFields = new List<string>(phoneFields);
            selectFields.Insert(0, "id");

            int maxCompareLength = GeneralConfiguration.MaxCompareLength;
            int offset = 0;
            get_entry_list_result result;

            do
            {
                result = soap.get_entry_list(sessionId, moduleName, string.Join(" OR ", conditions.ToArray()), "", offset, selectFields.ToArray(), PageSize, 0);
                checkError(result.error);

                for (int i = 0; result.entry_list != null && i < result.entry_list.Length; i++)
                {
                    entry_value entry = result.entry_list[i];

                    for (int j = 0; entry.name_value_list != null && j < entry.name_value_list.Length; j++)
                    {
                        name_value field = entry.name_value_list[j];

                        // The LIKE filter only narrows the candidates. The real match is decided
                        // here, with the first matching field of the first matching record winning.
                        if (Array.IndexOf(phoneFields, field.name) >= 0 &&
                            PhoneMatchHelper.TelephoneMatches(contactNumber, field.value, false, maxCompareLength))
                        {
                            return new ContactInfo(entry.id, contactNumber, contactType);
                        }
                    }
                }

                offset = result.next_offset;
            }
            while (result.result_count == PageSize);

            return null;
        }

        private ContactInfo getContactById(string moduleName, ContactTypes contactType, string phoneType, string id)
        {
            get_entry_result result = soap.get_entry(sessionId, moduleName, id, new string[] { "id", phoneType });
            checkError(result.error);

            for (int i = 0; result.entry_list != null && i < result.entry_list.Length; i++)
            {
                entry_value entry = result.entry_list[i];

                for (int j = 0; entry.name_value_list != null && j < entry.name_value_list.Length; j++)
                {
                    if (entry.name_value_list[j].name == phoneType && !string.IsNullOrEmpty(entry.name_value_list[j].value))
                    {
                        return new ContactInfo(entry.id, entry.name_value_list[j].value, contactType);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// An error number other than "0" fails the lookup. An unknown session is reported as a
        /// SecurityException, so that the caller logs in again and retries.
        /// </summary>
        private static void checkError(error_value error)
        {
            if (error == null || string.IsNullOrEmpty(error.number) || error.number == "0")
            {
                return;
            }

            if (error.number == InvalidSessionErrorNumber)
            {
                throw new SecurityException(error.description);
            }

            throw new ApplicationException(error.description);
        }

        /// <summary>
        /// Backslashes are doubled first, so the ones added before quotes are not doubled again.
        /// For example, O'Neil becomes O\'Neil.
        /// </summary>
        private static string escapeSql(string value)
        {
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        #endregion
    }
}
