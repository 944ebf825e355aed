using MyPhonePlugins;
using System.Windows.Forms;
using System.Runtime.ConstrainedExecution;

namespace SOLLAVEX.CRM
{
	[CRMPluginLoader]
	public class GoogleContactsPlugin : AbsCallNotifier
	{
		 
        private ConfigurationManager configurationManager;
        private GoogleContactsSession session;

        private static object lockObj = new object();
        private static GoogleContactsPlugin instance = null;
        
        #region MyCallHandler stuff
        /// <summary>
        /// This method is called by by the BRIVOLIA Phone System that contains this plugin. Do not modify it.
        /// </summary>
        [CRMPluginInitializer]
		public static void Loader(IMyPhoneCallHandler callHandler)
		{
            // The constructor subscribes to the call handler events, so a second instance would
            // handle every event twice. The lock keeps concurrent Loader calls down to one
            // instance.
            lock (lockObj)
            {
                if (instance == null)
                    instance = new GoogleContactsPlugin(callHandler);
            }
		}

        void callHandler_OnMyPhoneStatusChanged(object sender, MyPhoneStatus status)
        {
            this.onMyPhoneStatusChanged(sender, status);
        }

        void callHandler_OnCallStatusChanged(object sender, CallStatus callInfo)
        {
            this.onCallStatusChanged(sender, callInfo);
        }
        #endregion

		private GoogleContactsPlugin(IMyPhoneCallHandler callHandler) : base("GoogleContacts.log",callHandler)
		{
            // Observe changes in My Phone and call status
            callHandler.OnCallStatusChanged += new CallInfoHandler(callHandler_OnCallStatusChanged);
            callHandler.OnMyPhoneStatusChanged += new MyPhoneStatusHandler(callHandler_OnMyPhoneStatusChanged);

            // Configuration manager
            this.configurationManager = new ConfigurationManager("3CXCRM.ini");
            // The session class handles the interface against the Contacts
            this.session = new GoogleContactsSession();
		}

        protected override ContactInfo onShowContact(string contactNumber, bool createIfNotFound)
        {
            // The same static lock serializes show and store requests, so Login and the Google
            // requests on the shared session never overlap.
            lock (lockObj)
            {
                // Make sure we are logged in
                if (!this.session.IsActive)
                    this.session.Login();

                // Login sets IsActive only after it succeeds, so a failed Login throws here and
                // the next call tries again.
                return this.session.ShowContactRecord(contactNumber, createIfNotFound);
            }
        }

        protected override void onStoreCallInformation(CallInformation callInformation)
        {
            lock (lockObj)
            {
                // Make sure we are logged in
                if (!this.session.IsActive)
                    this.session.Login();

                this.session.StoreCallInformation(callInformation);
            }
        }
	}
}
