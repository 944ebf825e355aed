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

		public LookupInfo(int index, ContactTypes contactType)
		{
			this.index = index;
			this.contactType = contactType;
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
