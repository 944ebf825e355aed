// The rest of the generated proxy (see Reference.cs): the results (StatusCode with the code a
// rejected create answers), the session header and the sObject types with the fields this plug-in
// reads or sets.
namespace SOLLAVEX.CRM.enterprise {
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sobject.enterprise.soap.sforce.com")]
    public partial class Contact : sObject {
        
        /// <summary>
        /// Each Contact field stays null until it is set or filled from a response. Its property
        /// carries IsNullable, so a null goes out as an element marked xsi:nil rather than being
        /// left out, and the service sees an explicit empty value.
        /// </summary>
        private string assistantPhoneField;
        
        private string faxField;
        
        private string homePhoneField;
        
        private string lastNameField;
        
        /// <summary>
        /// MobilePhone, HomePhone, OtherPhone, AssistantPhone, Fax and Phone are separate strings.
        /// A record can hold a number in any of them, in whatever format it was typed, since
        /// nothing here parses or normalizes the text.
        /// </summary>
        private string mobilePhoneField;
        
        private string otherPhoneField;
        
        private string phoneField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AssistantPhone {
            get {
                return this.assistantPhoneField;
            }
            // XmlSerializer reads and writes only public members it can both get and set, so this
            // setter is what lets a response fill the value; the same holds for every property
            // here.
            set {
                this.assistantPhoneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string HomePhone {
            get {
                return this.homePhoneField;
            }
            set {
                this.homePhoneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LastName {
            // LastName is held as given. This type checks nothing, so any missing-field rule shows
            // up only as an Error in a SaveResult.
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MobilePhone {
            get {
                return this.mobilePhoneField;
            }
            set {
                this.mobilePhoneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OtherPhone {
            get {
                return this.otherPhoneField;
            }
            set {
                this.otherPhoneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Phone {
            get {
                return this.phoneField;
            }
            set {
                this.phoneField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sobject.enterprise.soap.sforce.com")]
    public partial class Lead : sObject {
        
        /// <summary>
        /// Lead declares its own Fax, LastName, MobilePhone and Phone next to Company. They share
        /// names with Contact's members but are distinct, so a change to one type does not reach
        /// the other.
        /// </summary>
        private string companyField;
        
        private string faxField;
        
        private string lastNameField;
        
        private string mobilePhoneField;
        
        private string phoneField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MobilePhone {
            get {
                return this.mobilePhoneField;
            }
            set {
                this.mobilePhoneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Phone {
            get {
                return this.phoneField;
            }
            set {
                this.phoneField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sobject.enterprise.soap.sforce.com")]
    public partial class Account : sObject {
        
        /// <summary>
        /// Account declares only Fax and Phone of its own, so a number lookup on Account has these
        /// two to compare, against six on Contact.
        /// </summary>
        private string faxField;
        
        private string phoneField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Phone {
            get {
                return this.phoneField;
            }
            set {
                this.phoneField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sobject.enterprise.soap.sforce.com")]
    public partial class Task : sObject {
        
        /// <summary>
        /// Nullable so that "no date" is a state of its own; whether the element goes out at all is
        /// decided by ActivityDateSpecified, not by this value.
        /// </summary>
        private System.Nullable<System.DateTime> activityDateField;
        
        /// <summary>
        /// XmlSerializer pairs a bool named after a member plus Specified with that member. False
        /// leaves ActivityDate out of the request whatever it holds, and reading a response sets it
        /// to true when the element is present.
        /// </summary>
        private bool activityDateFieldSpecified;
        
        /// <summary>
        /// Whole seconds as an int; a call of 2 minutes 5 seconds is 125.
        /// </summary>
        private System.Nullable<int> callDurationInSecondsField;
        
        /// <summary>
        /// Works as ActivityDateSpecified does: CallDurationInSeconds set to 125 with this left
        /// false sends no duration element at all.
        /// </summary>
        private bool callDurationInSecondsFieldSpecified;
        
        /// <summary>
        /// A free string rather than the CallTypes enum, so whatever text is set is sent unchanged,
        /// and nothing here checks it against the values the service accepts.
        /// </summary>
        private string callTypeField;
        
        private string statusField;
        
        /// <summary>
        /// Subject and Status are plain text too; with IsNullable, a null Subject goes out as nil.
        /// </summary>
        private string subjectField;
        
        /// <summary>
        /// WhatId and WhoId hold record ids as text. Nothing here checks their format, so a wrong
        /// id is noticed only when the service answers.
        /// </summary>
        private string whatIdField;
        
        private string whoIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", IsNullable=true)]
        public System.Nullable<System.DateTime> ActivityDate {
            // The member is written with the XML date type, so only the day goes out; a value at
            // 14:30 on some day is sent as that day alone.
            get {
                return this.activityDateField;
            }
            set {
                this.activityDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActivityDateSpecified {
            get {
                return this.activityDateFieldSpecified;
            }
            // Set this to true together with ActivityDate; the XmlIgnore on the property keeps the
            // switch itself off the wire.
            set {
                this.activityDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> CallDurationInSeconds {
            // Returns null when the element was absent or nil in a response.
            get {
                return this.callDurationInSecondsField;
            }
            set {
                this.callDurationInSecondsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CallDurationInSecondsSpecified {
            get {
                return this.callDurationInSecondsFieldSpecified;
            }
            set {
                this.callDurationInSecondsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CallType {
            get {
                return this.callTypeField;
            }
            set {
                this.callTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string WhatId {
            get {
                return this.whatIdField;
            }
            set {
                this.whatIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string WhoId {
            get {
                return this.whoIdField;
            }
            set {
                this.whoIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:enterprise.soap.sforce.com")]
    public partial class LoginResult {
        
        /// <summary>
        /// LoginResult's members come from a login response; an answer without one of the elements
        /// leaves it null.
        /// </summary>
        private string serverUrlField;
        
        private string sessionIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string serverUrl {
            get {
                return this.serverUrlField;
            }
            set {
                this.serverUrlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId {
            get {
                return this.sessionIdField;
            }
            set {
                this.sessionIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:enterprise.soap.sforce.com")]
    public partial class QueryResult {
        
        /// <summary>
        /// A plain bool without IsNullable: a response that lacks the element leaves false, its
        /// default.
        /// </summary>
        private bool doneField;
        
        /// <summary>
        /// When done is false, this names the next batch of a query whose rows did not all fit in
        /// one answer.
        /// </summary>
        private string queryLocatorField;
        
        /// <summary>
        /// Mapped with XmlElement on an array, so each record is its own repeated records element
        /// with no wrapper around them. An answer with no records can leave the array null rather
        /// than empty, so check it before looping.
        /// </summary>
        private sObject[] recordsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public bool done {
            get {
                return this.doneField;
            }
            set {
                this.doneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string queryLocator {
            get {
                return this.queryLocatorField;
            }
            set {
                this.queryLocatorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("records", IsNullable=true)]
        public sObject[] records {
            get {
                // The stored array itself is returned, so changes to its items show in this
                // QueryResult.
                return this.recordsField;
            }
            set {
                this.recordsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:enterprise.soap.sforce.com")]
    public partial class SaveResult {
        
        /// <summary>
        /// Flat like records: each Error is its own errors element. Without IsNullable, a null
        /// array writes nothing.
        /// </summary>
        private Error[] errorsField;
        
        /// <summary>
        /// The record's id as text, read from the answer.
        /// </summary>
        private string idField;
        
        /// <summary>
        /// A missing element reads as false, so an answer without success looks like a failed save.
        /// </summary>
        private bool successField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("errors")]
        public Error[] errors {
            get {
                return this.errorsField;
            }
            set {
                this.errorsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public bool success {
            get {
                return this.successField;
            }
            set {
                this.successField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:enterprise.soap.sforce.com")]
    public partial class Error {
        
        /// <summary>
        /// Unlike the sObject fields, message has no IsNullable, so a null message is left out
        /// instead of sent as nil.
        /// </summary>
        private string messageField;
        
        /// <summary>
        /// StatusCode's one member, REQUIRED_FIELD_MISSING, is also its default value 0, so an
        /// Error whose statusCode element is absent still reads as REQUIRED_FIELD_MISSING. The
        /// element text is matched by member name.
        /// </summary>
        private StatusCode statusCodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public StatusCode statusCode {
            get {
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:enterprise.soap.sforce.com")]
    public enum StatusCode {
        
        /// <remarks/>
        REQUIRED_FIELD_MISSING,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:enterprise.soap.sforce.com")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:enterprise.soap.sforce.com", IsNullable=false)]
    public partial class SessionHeader : System.Web.Services.Protocols.SoapHeader {
        
        /// <summary>
        /// SessionHeader derives from SoapHeader, so a proxy method marked with SoapHeader for it
        /// writes this object into the SOAP envelope's header. sessionId is its one element, and
        /// without IsNullable a null sessionId is left out.
        /// </summary>
        private string sessionIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string sessionId {
            get {
                return this.sessionIdField;
            }
            set {
                this.sessionIdField = value;
            }
        }
    }
}
