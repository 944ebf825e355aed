using System;

namespace SOLLAVEX.CRM
{
	/// <summary>
	/// Tags an async query with the slot and record type it serves.
	/// </summary>
	public class LookupInfo
	{
		private int index;
		private ContactTypes contactType;
		private object lookup;

		public LookupInfo(int index, ContactTypes contactType, object lookup)
		{
			this.index = index;
			this.contactType = contactType;
			this.lookup = lookup;
		}

		/// <summary>
		/// The lookup that launched the query, so that its late completions reach no other lookup.
		/// </summary>
		public object Lookup
		{
			get { return lookup; }
		}

		public int Index
		{
			get { return index; }
		}

		public ContactTypes ContactType
		{
			get { return contactType; }
		}
	}
}
