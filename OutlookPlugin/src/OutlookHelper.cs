/*
 * Talks to the Outlook add-in over a local named pipe and keeps a cache of the contact folders the
 * add-in reports. GetServiceProvider builds one channel factory on first use and hands out a new
 * channel for each call. RefreshContactFolderList fills the static cache from such a channel, and
 * the two getters read it. GetEnabledContactFolderList filters the cache by the saved
 * configuration. All state is static and shared by every caller, so a refresh must run before the
 * enabled list can be built.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace SOLLAVEX.CRM
{
    public class OutlookHelper
    {
        private static ConfigurationManager configurationManager = new ConfigurationManager("3CXCRM.ini");
        /// <summary>
        /// Null until RefreshContactFolderList runs; each refresh replaces the whole list.
        /// </summary>
        private static List<ContactFolder> contactFolderList = null;
        private static ChannelFactory<IOutlookServiceProvider> channelFactory = null;

        /// <summary>
        /// Builds a new ContactFolder from the Path, EntryId and StoreId of each remote folder,
        /// keeping the order, so the cache holds local objects.
        /// </summary>
        private static void cloneContactFolderList(List<ContactFolder> remoteContactFolderList)
        {
            contactFolderList = new List<ContactFolder>();
            foreach (ContactFolder remoteContactFolder in remoteContactFolderList)
            {
                contactFolderList.Add(new ContactFolder(remoteContactFolder.Path, remoteContactFolder.EntryId, remoteContactFolder.StoreId));
            }
        }

        /// <summary>
        /// Linear search by exact, case-sensitive Path that returns the first match. Returns null
        /// when the cache is not yet filled or no entry has that path.
        /// </summary>
        private static ContactFolder getContactFolder(string path)
        {
            if (contactFolderList != null)
            {
                foreach (ContactFolder contactFolder in contactFolderList)
                {
                    if (contactFolder.Path == path)
                    {
                        return contactFolder;
                    }
                }
            }

            return null;
        }

        private OutlookHelper()
        {
        }

        public static IOutlookServiceProvider GetServiceProvider()
        {
            if (channelFactory == null)
            {
                NetNamedPipeBinding binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
                string remoteAddress = "net.pipe://localhost/OutlookServiceProvider_" + OwnerFinder.GetCurrentProcessOwnerId();
                EndpointAddress address = new EndpointAddress(remoteAddress);

                LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Microsoft Outlook Plugin.log", "Creating client channel factory to connect to Outlook add-in to pop-up contact records using address: " + remoteAddress);

                channelFactory = new ChannelFactory<IOutlookServiceProvider>(binding, address);
            }

            // Each call gets a new channel from the shared factory; the caller owns it and must
            // Close or Abort it.
            return channelFactory.CreateChannel();
        }

        public static void RefreshContactFolderList(IOutlookServiceProvider serviceProvider)
        {
            cloneContactFolderList(serviceProvider.GetContactFolderList());
        }

        public static List<ContactFolder> GetContactFolderList()
        {
            return contactFolderList;
        }

        public static List<ContactFolder> GetEnabledContactFolderList()
        {
            List<ContactFolder> enabledContactFolderList = new List<ContactFolder>();

            // A missing key reads as True, so all folders count as enabled until Save writes
            // False.
            bool isEveryContactFolderEnabled = configurationManager.GetValue("Microsoft Outlook Plugin", "IsEveryContactFolderEnabled", "True") == "True";
            if (isEveryContactFolderEnabled)
            {
                // A foreach over a null cache throws, which is why RefreshContactFolderList must
                // run first.
                foreach (ContactFolder contactFolder in contactFolderList)
                {
                    enabledContactFolderList.Add(contactFolder);
                }
            }
            else
            {
                // Paths are read from EnabledContactFolder_0 to count-1, and paths no longer in
                // the cache are dropped. Example: with a count of 2, where _0 is a cached path and
                // _1 is not, the result has one item. A non-numeric count makes Convert.ToInt32
                // throw.
                int enabledContactFolderCount = Convert.ToInt32(configurationManager.GetValue("Microsoft Outlook Plugin", "EnabledContactFolderCount", "0"));
                for (int i = 0; i < enabledContactFolderCount; i++)
                {
                    string enabledContactFolderPath = configurationManager.GetValue("Microsoft Outlook Plugin", "EnabledContactFolder_" + i.ToString(), "");

                    ContactFolder contactFolder = getContactFolder(enabledContactFolderPath);
                    if (contactFolder != null)
                    {
                        enabledContactFolderList.Add(contactFolder);
                    }
                }
            }

            return enabledContactFolderList;
        }
    }
}
