/*
 * Searches the signed-in user's Google contacts for one whose phone number matches a given number.
 * GetGoogleContact builds a ContactsRequest from the settings given to the constructor. The
 * findContact overloads then page through the default contacts feed, up to 1000 entries per page.
 * They test every phone number of every contact with PhoneMatchHelper and return the first
 * matching contact, or null if none matches.
 */
using Google.GData.Client;
using Google.Contacts;
using Google.GData.Contacts;

namespace SOLLAVEX.CRM
{
    internal class ContactFinder
    {
        private RequestSettings settings;

        /// <summary>
        /// Scans one page in feed order and stops at the first matching phone, so when several
        /// contacts match, the earliest one in the feed is returned.
        /// </summary>
        private Contact findContact(ContactsRequest cr, Feed<Contact> f, string contactNumber, bool exactMatch, int maxCompareLength)
        {
            foreach (Contact x in f.Entries)
            {
                foreach (Google.GData.Extensions.PhoneNumber y in x.Phonenumbers)
                {
                    if (PhoneMatchHelper.TelephoneMatches(contactNumber, y.Value, exactMatch, maxCompareLength))
                        return x;
                }
            }
            return null; // no contact found
        }

        private Contact findContact(ContactsRequest cr, string contactNumber, bool exactMatch)
        {
            int maxCompareLength = GeneralConfiguration.MaxCompareLength;

            ContactsQuery qry = new ContactsQuery(ContactsQuery.CreateContactsUri("default"));
            qry.NumberToRetrieve = 1000; // Retrieve up to 1000 users

            Feed<Contact> feed = cr.Get<Contact>(qry);

            // Each pass asks for the next page of the same query, and a null page ends the search
            // with null.
            while (feed != null)
            {
                Contact contact = findContact(cr, feed, contactNumber, exactMatch, maxCompareLength);
                if (contact != null)
                    return contact;
                feed = cr.Get<Contact>(feed, FeedRequestType.Next);
            }
            return null;
        }

        public ContactFinder(RequestSettings settings)
        {
            this.settings = settings;
        }
        
        public Contact GetGoogleContact(string contactNumber, bool exactMatch)
        {
            ContactsRequest cr = new ContactsRequest(settings);
            return findContact(cr, contactNumber, exactMatch);
        }
    }
}
