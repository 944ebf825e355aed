using System;
using System.Runtime.Serialization;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Represents information about the contact associated with a call.
    /// </summary>
    [DataContract]
    public class ContactInfo
    {
        /// <summary>
        /// Only the DataMember properties are serialized, so their setters are needed for
        /// deserialization even though the constructor sets every field.
        /// </summary>
        private string id;
        private string number;
        private ContactTypes type;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="id">The unique identifier for this contact.</param>
        /// <param name="number">The phone number.</param>
        /// <param name="type">The contact type.</param>
        public ContactInfo(string id, string number, ContactTypes type)
        {
            // No validation is done; null or empty values are stored as given.
            this.id = id;
            this.number = number;
            this.type = type;
        }

        #region Properties

        /// <summary>
        /// The unique identifier for this contact.
        /// </summary>
        [DataMember]
        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// The phone number.
        /// </summary>
        [DataMember]
        public string Number
        {
            get { return this.number; }
            set { this.number = value; }
        }

        /// <summary>
        /// The contact type.
        /// </summary>
        [DataMember]
        public ContactTypes Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        #endregion
    }
}
