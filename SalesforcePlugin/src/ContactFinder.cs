/*
 * Resolves a phone number to a Salesforce Contact, Lead or Account by launching up to three
 * asynchronous SOQL queries and blocking the caller until the answer is decided by priority.
 * GetContactInformation resets the per-lookup state, reads each object type's priority slot from
 * configuration and launches one query per slot. The completion handlers scan each page of
 * records, request further pages while a query is not done, and set that slot's wait handle once
 * it finds a match or runs out. getAsyncQueryResult then waits on the slots in index order. The
 * results array, the wait handles and the lookup tag are shared between the calling thread and the
 * completion callbacks.
 */
using System;
using System.Threading;

using SOLLAVEX.CRM.enterprise;

namespace SOLLAVEX.CRM
{
	public class ContactFinder : IDisposable
	{
		/// <summary>
		/// All queries of this finder go out through this binding, and its completion events reach
		/// every finder subscribed to it.
		/// </summary>
		private SforceService binding;
		/// <summary>
		/// Read again on every lookup, so a changed priority in the configuration file takes effect
		/// at the next call.
		/// </summary>
		private ConfigurationManager configurationManager = new ConfigurationManager("3CXCRM.ini");
		/// <summary>
		/// The full number of the current lookup; the search methods compare each record's phones
		/// against it, so it is set before any query is launched.
		/// </summary>
		private string contactNumber = string.Empty;
		/// <summary>
		/// One entry per priority slot, written by a completion callback before it sets that slot's
		/// handle and read by the caller only after WaitOne on that handle.
		/// </summary>
		private ContactInfo[] results = new ContactInfo[3];
		private AutoResetEvent[] waitHandles = new AutoResetEvent[3];
		/// <summary>
		/// Tags the queries of the current lookup. Completions carrying another tag belong to an
		/// earlier lookup, or to another finder on the same binding, and are ignored.
		/// </summary>
		private object lookup;
		
		#region Constructors

		public ContactFinder(SforceService binding)
		{
			this.binding = binding;
			// Subscribing on the binding means completions of queries from other finders on the
			// same binding arrive here too, which the lookup tag filters out.
			binding.queryCompleted += new queryCompletedEventHandler(binding_queryCompleted);
			binding.queryMoreCompleted += new queryMoreCompletedEventHandler(binding_queryMoreCompleted);
		}

		#endregion

		#region IDisposable

		public void Dispose()
		{
			// Removal works with a new delegate because delegates to the same method on the same
			// instance compare equal.
			binding.queryCompleted -= new queryCompletedEventHandler(binding_queryCompleted);
			binding.queryMoreCompleted -= new queryMoreCompletedEventHandler(binding_queryMoreCompleted);
		}

		#endregion

		public ContactInfo GetContactInformation(string contactNumber, int likeCriteriaLength)
		{
			this.contactNumber = contactNumber;

			initializeAsyncQuery();

			// Each value names the slot an object type takes. With the defaults, Contacts 0, Leads
			// 1 and Accounts -1, contacts go to slot 0, leads to slot 1 and slot 2 stays empty, so
			// accounts are not searched.
			int lookupContactsOrder = Convert.ToInt32(configurationManager.GetValue("Salesforce Plug-in", "LookupContactsOrder", "0"));
			int lookupLeadsOrder = Convert.ToInt32(configurationManager.GetValue("Salesforce Plug-in", "LookupLeadsOrder", "1"));
			int lookupAccountsOrder = Convert.ToInt32(configurationManager.GetValue("Salesforce Plug-in", "LookupAccountsOrder", "-1"));

			// Keeps only the trailing digits for the server-side filter: "+441234567890" with a
			// length of 7 gives "4567890", queried as like '%4567890'.
			string likeCriteria = contactNumber.Length > likeCriteriaLength
				? contactNumber.Substring(contactNumber.Length - likeCriteriaLength)
				: contactNumber;

			// Each slot gets at most one query; a slot no type claims is set at once so the wait
			// passes over it.
			for (int index = 0; index < waitHandles.Length; index++)
			{
				launchLookupsInOrder(likeCriteria, index, lookupContactsOrder, lookupLeadsOrder, lookupAccountsOrder);
			}

			return getAsyncQueryResult();
		}

		#region Private methods

