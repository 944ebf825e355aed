using System;
using System.Runtime.Serialization;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Information about one call, completed while the call goes on and handed to the CRM when it ends.
    /// </summary>
    [DataContract]
    public class CallInformation
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="start">When the call started.</param>
        /// <param name="callType">Inbound or outbound.</param>
        /// <param name="contactNumber">The other party's number.</param>
        public CallInformation(DateTime start, CallTypes callType, string contactNumber)
            : this(start, callType, contactNumber, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="start">When the call started.</param>
        /// <param name="callType">Inbound or outbound.</param>
        /// <param name="contactNumber">The other party's number.</param>
        /// <param name="contactInfo">The contact already known for the call.</param>
        public CallInformation(DateTime start, CallTypes callType, string contactNumber, ContactInfo contactInfo)
        {
            this.Start = start;
            this.End = start;
            this.CallType = callType;
            this.CallState = CallStates.NotAnswered;
            this.ContactNumber = contactNumber;
            this.ContactInfo = contactInfo;
        }

        [DataMember]
        public DateTime Start { get; set; }

        [DataMember]
        public DateTime End { get; set; }

        [DataMember]
        public CallTypes CallType { get; set; }

        [DataMember]
        public CallStates CallState { get; set; }

        [DataMember]
        public string ContactNumber { get; set; }

        [DataMember]
        public ContactInfo ContactInfo { get; set; }
    }
}
