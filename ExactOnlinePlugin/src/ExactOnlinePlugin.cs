using MyPhonePlugins;

namespace SOLLAVEX.CRM
{
    [CRMPluginLoader]
    public class ExactOnlinePlugin : AbsCallNotifier
    {
        private ExactOnlineSession session;

        private static object lockObj = new object();
        private static ExactOnlinePlugin instance = null;

        #region MyCallHandler stuff
        /// <summary>
        /// This method is called by by the BRIVOLIA Phone System that contains this plugin. Do not modify it.
        /// </summary>
        [CRMPluginInitializer]
        public static void Loader(IMyPhoneCallHandler callHandler)
        {
            // The constructor subscribes to the call handler events, so only one instance is made.
            lock (lockObj)
            {
                if (instance == null)
                    instance = new ExactOnlinePlugin(callHandler);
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

        private ExactOnlinePlugin(IMyPhoneCallHandler callHandler) : base("ExactOnline.log", callHandler)
        {
            // Observe changes in My Phone and call status
            callHandler.OnCallStatusChanged += new CallInfoHandler(callHandler_OnCallStatusChanged);
            callHandler.OnMyPhoneStatusChanged += new MyPhoneStatusHandler(callHandler_OnMyPhoneStatusChanged);

            // The session class handles the interface against Exact Online
            this.session = new ExactOnlineSession();
        }

        protected override ContactInfo onShowContact(string contactNumber, bool createIfNotFound)
        {
            // The same static lock serializes show and store requests on the shared session.
            lock (lockObj)
            {
                // Make sure we are logged in
                if (!this.session.IsActive)
                    this.session.Login();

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