		private void binding_queryCompleted(object sender, queryCompletedEventArgs e)
		{
			// UserState is the LookupInfo given at launch, carrying the slot index, the object
			// type and the lookup tag.
			LookupInfo lookupInfo = (LookupInfo)e.UserState;
			// Ignore completions of queries that this finder's current lookup did not launch.
			if(lookupInfo.Lookup != lookup)
				return;

			ContactTypes contactType = lookupInfo.ContactType;

			// A cancelled or failed query counts as no match for its slot; setting the handle lets
			// the waiting caller move on to the next slot.
			if (e.Cancelled || e.Error != null)
			{
				if (e.Error != null)
					LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Salesforce.log", "Error: " + e.Error);

				waitHandles[lookupInfo.Index].Set();

				return;
			}

			try
			{
				if (contactType == ContactTypes.Contact)
					searchInContacts(lookupInfo.Index, e.Result);
				else if (contactType == ContactTypes.Lead)
					searchInLeads(lookupInfo.Index, e.Result);
				else
					searchInAccounts(lookupInfo.Index, e.Result);
			}
			catch(Exception ex)
			{
				// A failure while matching or requesting the next page is logged and still releases
				// the slot, so the caller never waits on it forever.
				LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Salesforce.log", "Error: " + ex);
				waitHandles[lookupInfo.Index].Set();
			}
		}

		/// <summary>
		/// Handles later pages with the same dispatch as binding_queryCompleted; each
		/// queryMoreAsync passes a LookupInfo with the same slot, type and tag, so these carry
		/// across pages.
		/// </summary>
		private void binding_queryMoreCompleted(object sender, queryMoreCompletedEventArgs e)
		{
			LookupInfo lookupInfo = (LookupInfo)e.UserState;
			if (lookupInfo.Lookup != lookup)
				return;

			ContactTypes contactType = lookupInfo.ContactType;

			if (e.Cancelled || e.Error != null)
			{
				if (e.Error != null)
					LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Salesforce.log", "Error: " + e.Error);

				waitHandles[lookupInfo.Index].Set();

				return;
			}

			try
			{
				if (contactType == ContactTypes.Contact)
					searchInContacts(lookupInfo.Index, e.Result);
				else if (contactType == ContactTypes.Lead)
					searchInLeads(lookupInfo.Index, e.Result);
				else
					searchInAccounts(lookupInfo.Index, e.Result);
			}
			catch (Exception ex)
			{
				LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Salesforce.log", "Error: " + ex);
				waitHandles[lookupInfo.Index].Set();
			}
		}

		/// <summary>
		/// Returns at the first record with a matching phone, so no further page is requested once
		/// a match is found. Records that don't cast to Contact are skipped. If a page has no match
		/// and the query is not done, the handle stays unset until the next page arrives in
		/// binding_queryMoreCompleted. A null result ends the slot with no match.
		/// </summary>
		private void searchInContacts(int index, QueryResult contactQueryResult)
		{
			if (contactQueryResult != null)
			{
				int maxCompareLength = GeneralConfiguration.MaxCompareLength;

				for (int i = 0; contactQueryResult.records != null && i < contactQueryResult.records.Length; i++)
				{
					Contact contact = contactQueryResult.records[i] as Contact;

					if (contact != null)
					{
						string[] telephones = new string[] { contact.AssistantPhone, contact.Fax, contact.HomePhone, contact.MobilePhone, contact.OtherPhone, contact.Phone };
						foreach (string phone in telephones)
						{
							// The server filter only narrowed candidates by trailing digits; this
							// check against the full number decides the match.
							if (PhoneMatchHelper.TelephoneMatches(contactNumber, phone, false, maxCompareLength))
							{
								results[index] = new ContactInfo(contact.Id, contactNumber, ContactTypes.Contact);
								waitHandles[index].Set();
								return;
							}
						}
					}
				}

				if (contactQueryResult.done == true)
					waitHandles[index].Set();
				else
					binding.queryMoreAsync(contactQueryResult.queryLocator, new LookupInfo(index, ContactTypes.Contact, lookup));
			}
			else
				waitHandles[index].Set();
		}

		/// <summary>
		/// Same scan, match and paging rules as searchInContacts, over a lead's three phone fields.
		/// </summary>
		private void searchInLeads(int index, QueryResult leadQueryResult)
		{
			if (leadQueryResult != null)
			{
				int maxCompareLength = GeneralConfiguration.MaxCompareLength;

				for (int i = 0; leadQueryResult.records != null && i < leadQueryResult.records.Length; i++)
				{
					Lead lead = leadQueryResult.records[i] as Lead;

					if (lead != null)
					{
						string[] telephones = new string[] { lead.Fax, lead.MobilePhone, lead.Phone };
						foreach (string phone in telephones)
						{
							if (PhoneMatchHelper.TelephoneMatches(contactNumber, phone, false, maxCompareLength))
							{
								results[index] = new ContactInfo(lead.Id, contactNumber, ContactTypes.Lead);
								waitHandles[index].Set();
								return;
							}
						}
					}
				}

				if (leadQueryResult.done == true)
					waitHandles[index].Set();
				else
					binding.queryMoreAsync(leadQueryResult.queryLocator, new LookupInfo(index, ContactTypes.Lead, lookup));
			}
			else
				waitHandles[index].Set();
		}

