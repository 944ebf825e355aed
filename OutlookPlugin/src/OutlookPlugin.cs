/*
 * Connects the phone client's call handling to the Outlook add-in through local named pipes in
 * both directions. Loader creates a single instance, and its constructor does the setup in order.
 * It forwards call events to the base notifier. It opens a pipe service whose outbound call
 * requests reach MakeCall. It marks the plugin as running in the shared ini file. Last, it
 * registers the add-in for Outlook in the current user's registry. Contact lookups and call
 * records go to the add-in over a new OutlookHelper channel for each request, and a static lock
 * serialises them.
 */
using System;
using System.Text;
using System.ServiceModel;
using MyPhonePlugins;
using System.ServiceModel.Channels;
using Microsoft.Win32;
using System.IO;

namespace SOLLAVEX.CRM
{
    [CRMPluginLoader]
    public class OutlookPlugin : AbsCallNotifier
    {
        private ConfigurationManager configurationManager;
        private ServiceHost serviceHost;

        /// <summary>
        /// Guards creation of the single instance and serialises the finalizer and every request
        /// sent to the add-in.
        /// </summary>
        private static object lockObj = new object();
        private static OutlookPlugin instance = null;

        /// <summary>
        /// Reads the install folder from the 32-bit view of HKLM, then writes the add-in entry
        /// under HKCU Software\Microsoft\Office\Outlook\Addins, creating each level that is absent.
        /// Throws ApplicationException when the product key is not found.
        /// </summary>
        private void registerOutlookAddin()
        {
            RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            RegistryKey threeCXInsRegKey = baseKey.OpenSubKey("SOFTWARE\\BRIVOLIA\\BRIVOLIAPhone for Windows", false);
            if (threeCXInsRegKey == null)
            {
                throw new ApplicationException("BRIVOLIAPhone for Windows could not be detected.");
            }
            string addInPath = threeCXInsRegKey.GetValue("Path") as string;

            RegistryKey addInRegistrySubKey;

            LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Microsoft Outlook Plugin.log", "Creating Outlook add-in registry entries...");

            // The HKLM base is closed here, and the variable is reused for the HKCU base, which
            // the closing loop below releases last.
            baseKey.Close();
            baseKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);
            RegistryKey folder1RegistrySubKey = baseKey.CreateSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree);
            RegistryKey folder2RegistrySubKey = folder1RegistrySubKey.CreateSubKey("Microsoft");
            RegistryKey folder3RegistrySubKey = folder2RegistrySubKey.CreateSubKey("Office");
            RegistryKey folder4RegistrySubKey = folder3RegistrySubKey.CreateSubKey("Outlook");
            RegistryKey folder5RegistrySubKey = folder4RegistrySubKey.CreateSubKey("Addins");

            addInRegistrySubKey = folder5RegistrySubKey.CreateSubKey("SOLLAVEX.Microsoft Outlook Addin");
            addInRegistrySubKey.SetValue("Description", "Allows looking for contact information in Contact folders, and launch calls to contacts using BRIVOLIA with a simple click", RegistryValueKind.String);
            addInRegistrySubKey.SetValue("FriendlyName", "BRIVOLIA Outlook Add-in", RegistryValueKind.String);
            // A LoadBehavior of 3 makes Outlook load the add-in, and load it again at each
            // startup.
            addInRegistrySubKey.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
            // The |vstolocal suffix tells the VSTO runtime to run the add-in from this folder
            // instead of a ClickOnce cache.
            addInRegistrySubKey.SetValue("Manifest", Path.Combine(addInPath, "BRIVOLIA Outlook Addin.vsto") + "|vstolocal", RegistryValueKind.String);

            // Child keys are closed before their parents.
            foreach (RegistryKey key in new RegistryKey[] { threeCXInsRegKey, addInRegistrySubKey, folder5RegistrySubKey, folder4RegistrySubKey, folder3RegistrySubKey, folder2RegistrySubKey, folder1RegistrySubKey, baseKey })
            {
                key.Close();
            }

            LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Microsoft Outlook Plugin.log", "Outlook add-in registry entries successfully created.");
        }

        /// <summary>
        /// Both handlers only pass the phone client's events on to the base class's notifier
        /// methods.
        /// </summary>
        private void callHandler_OnMyPhoneStatusChanged(object sender, MyPhoneStatus status)
        {
            onMyPhoneStatusChanged(sender, status);
        }

        private void callHandler_OnCallStatusChanged(object sender, CallStatus callInfo)
        {
            onCallStatusChanged(sender, callInfo);
        }

        /// <summary>
        /// Entry point marked for the plugin loader. With the lock and the null check, only the
        /// first call creates the instance; later calls are ignored, whatever handler they pass.
        /// </summary>
        [CRMPluginInitializer]
        public static void Loader(IMyPhoneCallHandler callHandler)
        {
            lock (lockObj)
            {
                if (instance == null)
                {
                    instance = new OutlookPlugin(callHandler);
                }
            }
        }

        /// <summary>
        /// The steps run in order. If opening the host throws, IsRunning is not set to True and the
        /// add-in is not registered.
        /// </summary>
        private OutlookPlugin(IMyPhoneCallHandler callHandler)
            : base("Microsoft Outlook Plugin.log", callHandler)
        {
            callHandler.OnCallStatusChanged += new CallInfoHandler(callHandler_OnCallStatusChanged);
            callHandler.OnMyPhoneStatusChanged += new MyPhoneStatusHandler(callHandler_OnMyPhoneStatusChanged);

            this.configurationManager = new ConfigurationManager("3CXCRM.ini");

            // Requests raised on the static OutboundCallRequestManager event are routed to the
            // base class's MakeCall.
            OutboundCallRequestManager.OnOutboundCallRequest += new OutboundCallRequestManager.OutboundCallRequestHandler(MakeCall);
            NetNamedPipeBinding binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
            // The pipe name ends with the OwnerFinder id, the same suffix scheme OutlookHelper
            // uses for the add-in's pipe.
            Uri address = new Uri("net.pipe://localhost/OutboundCallRequestServiceProvider_" + OwnerFinder.GetCurrentProcessOwnerId());

            LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Microsoft Outlook Plugin.log", "Registering server binding to accept connections from Outlook add-in using address: " + address.OriginalString);

            // The host creates OutboundCallRequestServiceProvider instances from the type and
            // keeps listening until the finalizer closes it.
            this.serviceHost = new ServiceHost(typeof(OutboundCallRequestServiceProvider), address);
            this.serviceHost.AddServiceEndpoint(typeof(IOutboundCallRequestServiceProvider), binding, address);
            this.serviceHost.Open();

            // Written in the Microsoft Outlook Plugin section. The checks before each request read
            // IsRunning from a different section, Microsoft Outlook Add-in.
            this.configurationManager.SetValue("Microsoft Outlook Plugin", "IsRunning", "True");

            registerOutlookAddin();
        }

        /// <summary>
        /// Runs when the garbage collector finalizes the instance. It sets IsRunning to False and
        /// closes the pipe host, skipping the close when the host is already null.
        /// </summary>
        ~OutlookPlugin()
        {
            lock (lockObj)
            {
                this.configurationManager.SetValue("Microsoft Outlook Plugin", "IsRunning", "False");
                if (this.serviceHost != null)
                {
                    this.serviceHost.Close();
                    this.serviceHost = null;
                }
            }
        }

        /// <summary>
        /// Called by the base class to place a call; the destination is passed to the phone client
        /// unchanged.
        /// </summary>
        protected override void invokeMakeCallOnCallHandler(IMyPhoneCallHandler callHandler, string destination)
        {
            callHandler.MakeCall(destination);
        }

        /// <summary>
        /// Sends the number and the createIfNotFound flag to the add-in's ShowContactRecord. It
        /// always returns null, so no contact data comes back to the base class from here.
        /// </summary>
        protected override ContactInfo onShowContact(string contactNumber, bool createIfNotFound)
        {
            if (GeneralConfiguration.IsDebugEnabled)
            {
                LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Microsoft Outlook Plugin.log", "onShowContactRecord for contactNumber=" + contactNumber);
            }

            lock (lockObj)
            {
                // Stops with a localized ApplicationException unless IsRunning in the Microsoft
                // Outlook Add-in section reads True; a missing key counts as False.
                if (configurationManager.GetValue("Microsoft Outlook Add-in", "IsRunning", "False") != "True")
                {
                    throw new ApplicationException(LocalizedResourceManager.GetString("Microsoft Outlook Plugin", "OutlookPlugin.Error.OutlookAddinIsNotRunning"));
                }

                IOutlookServiceProvider serviceProvider = null;
                try
                {
                    if (GeneralConfiguration.IsDebugEnabled)
                    {
                        LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Microsoft Outlook Plugin.log", "Getting Service Provider");
                    }
                    // A new channel for this request only; the shared factory is created the first
                    // time.
                    serviceProvider = OutlookHelper.GetServiceProvider();

                    if (GeneralConfiguration.IsDebugEnabled)
                    {
                        LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Microsoft Outlook Plugin.log", "Invoking add-in method via RPC");
                    }
                    // Close runs only after the remote call returns. Any exception skips it and
                    // leaves the channel to the finally block.
                    serviceProvider.ShowContactRecord(contactNumber, createIfNotFound);
                    ((IClientChannel)serviceProvider).Close();

                    if (GeneralConfiguration.IsDebugEnabled)
                    {
                        LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Microsoft Outlook Plugin.log", "RPC method invocation complete");
                    }
                }
                catch (FaultException faultE)
                {
                    // Only FaultException is wrapped in an ApplicationException here; other
                    // exceptions, such as communication errors when no one listens on the pipe,
                    // propagate as they are.
                    if (GeneralConfiguration.IsDebugEnabled)
                    {
                        LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Microsoft Outlook Plugin.log", "RPC method invocation error - FaultException: " + ErrorHelper.GetErrorDescription(faultE));
                    }
                    throw new ApplicationException("Error connecting to Microsoft Outlook.", faultE);
                }
                finally
                {
                    // Each call has its own channel; one that was not closed above is aborted.
                    if (serviceProvider != null)
                    {
                        ((IClientChannel)serviceProvider).Abort();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Sends the call record to the add-in, using the same running check, channel handling and
        /// fault wrapping as onShowContact.
        /// </summary>
        protected override void onStoreCallInformation(CallInformation callInformation)
        {
            if (GeneralConfiguration.IsDebugEnabled)
            {
                LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Microsoft Outlook Plugin.log", "onStoreCallInformation for contactNumber=" + callInformation.ContactNumber);
            }

            lock (lockObj)
            {
                if (configurationManager.GetValue("Microsoft Outlook Add-in", "IsRunning", "False") != "True")
                {
                    throw new ApplicationException(LocalizedResourceManager.GetString("Microsoft Outlook Plugin", "OutlookPlugin.Error.OutlookAddinIsNotRunning"));
                }

                IOutlookServiceProvider serviceProvider = null;
                try
                {
                    if (GeneralConfiguration.IsDebugEnabled)
                    {
                        LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Microsoft Outlook Plugin.log", "Getting Service Provider");
                    }
                    serviceProvider = OutlookHelper.GetServiceProvider();

                    if (GeneralConfiguration.IsDebugEnabled)
                    {
                        LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Microsoft Outlook Plugin.log", "Invoking add-in method via RPC");
                    }
                    // The whole CallInformation object crosses the pipe, so WCF must be able to
                    // serialize it.
                    serviceProvider.StoreCallInformation(callInformation);
                    ((IClientChannel)serviceProvider).Close();

                    if (GeneralConfiguration.IsDebugEnabled)
                    {
                        LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Microsoft Outlook Plugin.log", "RPC method invocation complete");
                    }
                }
                catch (FaultException faultE)
                {
                    if (GeneralConfiguration.IsDebugEnabled)
                    {
                        LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Microsoft Outlook Plugin.log", "RPC method invocation error - FaultException: " + ErrorHelper.GetErrorDescription(faultE));
                    }
                    throw new ApplicationException("Error connecting to Microsoft Outlook.", faultE);
                }
                finally
                {
                    // Each call has its own channel; one that was not closed above is aborted.
                    if (serviceProvider != null)
                    {
                        ((IClientChannel)serviceProvider).Abort();
                    }
                }
            }
        }
    }
}
