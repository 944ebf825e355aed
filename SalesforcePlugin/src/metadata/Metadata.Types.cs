// The rest of the generated metadata proxy (see Metadata.cs): Metadata and the custom field the
// plug-in creates, the results, the session header, and the types that Metadata.cs, ReportType.cs
// and Settings.cs name only as field types (each stands empty).
namespace SOLLAVEX.CRM.metadata {
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomField))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MobileSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NamedCredential))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NameSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Network))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OpportunitySettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OrderSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReportType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RoleOrTerritory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SamlSsoConfig))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class Metadata {
        
        /// <summary>
        /// Name shared by every component type; because it sits on the base class, each type in the
        /// XmlInclude list above carries it too, and that list lets a Metadata-typed slot hold
        /// those derived types, written with an xsi:type naming them, while XmlSerializer rejects
        /// any other derived type there.
        /// </summary>
        private string fullNameField;
        
        /// <remarks/>
        public string fullName {
            get {
                return this.fullNameField;
            }
            set {
                this.fullNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class CustomField : Metadata {
        
        /// <summary>
        /// Like the other strings here, a null description is left out of the XML entirely rather
        /// than sent as an empty element.
        /// </summary>
        private string descriptionField;
        
        /// <summary>
        /// Sent as given; nothing in this type checks the text before it is serialized.
        /// </summary>
        private string formulaField;
        
        private string inlineHelpTextField;
        
        private string labelField;
        
        /// <summary>
        /// The enum declares one member, so this holds Text unless set to an out-of-range number;
        /// default(FieldType) is Text as well.
        /// </summary>
        private FieldType typeField;
        
        /// <summary>
        /// Paired with type under the XmlSerializer Specified naming rule; false by default, which
        /// keeps type out of the XML.
        /// </summary>
        private bool typeFieldSpecified;
        
        /// <remarks/>
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public string formula {
            get {
                return this.formulaField;
            }
            set {
                this.formulaField = value;
            }
        }
        
        /// <remarks/>
        public string inlineHelpText {
            get {
                return this.inlineHelpTextField;
            }
            set {
                this.inlineHelpTextField = value;
            }
        }
        
        /// <remarks/>
        public string label {
            // A plain string passed through without checks, like description and inlineHelpText.
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        /// <remarks/>
        public FieldType type {
            get {
                // After deserialization this reads Text even when the response had no type
                // element; typeSpecified tells the two cases apart.
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool typeSpecified {
            // The XmlIgnore attribute keeps this flag out of the XML itself; the serializer writes
            // type only when it is true and sets it when a type element is read. For example, a
            // new CustomField with type = FieldType.Text but typeSpecified left false is sent with
            // no type element at all.
            get {
                return this.typeFieldSpecified;
            }
            set {
                // Set it to true whenever type is assigned for a request.
                this.typeFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public enum FieldType {
        
        /// <remarks/>
        Text,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class SaveResult {
        
        /// <summary>
        /// Each Error is written as its own errors element, with no wrapper element around them.
        /// </summary>
        private Error[] errorsField;
        
        /// <summary>
        /// A plain bool with no Specified flag: it is always written, and reads as false when the
        /// response lacks the element.
        /// </summary>
        private bool successField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("errors")]
        public Error[] errors {
            get {
                return this.errorsField;
            }
            set {
                // Null or an empty array leaves no errors elements in the XML.
                this.errorsField = value;
            }
        }
        
        /// <remarks/>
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class Error {
        
        /// <summary>
        /// Text of the problem as the response gives it; null when the element is absent.
        /// </summary>
        private string messageField;
        
        /// <summary>
        /// Its zero value is DUPLICATE_DEVELOPER_NAME, so an Error built in code reports that code
        /// until another is assigned.
        /// </summary>
        private StatusCode statusCodeField;
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public StatusCode statusCode {
            get {
                // XmlSerializer maps element text to enum members by name, and
                // DUPLICATE_DEVELOPER_NAME is the only name this enum declares, so it is the only
                // status code this type can read or write.
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public enum StatusCode {
        
        /// <remarks/>
        DUPLICATE_DEVELOPER_NAME,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://soap.sforce.com/2006/04/metadata", IsNullable=false)]
    public partial class SessionHeader : System.Web.Services.Protocols.SoapHeader {
        
        /// <summary>
        /// sessionId becomes the single child element of the header; SoapHeader as base lets the
        /// client protocol place this object in the SOAP Header, and IsNullable=false on the
        /// XmlRoot keeps a nil root from being written.
        /// </summary>
        private string sessionIdField;
        
        /// <remarks/>
        public string sessionId {
            get {
                // The value is sent exactly as stored; an unset id goes out as a header with no
                // sessionId element.
                return this.sessionIdField;
            }
            set {
                this.sessionIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class AuthenticationProtocol {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class Complexity {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class Expiration {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class ExternalPrincipalType {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class LockoutInterval {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class MaxLoginAttempts {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class NetworkStatus {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class QuestionRestriction {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class ReportTypeCategory {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class SamlIdentityLocationType {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class SamlIdentityType {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class SamlType {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.sforce.com/2006/04/metadata")]
    public partial class SessionTimeout {
    }
}