		/// <summary>
		/// Same scan, match and paging rules as searchInContacts, over an account's two phone
		/// fields.
		/// </summary>
		private void searchInAccounts(int index, QueryResult accountQueryResult)
		{
			if (accountQueryResult != null)
			{
				int maxCompareLength = GeneralConfiguration.MaxCompareLength;

				for (int i = 0; accountQueryResult.records != null && i < accountQueryResult.records.Length; i++)
				{
					Account account = accountQueryResult.records[i] as Account;

					if (account != null)
					{
						string[] telephones = new string[] { account.Fax, account.Phone };
						foreach (string phone in telephones)
						{
							if (PhoneMatchHelper.TelephoneMatches(contactNumber, phone, false, maxCompareLength))
							{
								results[index] = new ContactInfo(account.Id, contactNumber, ContactTypes.Account);
								waitHandles[index].Set();
								return;
							}
						}
					}
				}

				if (accountQueryResult.done == true)
					waitHandles[index].Set();
				else
					binding.queryMoreAsync(accountQueryResult.queryLocator, new LookupInfo(index, ContactTypes.Account, lookup));
			}
			else
				waitHandles[index].Set();
		}

		/// <summary>
		/// Clears the previous call's results, tags a new lookup and rearms the handles before any
		/// query is launched.
		/// </summary>
		private void initializeAsyncQuery()
		{
			lookup = new object();
			for(int i = 0; i < waitHandles.Length; i++)
			{
				results[i] = null;
				// Reset clears a signal left from an earlier lookup, such as a later slot that
				// finished but was never waited on because an earlier slot matched.
				if (waitHandles[i] == null)
					waitHandles[i] = new AutoResetEvent(false);
				else
					waitHandles[i].Reset();
			}
		}

		/// <summary>
		/// Priority, not finishing time, decides the result. If slot 1 matches first and slot 0
		/// matches later, slot 0's record is returned. Later slots are not waited on once a result
		/// is found. Returns null when every slot ends without a match.
		/// </summary>
		private ContactInfo getAsyncQueryResult()
		{
			for(int i = 0; i < results.Length; i++)
			{
				waitHandles[i].WaitOne();
				if(results[i] != null)
					return results[i];
			}
			return null; 
		}

		/// <summary>
		/// Backslashes are doubled before quotes are escaped, so the backslash put before a quote
		/// is not doubled again: O'Brien becomes O\'Brien and a\b becomes a\\b. Null is returned as
		/// is.
		/// </summary>
		private static string escapeSoql(string value)
		{
			if (value == null)
				return value;
			return value.Replace("\\", "\\\\").Replace("'", "\\'");
		}

		private void launchLookupsInOrder(string likeCriteria, int index, int lookupContactsOrder, int lookupLeadsOrder, int lookupAccountsOrder)
		{
			// Escaping keeps a quote in the number from closing the SOQL string literal early.
			likeCriteria = escapeSoql(likeCriteria);
			string number = escapeSoql(contactNumber);

			// The if chain gives Contact precedence, then Lead, then Account, so if two types
			// share an order value only the first is queried. Besides the suffix test, each query
			// matches fields whose whole value is "skype:" followed by the full number. The lead
			// query leaves out converted leads.
			if(lookupContactsOrder == index)
				binding.queryAsync(string.Format("select Id, AssistantPhone, Fax, HomePhone, MobilePhone, OtherPhone, Phone from Contact " +
					"where AssistantPhone like '%{0}' or Fax like '%{0}' or HomePhone like '%{0}' or MobilePhone like '%{0}' or OtherPhone like '%{0}' or Phone like '%{0}' or " +                        
					"AssistantPhone = 'skype:{1}' or Fax = 'skype:{1}' or HomePhone = 'skype:{1}' or MobilePhone = 'skype:{1}' or OtherPhone = 'skype:{1}' or Phone = 'skype:{1}'", likeCriteria, number), new LookupInfo(index, ContactTypes.Contact, lookup));
			else if(lookupLeadsOrder == index)
				binding.queryAsync(string.Format("select Id, Fax, MobilePhone, Phone from Lead where IsConverted = false and " + 
					"(Fax like '%{0}' or MobilePhone like '%{0}' or Phone like '%{0}' or " + 
					"Fax = 'skype:{1}' or MobilePhone = 'skype:{1}' or Phone = 'skype:{1}')", likeCriteria, number), new LookupInfo(index, ContactTypes.Lead, lookup));
			else if(lookupAccountsOrder == index)
				binding.queryAsync(string.Format("select Id, Fax, Phone from Account where " +
					"(Fax like '%{0}' or Phone like '%{0}' or " +
					"Fax = 'skype:{1}' or Phone = 'skype:{1}')", likeCriteria, number), new LookupInfo(index, ContactTypes.Account, lookup));
			else
				waitHandles[index].Set();
		}
		#endregion
	}
}
