// The rest of the generated proxy (see Reference.cs): the service with the calls the plug-in makes,
// and the events, arguments and handlers of its asynchronous queries.
namespace SOLLAVEX.CRM.enterprise {
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SoapBinding", Namespace="urn:enterprise.soap.sforce.com")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(sObject))]
    public partial class SforceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Header sent with every call whose SoapHeader attribute names SessionHeaderValue; it
        /// stays null until a caller assigns it, and login does not assign it.
        /// </summary>
        private SessionHeader sessionHeaderValueField;
        
        /// <summary>
        /// Completion callback shared by all queryAsync calls on this instance; queryAsync creates
        /// it on first use and reuses it after that.
        /// </summary>
        private System.Threading.SendOrPostCallback queryOperationCompleted;
        
        /// <summary>
        /// Same lazily created callback as above, for queryMoreAsync.
        /// </summary>
        private System.Threading.SendOrPostCallback queryMoreOperationCompleted;
        
        /// <remarks/>
        public SforceService() {
            // Default endpoint from application settings; Invoke reads Url at call time, so
            // assigning a new Url later redirects every following call on this instance.
            this.Url = global::SOLLAVEX.CRM.Properties.Settings.Default.SalesforcePlugin_enterprise_SforceService;
        }
        
        /// <summary>
        /// The header attributes below find this property by its name, so renaming it means
        /// changing each of them too.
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
        public event queryCompletedEventHandler queryCompleted;
        
        /// <remarks/>
        public event queryMoreCompletedEventHandler queryMoreCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:enterprise.soap.sforce.com", ResponseNamespace="urn:enterprise.soap.sforce.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public LoginResult login(string username, string password) {
            // login has no SoapHeader attribute, so it goes out without a session header even when
            // SessionHeaderValue is set; the two arguments become the username and password
            // elements in that order, and a SOAP fault surfaces as an exception thrown from Invoke
            // rather than as a return value.
            object[] results = this.Invoke("login", new object[] {
                        username,
                        password});
            // Invoke returns the deserialized response parts; element zero is the result element
            // named by the return attribute.
            return ((LoginResult)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:enterprise.soap.sforce.com", ResponseNamespace="urn:enterprise.soap.sforce.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void logout() {
            // The operation takes no parameters, hence the empty array; the session header is
            // still attached.
            this.Invoke("logout", new object[0]);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:enterprise.soap.sforce.com", ResponseNamespace="urn:enterprise.soap.sforce.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public SaveResult[] create([System.Xml.Serialization.XmlElementAttribute("sObjects")] sObject[] sObjects) {
            // The array is written without a wrapper, one sObjects element per item, and the
            // XmlInclude on this class lets items of types derived from sObject be written with
            // their own xsi:type.
            object[] results = this.Invoke("create", new object[] {
                        sObjects});
            return ((SaveResult[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:enterprise.soap.sforce.com", ResponseNamespace="urn:enterprise.soap.sforce.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public QueryResult query(string queryString) {
            // Blocks the calling thread until the response arrives or Invoke throws.
            object[] results = this.Invoke("query", new object[] {
                        queryString});
            return ((QueryResult)(results[0]));
        }
        
        /// <remarks/>
        public void queryAsync(string queryString, object userState) {
            // The null check keeps one delegate per instance instead of allocating a new one for
            // each call.
            if ((this.queryOperationCompleted == null)) {
                this.queryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnqueryOperationCompleted);
            }
            // InvokeAsync looks up the query method by name, so this call uses the same header and
            // serialization attributes as query; it returns at once, and the callback is posted to
            // the synchronization context that was current when the call began, such as a UI
            // thread.
            this.InvokeAsync("query", new object[] {
                        queryString}, this.queryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the framework's InvokeCompletedEventArgs when an asynchronous query ends,
        /// whether it succeeded, failed or was cancelled.
        /// </summary>
        private void OnqueryOperationCompleted(object arg) {
            // With no subscriber the outcome, including any error, is dropped without notice.
            if ((this.queryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The error is passed along rather than thrown, so subscribers see failures only
                // through the event arguments.
                this.queryCompleted(this, new queryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:enterprise.soap.sforce.com", ResponseNamespace="urn:enterprise.soap.sforce.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result")]
        public QueryResult queryMore(string queryLocator) {
            // Sends the given string as the queryLocator element under the same session header as
            // query, and blocks the same way.
            object[] results = this.Invoke("queryMore", new object[] {
                        queryLocator});
            return ((QueryResult)(results[0]));
        }
        
        /// <remarks/>
        public void queryMoreAsync(string queryLocator, object userState) {
            if ((this.queryMoreOperationCompleted == null)) {
                this.queryMoreOperationCompleted = new System.Threading.SendOrPostCallback(this.OnqueryMoreOperationCompleted);
            }
            // Same flow as queryAsync: the method is found by name, so the header attribute on
            // queryMore applies here too.
            this.InvokeAsync("queryMore", new object[] {
                        queryLocator}, this.queryMoreOperationCompleted, userState);
        }
        
        private void OnqueryMoreOperationCompleted(object arg) {
            if ((this.queryMoreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards error, cancellation and user state unchanged, so a handler can match
                // each completion to the userState it passed in.
                this.queryMoreCompleted(this, new queryMoreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
    
    /// <remarks/>
    public delegate void queryCompletedEventHandler(object sender, queryCompletedEventArgs e);
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class queryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Raw results from the framework; only element zero is read.
        /// </summary>
        private object[] results;
        
        internal queryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public QueryResult Result {
            get {
                // Throws a TargetInvocationException wrapping Error when the call failed and an
                // InvalidOperationException when it was cancelled, so handlers should check Error
                // and Cancelled before reading Result.
                this.RaiseExceptionIfNecessary();
                // Reached only when the call completed normally, because the line above throws
                // otherwise.
                return ((QueryResult)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    public delegate void queryMoreCompletedEventHandler(object sender, queryMoreCompletedEventArgs e);
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class queryMoreCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal queryMoreCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public QueryResult Result {
            get {
                // Same rule as the query arguments: reading Result after a failure or cancellation
                // throws instead of returning null.
                this.RaiseExceptionIfNecessary();
                return ((QueryResult)(this.results[0]));
            }
        }
    }
}
