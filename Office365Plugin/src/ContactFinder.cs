/*
 * Finds the Exchange contact that owns a given phone number. GetContact calls findContact twice at
 * most: first matching on the number's last four characters, then on its last two if the first
 * pass confirmed nothing. Each findContact call sends one broad OR query to the mailbox's Contacts
 * folder and gets up to 100 candidates. It then checks every phone number on each candidate
 * against the caller's number with PhoneMatchHelper.TelephoneMatches, and the first contact that
 * passes is returned. The server query only narrows the candidates; the local comparison decides
 * the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Exchange.WebServices.Data;

namespace SOLLAVEX.CRM
{
    class ContactFinder
    {
        /// <summary>
        /// Exchange connection supplied by the caller and used for every FindItems call; this class
        /// neither creates nor disposes it, so its URL and credentials must already be set up.
        /// </summary>
        ExchangeService service;

        public ContactFinder(ExchangeService service)
        {
            this.service = service;
        }

        /// <summary>
        /// Returns the first confirmed contact or null. The four-character pass runs first because
        /// a longer substring matches fewer contacts, which keeps the true owner inside the
        /// 100-item window. A null contactNumber throws in findContact when it reads Length.
        /// </summary>
        public Contact GetContact(string contactNumber)
        {
            Contact contact = findContact(contactNumber, 4);
            if (contact == null)
            {
                // The two-character fallback matches many more contacts, so the real owner may
                // fall outside the first 100 results and be missed.
                contact = findContact(contactNumber, 2);
            }
            return contact;
        }

        /// <summary>
        /// Builds a server-side filter from a suffix of likeCriteriaLength characters, fetches
        /// candidates, and confirms them locally. Returns the first contact whose stored number
        /// matches, or null.
        /// </summary>
        Contact findContact(string contactNumber, int likeCriteriaLength)
        {
            // Keeps only the trailing characters; for "+15551234567" with length 4 the suffix is
            // "4567". A number no longer than the length, such as "123" with 4, is used whole.
            var numberSuffix = contactNumber.Length > likeCriteriaLength ? contactNumber.Substring(contactNumber.Length - likeCriteriaLength) : contactNumber;
            // Covers phone fields stored as a Skype URI: input "12345" also matches a field
            // holding exactly "skype:12345". Equality is used here, not a substring test.
            var skypeNumber = "skype:" + contactNumber;
            // OR joins all 38 conditions: a substring test on each of 19 phone fields plus an
            // exact Skype test on the same 19. A contact qualifies if any single condition holds.
            var searchFilters = new SearchFilter.SearchFilterCollection(LogicalOperator.Or);
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.AssistantPhone, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.BusinessFax, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.BusinessPhone, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.BusinessPhone2, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.Callback, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.CarPhone, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.CompanyMainPhone, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.HomeFax, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.HomePhone, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.HomePhone2, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.Isdn, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.MobilePhone, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.OtherFax, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.OtherTelephone, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.Pager, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.PrimaryPhone, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.RadioPhone, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.Telex, numberSuffix));
            searchFilters.Add(new SearchFilter.ContainsSubstring(ContactSchema.TtyTddPhone, numberSuffix));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.AssistantPhone, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.BusinessFax, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.BusinessPhone, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.BusinessPhone2, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.Callback, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.CarPhone, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.CompanyMainPhone, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.HomeFax, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.HomePhone, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.HomePhone2, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.Isdn, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.MobilePhone, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.OtherFax, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.OtherTelephone, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.Pager, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.PrimaryPhone, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.RadioPhone, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.Telex, skypeNumber));
            searchFilters.Add(new SearchFilter.IsEqualTo(ContactSchema.TtyTddPhone, skypeNumber));

            // Only the first 100 hits are fetched and no further pages are requested, so any
            // candidates past that point are never examined.
            ItemView view = new ItemView(100);

            // Searches only the mailbox's default Contacts folder; with the view's default shallow
            // traversal, its subfolders are not searched.
            FindItemsResults<Item> foundItems = service.FindItems(WellKnownFolderName.Contacts, searchFilters, view);

            // look through the results individually for a match. Work with the last N digits as specified through GeneralConfiguration.MaxCompareLength.
            int maxLength = GeneralConfiguration.MaxCompareLength;

            foreach (Contact matchedItem in foundItems)
            {
                if (matchedItem != null)
                {
                    // Gathers the same 19 fields the server filter tested, in the same order. Each
                    // one is read only after Contains shows it is set, so fields that are not set
                    // are skipped.
                    List<string> phoneNumbers = new List<string>();
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.AssistantPhone))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.AssistantPhone]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.BusinessFax))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.BusinessFax]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.BusinessPhone))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.BusinessPhone]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.BusinessPhone2))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.BusinessPhone2]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.Callback))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.Callback]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.CarPhone))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.CarPhone]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.CompanyMainPhone))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.CompanyMainPhone]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.HomeFax))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.HomeFax]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.HomePhone))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.HomePhone]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.HomePhone2))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.HomePhone2]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.Isdn))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.Isdn]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.MobilePhone))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.MobilePhone]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.OtherFax))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.OtherFax]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.OtherTelephone))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.OtherTelephone]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.Pager))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.Pager]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.PrimaryPhone))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.PrimaryPhone]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.RadioPhone))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.RadioPhone]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.Telex))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.Telex]);
                    }
                    if (matchedItem.PhoneNumbers.Contains(PhoneNumberKey.TtyTddPhone))
                    {
                        phoneNumbers.Add(matchedItem.PhoneNumbers[PhoneNumberKey.TtyTddPhone]);
                    }

                    // The server match is loose: suffix "4567" also hits a stored "0445671". Each
                    // gathered number is therefore re-checked against the full caller number,
                    // limited to maxLength characters. The first field that passes returns this
                    // contact, so any later candidate in the results is never looked at.
                    for (int j = 0; j < phoneNumbers.Count; j++)
                    {
                        if (PhoneMatchHelper.TelephoneMatches(contactNumber, phoneNumbers[j], false, maxLength))
                        {
                            return matchedItem;
                        }
                    }
                }
            }

            // No candidate passed the local check. When this was the four-character pass,
            // GetContact then retries with two characters.
            return null;
        }
    }
}
