// The rest of the generated metadata proxy (see Metadata.cs): the service with the calls the plug-in
// makes, and the events, arguments and handlers of its asynchronous calls.
namespace SOLLAVEX.CRM.metadata {
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MetadataBinding", Namespace="http://soap.sforce.com/2006/04/metadata")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Metadata))]
    public partial class MetadataService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Header attached to both metadata calls below; it is this namespace's SessionHeader, a
        /// different type from the header of the enterprise service, so a session id must be copied
        /// into a new instance here rather than the header object being shared.
        /// </summary>
        private SessionHeader sessionHeaderValueField;
        
        /// <summary>
        /// Completion callback for createMetadataAsync, built on first use and then reused by this
        /// instance.
        /// </summary>
        private System.Threading.SendOrPostCallback createMetadataOperationCompleted;
        
        /// <summary>
        /// Same, for updateMetadataAsync.
        /// </summary>
        private System.Threading.SendOrPostCallback updateMetadataOperationCompleted;
        
        /// <remarks/>
        public MetadataService() {
            // The endpoint comes from a different setting than the enterprise service's, so the
            // two proxies can point at different addresses; changing Url later affects only calls
            // made after the change.
            this.Url = global::SOLLAVEX.CRM.Properties.Settings.Default.SalesforcePlugin_metadata_MetadataService;
        }
        
        /// <summary>
        /// Named in both SoapHeader attributes, which look it up by this name.
        /// </summary>
        public SessionHeader SessionHeaderValue {
            get {
                return this.sessionHeaderValueField;
            }
            set {
                this.sessionHeaderValueField = value;
            }
        }
        
        /// <remarks/>
        public event createMetadataCompletedEventHandler createMetadataCompleted;
        
        /// <remarks/>
        public event updateMetadataCompletedEventHandler updateMetadataCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://soap.sforce.com/2006/04/metadata", ResponseNamespace="http://soap.sforce.com/2006/04/metadata", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public SaveResult[] createMetadata([System.Xml.Serialization.XmlElementAttribute("metadata")] Metadata[] metadata) {
            // Each array item is written as its own metadata element; the XmlInclude on Metadata
            // lets a CustomField item be sent with an xsi:type naming CustomField.
            object[] results = this.Invoke("createMetadata", new object[] {
                        metadata});
            // SaveResult here is the metadata namespace's type, not the one the enterprise create
            // call returns.
            return ((SaveResult[])(results[0]));
        }
        
        /// <remarks/>
        public void createMetadataAsync(Metadata[] metadata, object userState) {
            // The null check means only the first asynchronous create allocates the delegate.
            if ((this.createMetadataOperationCompleted == null)) {
                this.createMetadataOperationCompleted = new System.Threading.SendOrPostCallback(this.OncreateMetadataOperationCompleted);
            }
            // Resolved by name to createMetadata, so the same header and serialization attributes
            // apply; returns immediately, and the callback runs on the synchronization context
            // current at the call.
            this.InvokeAsync("createMetadata", new object[] {
                        metadata}, this.createMetadataOperationCompleted, userState);
        }
        
        private void OncreateMetadataOperationCompleted(object arg) {
            // With no handler attached, the outcome, including a failure, is discarded.
            if ((this.createMetadataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and cancellation are carried in the arguments instead of being thrown
                // here.
                this.createMetadataCompleted(this, new createMetadataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://soap.sforce.com/2006/04/metadata", ResponseNamespace="http://soap.sforce.com/2006/04/metadata", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public SaveResult[] updateMetadata([System.Xml.Serialization.XmlElementAttribute("metadata")] Metadata[] metadata) {
            // Same request shape as createMetadata; only the operation name sent differs.
            object[] results = this.Invoke("updateMetadata", new object[] {
                        metadata});
            return ((SaveResult[])(results[0]));
        }
        
        /// <remarks/>
        public void updateMetadataAsync(Metadata[] metadata, object userState) {
            if ((this.updateMetadataOperationCompleted == null)) {
                this.updateMetadataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateMetadataOperationCompleted);
            }
            // Same asynchronous flow as createMetadataAsync, under the updateMetadata operation
            // name.
            this.InvokeAsync("updateMetadata", new object[] {
                        metadata}, this.updateMetadataOperationCompleted, userState);
        }
        
        /// <summary>
        /// Called on the captured context once the asynchronous update ends, successful or not.
        /// </summary>
        private void OnupdateMetadataOperationCompleted(object arg) {
            if ((this.updateMetadataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards userState unchanged, so a handler can tell apart several pending
                // updates.
                this.updateMetadataCompleted(this, new updateMetadataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
    
    /// <remarks/>
    public delegate void createMetadataCompletedEventHandler(object sender, createMetadataCompletedEventArgs e);
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class createMetadataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Raw framework results; Result reads only element zero.
        /// </summary>
        private object[] results;
        
        internal createMetadataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public SaveResult[] Result {
            get {
                // Throws TargetInvocationException wrapping the error, or
                // InvalidOperationException if cancelled, before results is touched.
                this.RaiseExceptionIfNecessary();
                return ((SaveResult[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    public delegate void updateMetadataCompletedEventHandler(object sender, updateMetadataCompletedEventArgs e);
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class updateMetadataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal updateMetadataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public SaveResult[] Result {
            get {
                // Same guard as the createMetadata arguments: a failed or cancelled update throws
                // here instead of returning null.
                this.RaiseExceptionIfNecessary();
                return ((SaveResult[])(this.results[0]));
            }
        }
    }
}
