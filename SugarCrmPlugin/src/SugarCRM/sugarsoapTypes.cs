// ------------------------------------------------------------------------------
// The SOAP-encoded data types that sugarsoap.cs names. The types that the plug-in reads or fills
// (login, logout, get_entry_list, get_entry, set_entry) carry the members it uses; the others are
// only named by the service class and stay empty.
// ------------------------------------------------------------------------------

namespace SOLLAVEX.CRM.SugarCRM {
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class user_auth {
        
        /// <summary>
        /// Backing store for user_name. XmlSerializer reads and writes the public property, not
        /// this private field, and names the SOAP element after the property.
        /// </summary>
        private string user_nameField;
        
        /// <summary>
        /// Holds the password exactly as the caller sets it. Nothing in this class transforms or
        /// clears it, so it is serialized into the request as it stands.
        /// </summary>
        private string passwordField;
        
        /// <summary>
        /// With SOAP encoding the element name comes from the property name. Renaming user_name or
        /// password therefore changes what is sent, and it no longer matches the service's
        /// user_auth type.
        /// </summary>
        public string user_name {
            get {
                return this.user_nameField;
            }
            set {
                this.user_nameField = value;
            }
        }
        
        /// <summary>
        /// Both accessors pass the value straight through. A null stays null and is not turned into
        /// an empty string. The class-level DebuggerStepThrough makes a debugger step over these
        /// accessors.
        /// </summary>
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class set_entry_result {
        
        /// <summary>
        /// This is null until the response's id element fills it. The class has no constructor, so
        /// a result without an id keeps null here.
        /// </summary>
        private string idField;
        
        /// <summary>
        /// This is the error block that comes back next to the id. Like every reference member in
        /// these types, it stays null when the response has no error element, so reading
        /// error.number needs a null check first.
        /// </summary>
        private error_value errorField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <summary>
        /// The setter stores the reference it is given, not a copy. Changing that error_value
        /// afterwards also changes what this result reports.
        /// </summary>
        public error_value error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class error_value {
        
        /// <summary>
        /// The error number is typed as a string, not an int. Any numeric test on it needs a parse,
        /// and string equality depends on exact spelling: "7" and "07" are different values here.
        /// </summary>
        private string numberField;
        
        private string nameField;
        
        /// <summary>
        /// Free text kept as given; nothing in this class limits its length or content.
        /// </summary>
        private string descriptionField;
        
        public string number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class name_value {
        
        /// <summary>
        /// One field of a record as a name and value pair. Both halves are strings, so numbers,
        /// dates and flags travel as text and the caller converts them.
        /// </summary>
        private string nameField;
        
        /// <summary>
        /// Null and the empty string stay distinct: a pair set with null keeps null, and one set
        /// with "" keeps the empty string.
        /// </summary>
        private string valueField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class entry_value {
        
        /// <summary>
        /// The record id is stored as given. Nothing here checks its form, so an empty or null id
        /// is kept.
        /// </summary>
        private string idField;
        
        /// <summary>
        /// The record's fields as an array of pairs. The array does not enforce unique names, so
        /// two pairs with the same name can both be present, and a lookup by name must decide which
        /// one wins, for example the first one found.
        /// </summary>
        private name_value[] name_value_listField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <summary>
        /// Returns the stored array itself, not a copy. Changing an element through it changes this
        /// entry_value as well.
        /// </summary>
        public name_value[] name_value_list {
            get {
                return this.name_value_listField;
            }
            set {
                this.name_value_listField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class get_entry_result {
        
        /// <summary>
        /// The returned records; null until set. A foreach over entry_list with nothing assigned
        /// throws NullReferenceException, while an assigned zero-length array just yields no
        /// records.
        /// </summary>
        private entry_value[] entry_listField;
        
        /// <summary>
        /// The same error_value type is used by set_entry_result, get_entry_result and
        /// get_entry_list_result, so one error-handling path can read all three.
        /// </summary>
        private error_value errorField;
        
        public entry_value[] entry_list {
            get {
                return this.entry_listField;
            }
            set {
                this.entry_listField = value;
            }
        }
        
        public error_value error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class get_entry_list_result {
        
        /// <summary>
        /// An int member defaults to 0 when the response leaves it out, so a 0 here cannot be told
        /// apart from a missing element.
        /// </summary>
        private int result_countField;
        
        /// <summary>
        /// Stored as received and not checked against result_count or the length of entry_list. For
        /// example, result_count 20 with five entries in entry_list is accepted as it is.
        /// </summary>
        private int next_offsetField;
        
        /// <summary>
        /// This is the same entry_value type that get_entry_result uses, so code that reads records
        /// can take either result's array.
        /// </summary>
        private entry_value[] entry_listField;
        
        private error_value errorField;
        
        public int result_count {
            get {
                return this.result_countField;
            }
            set {
                this.result_countField = value;
            }
        }
        
        public int next_offset {
            get {
                return this.next_offsetField;
            }
            set {
                this.next_offsetField = value;
            }
        }
        
        /// <summary>
        /// The getter returns the array itself. Assigning a new array through the setter does not
        /// update result_count or next_offset; each member is set on its own.
        /// </summary>
        public entry_value[] entry_list {
            get {
                return this.entry_listField;
            }
            set {
                this.entry_listField = value;
            }
        }
        
        /// <summary>
        /// The error reference is kept as given, and setting it to null removes it. Check it for
        /// null before reading number, name or description.
        /// </summary>
        public error_value error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class field {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class id_mod {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class user_detail {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class contact_detail {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class set_entries_result {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class note_attachment {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class return_note_attachment {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class module_fields {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class module_list {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class get_relationships_result {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class set_relationship_value {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class set_relationship_list_result {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class document_revision {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class get_sync_result_encoded {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class get_mailmerge_document_result {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class return_document_revision {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class get_entries_count_result {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class set_entries_detail_result {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.sugarcrm.com/sugarcrm")]
    public partial class get_entry_list_result_encoded {
    }
}
