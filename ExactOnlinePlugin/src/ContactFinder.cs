using System.Collections.Generic;
using ExactOnline.Client.Models;
using ExactOnline.Client.Sdk.Controllers;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Finds the Exact Online record for a caller number. The records are read from the service
    /// and their numbers compared here, so no filter text is sent.
    /// </summary>
    internal class ContactFinder
    {
        private ExactOnlineClient client;

        public ContactFinder(ExactOnlineClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// SoleProprietorship looks among the person contacts (phone and mobile), Account among the
        /// accounts. The first matching record wins; null when none matches or for any other type.
        /// </summary>
        public ContactInfo GetContactInformation(string number, ContactTypes type)
        {
            int maxCompareLength = GeneralConfiguration.MaxCompareLength;

            if (type == ContactTypes.SoleProprietorship)
            {
                List<Contact> contacts = this.client.For<Contact>().Get();
                foreach (Contact contact in contacts)
                {
                    if (PhoneMatchHelper.TelephoneMatches(number, contact.Phone, false, maxCompareLength) ||
                        PhoneMatchHelper.TelephoneMatches(number, contact.Mobile, false, maxCompareLength))
                    {
                        return new ContactInfo(contact.ID.ToString(), number, ContactTypes.SoleProprietorship);
                    }
                }
            }
            else if (type == ContactTypes.Account)
            {
                List<Account> accounts = this.client.For<Account>().Get();
                foreach (Account account in accounts)
                {
                    if (PhoneMatchHelper.TelephoneMatches(number, account.Phone, false, maxCompareLength))
                    {
                        return new ContactInfo(account.ID.ToString(), number, ContactTypes.Account);
                    }
                }
            }
            return null;
        }
    }
}
