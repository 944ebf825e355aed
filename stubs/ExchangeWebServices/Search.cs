// Stand-in for the EWS managed API (Microsoft.Exchange.WebServices): search filters over contact
// properties, evaluated against the stored contacts (see ExchangeService.FindItems).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// This stub declares only Or, while the EWS managed API also has And.
    /// </summary>
    public enum LogicalOperator
    {
        Or
    }

    /// <summary>
    /// A contact property held under a key of one of its dictionaries (here: the phone numbers).
    /// </summary>
    public class IndexedPropertyDefinition
    {
        internal IndexedPropertyDefinition(PhoneNumberKey key)
        {
            this.Key = key;
        }

        internal PhoneNumberKey Key { get; private set; }

        internal string ValueOf(Contact contact)
        {
            return contact.PhoneNumbers.Contains(this.Key) ? contact.PhoneNumbers[this.Key] : null;
        }
    }

    public static class ContactSchema
    {
        public static readonly IndexedPropertyDefinition AssistantPhone = new IndexedPropertyDefinition(PhoneNumberKey.AssistantPhone);
        public static readonly IndexedPropertyDefinition BusinessFax = new IndexedPropertyDefinition(PhoneNumberKey.BusinessFax);
        public static readonly IndexedPropertyDefinition BusinessPhone = new IndexedPropertyDefinition(PhoneNumberKey.BusinessPhone);
        public static readonly IndexedPropertyDefinition BusinessPhone2 = new IndexedPropertyDefinition(PhoneNumberKey.BusinessPhone2);
        public static readonly IndexedPropertyDefinition Callback = new IndexedPropertyDefinition(PhoneNumberKey.Callback);
        public static readonly IndexedPropertyDefinition CarPhone = new IndexedPropertyDefinition(PhoneNumberKey.CarPhone);
        public static readonly IndexedPropertyDefinition CompanyMainPhone = new IndexedPropertyDefinition(PhoneNumberKey.CompanyMainPhone);
        public static readonly IndexedPropertyDefinition HomeFax = new IndexedPropertyDefinition(PhoneNumberKey.HomeFax);
        public static readonly IndexedPropertyDefinition HomePhone = new IndexedPropertyDefinition(PhoneNumberKey.HomePhone);
        public static readonly IndexedPropertyDefinition HomePhone2 = new IndexedPropertyDefinition(PhoneNumberKey.HomePhone2);
        public static readonly IndexedPropertyDefinition Isdn = new IndexedPropertyDefinition(PhoneNumberKey.Isdn);
        public static readonly IndexedPropertyDefinition MobilePhone = new IndexedPropertyDefinition(PhoneNumberKey.MobilePhone);
        public static readonly IndexedPropertyDefinition OtherFax = new IndexedPropertyDefinition(PhoneNumberKey.OtherFax);
        public static readonly IndexedPropertyDefinition OtherTelephone = new IndexedPropertyDefinition(PhoneNumberKey.OtherTelephone);
        public static readonly IndexedPropertyDefinition Pager = new IndexedPropertyDefinition(PhoneNumberKey.Pager);
        public static readonly IndexedPropertyDefinition PrimaryPhone = new IndexedPropertyDefinition(PhoneNumberKey.PrimaryPhone);
        public static readonly IndexedPropertyDefinition RadioPhone = new IndexedPropertyDefinition(PhoneNumberKey.RadioPhone);
        public static readonly IndexedPropertyDefinition Telex = new IndexedPropertyDefinition(PhoneNumberKey.Telex);
        public static readonly IndexedPropertyDefinition TtyTddPhone = new IndexedPropertyDefinition(PhoneNumberKey.TtyTddPhone);
    }

    public abstract class SearchFilter
    {
        internal abstract bool Matches(Contact contact);

        /// <summary>
        /// Matches when any of its filters matches (LogicalOperator.Or).
        /// </summary>
        public sealed class SearchFilterCollection : SearchFilter
        {
            private readonly List<SearchFilter> filters = new List<SearchFilter>();

            /// <summary>
            /// The operator is ignored in this stub, so the collection always matches when any of
            /// its filters matches, even when And is asked for; in the EWS managed API the
            /// collection applies the operator it is given, and And requires every filter to match.
            /// </summary>
            public SearchFilterCollection(LogicalOperator logicalOperator)
            {
            }

            public void Add(SearchFilter searchFilter)
            {
                this.filters.Add(searchFilter);
            }

            internal override bool Matches(Contact contact)
            {
                return this.filters.Any(filter => filter.Matches(contact));
            }
        }

        /// <summary>
        /// Matches when the property's value holds the text, ignoring case.
        /// </summary>
        public sealed class ContainsSubstring : SearchFilter
        {
            private readonly IndexedPropertyDefinition property;
            private readonly string value;

            public ContainsSubstring(IndexedPropertyDefinition propertyDefinition, string value)
            {
                this.property = propertyDefinition;
                this.value = value;
            }

            internal override bool Matches(Contact contact)
            {
                string stored = this.property.ValueOf(contact);
                return stored != null && stored.IndexOf(this.value, StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }

        /// <summary>
        /// Matches when the property's value is the given value.
        /// </summary>
        public sealed class IsEqualTo : SearchFilter
        {
            private readonly IndexedPropertyDefinition property;
            private readonly object value;

            public IsEqualTo(IndexedPropertyDefinition propertyDefinition, object value)
            {
                this.property = propertyDefinition;
                this.value = value;
            }

            internal override bool Matches(Contact contact)
            {
                string stored = this.property.ValueOf(contact);
                return stored != null && stored == Convert.ToString(this.value);
            }
        }
    }
}
