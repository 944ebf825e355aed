/*
 * Tests the Outlook plug-in without Outlook running: the plug-in DLL is loaded once and the
 * exception its constructor ends with is kept, dial requests arrive over an HTTP service endpoint
 * that the test opens itself, and folder lists come from AddinStandIn. OutlookHelper holds the
 * folder list from the last RefreshContactFolderList, and the enabled folders are worked out from
 * it together with the ini section. The settings page is driven through its private controls by
 * reflection, and call events are followed through the plug-in's log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;
using BRIVOLIA.PhoneStandIn;
using MyPhonePlugins;
using SOLLAVEX.CRM;
using Xunit;

namespace BRIVOLIA.Tests
{
    /// <summary>
    /// Stands for the Outlook add-in: serves a fixed list of contact folders.
    /// </summary>
    public class AddinStandIn : IOutlookServiceProvider
    {
        /// <summary>
        /// Returned as is by GetContactFolderList, so tests can compare against it and check that
        /// the helper made copies.
        /// </summary>
        public List<ContactFolder> Folders = new List<ContactFolder>();

        /// <summary>
        /// Showing and storing do nothing here; only the folder list matters to these tests.
        /// </summary>
        public void ShowContactRecord(string contactNumber, bool createIfNotFound)
        {
        }

        public void StoreCallInformation(CallInformation callInformation)
        {
        }

        public List<ContactFolder> GetContactFolderList()
        {
            return this.Folders;
        }

        /// <summary>
        /// Every path gets entry id "entry-" plus the path and store "store-1", so With("A") yields
        /// A, entry-A, store-1.
        /// </summary>
        public static AddinStandIn With(params string[] paths)
        {
            AddinStandIn addin = new AddinStandIn();
            foreach (string path in paths)
            {
                addin.Folders.Add(new ContactFolder(path, "entry-" + path, "store-1"));
            }
            return addin;
        }
    }

    public class OutlookTests
    {
        private const string Section = "Microsoft Outlook Plugin";
        private static readonly Phone phone = new Phone { Writer = TextWriter.Null };
        /// <summary>
        /// Declared after phone, so the static initializer has it ready when load runs.
        /// </summary>
        private static readonly Exception loadError = load();

        /// <summary>
        /// Loads the plug-in once. Under Mono its constructor stops at OwnerFinder (advapi32), after
        /// it has hooked the phone's events and OnOutboundCallRequest, before the pipe host opens.
        /// </summary>
        private static Exception load()
        {
            TestEnv.Reset();
            // The constructor's exception arrives wrapped in TargetInvocationException; returning
            // the inner one instead of throwing keeps the type initializer from failing every
            // test.
            try
            {
                phone.Load(Path.Combine(TestEnv.BinFolder, "OutlookPlugin.dll"));
                return null;
            }
            catch (TargetInvocationException ex)
            {
                return ex.InnerException;
            }
        }

        public OutlookTests()
        {
            TestEnv.Reset();
            // The log and ini are cleared for each test and the phone reports Ready again.
            phone.SetStatus(MyPhoneStatus.Ready);
        }

        private static List<string> paths(List<ContactFolder> folders)
        {
            return folders.Select(f => f.Path).ToList();
        }

        [Fact]
        public void DialRequestFromTheAddinMakesThePhoneCall()
        {
            // Confirms the constructor stopped where expected, so the event handlers hooked before
            // that point are in place.
            Assert.IsType<DllNotFoundException>(loadError);
            Uri address = new Uri("http://127.0.0.1:47600/OutboundCallRequestServiceProvider");
            // The test hosts the outbound-call service itself, because the plug-in's own host
            // never opened.
            ServiceHost host = new ServiceHost(typeof(OutboundCallRequestServiceProvider), address);
            host.AddServiceEndpoint(typeof(IOutboundCallRequestServiceProvider), new BasicHttpBinding(), address);
            host.Open();
            try
            {
                ChannelFactory<IOutboundCallRequestServiceProvider> factory =
                    new ChannelFactory<IOutboundCallRequestServiceProvider>(new BasicHttpBinding(), new EndpointAddress(address));
                // The number carries '+', parentheses, spaces and dashes; the phone must receive
                // only the digits, 49305550101.
                factory.CreateChannel().MakeCall(new ContactInfo("c-1", "+49 (30) 555-0101", ContactTypes.Contact));
                factory.Close();
            }
            finally
            {
                // Closing in finally frees the port even when the call fails.
                host.Close();
            }

            TestEnv.WaitFor(() => phone.Output.Contains("MakeCall 49305550101"), "the phone's MakeCall");
            TestEnv.WaitForLog("Microsoft Outlook Plugin.log", "Outbound Call added to table.");
            // Connecting and ending the call under id 1000, each waited for in the log, shows the
            // plug-in tracks the outbound call to its end.
            phone.Connect("1000");
            TestEnv.WaitForLog("Microsoft Outlook Plugin.log", "Call connected - callType='Outbound' - callId='1000'");
            phone.End("1000");
            TestEnv.WaitForLog("Microsoft Outlook Plugin.log", "Call ended - callType='Outbound' - callId='1000'");
        }
    
        [Fact]
        public void RefreshCopiesTheAddinListAndEveryFolderIsEnabledByDefault()
        {
            AddinStandIn addin = AddinStandIn.With("\\Mailbox\\Contacts", "\\Archive\\Contacts");
            OutlookHelper.RefreshContactFolderList(addin);

            List<ContactFolder> copied = OutlookHelper.GetContactFolderList();
            // The copies keep path, entry id and store id but are new objects; without saved
            // settings every folder counts as enabled.
            Assert.Equal(paths(addin.Folders), paths(copied));
            Assert.Equal("entry-\\Archive\\Contacts", copied[1].EntryId);
            Assert.Equal("store-1", copied[1].StoreId);
            Assert.NotSame(addin.Folders[0], copied[0]);
            Assert.Equal(paths(copied), paths(OutlookHelper.GetEnabledContactFolderList()));
        }

        [Fact]
        public void EnabledFoldersFollowTheSavedOrderAndDropPathsNoLongerPresent()
        {
            OutlookHelper.RefreshContactFolderList(AddinStandIn.With("A", "B", "C", "D"));
            TestEnv.Ini.SetValue(Section, "IsEveryContactFolderEnabled", "False");
            // The count is 3, so only indexes 0 to 2 are read and "B" at index 3 is ignored;
            // "Gone" is not in the list and is dropped, leaving C then A.
            TestEnv.Ini.SetValue(Section, "EnabledContactFolderCount", "3");
            TestEnv.Ini.SetValue(Section, "EnabledContactFolder_0", "C");
            TestEnv.Ini.SetValue(Section, "EnabledContactFolder_1", "Gone");
            TestEnv.Ini.SetValue(Section, "EnabledContactFolder_2", "A");
            TestEnv.Ini.SetValue(Section, "EnabledContactFolder_3", "B");
            Assert.Equal(new[] { "C", "A" }, paths(OutlookHelper.GetEnabledContactFolderList()));

            // A later refresh replaces the list: a saved folder that the add-in no longer has is dropped.
            OutlookHelper.RefreshContactFolderList(AddinStandIn.With("A", "B"));
            Assert.Equal(new[] { "A" }, paths(OutlookHelper.GetEnabledContactFolderList()));

            // With every folder enabled the saved list is ignored and the folders come back in the
            // add-in's order.
            TestEnv.Ini.SetValue(Section, "IsEveryContactFolderEnabled", "True");
            Assert.Equal(new[] { "A", "B" }, paths(OutlookHelper.GetEnabledContactFolderList()));
        }

        private static T field<T>(object page, string name)
        {
            // Reads a private field by reflection; a wrong name gives a null FieldInfo and the
            // call throws.
            return (T)page.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
        }

        [Fact]
        public void SettingsPageRefreshMovesAndSave()
        {
            using (DialogCloser closer = new DialogCloser())
            using (ConfigurationForm form = new ConfigurationForm(Path.Combine(TestEnv.BinFolder, "OutlookPlugin.dll")))
            {
                // Loading the page refreshes; the add-in's IsRunning is not "True".
                form.Show();
                // Pumping lets the page load, whose refresh fails and shows the first of the two
                // messages counted below.
                Application.DoEvents();
                Assert.Equal("Microsoft Outlook", form.PluginPage.GetPluginName());
                CheckedListBox list = field<CheckedListBox>(form.PluginPage, "contactFolderListBox");
                Button up = field<Button>(form.PluginPage, "moveUpButton");
                Button down = field<Button>(form.PluginPage, "moveDownButton");
                // Refresh cannot fill the list, so items are added by hand: A and C checked, B
                // not.
                list.Items.Add("A", true);
                list.Items.Add("B", false);
                list.Items.Add("C", true);

                TestEnv.Ini.SetValue("Microsoft Outlook Add-in", "IsRunning", "False");
                field<Button>(form.PluginPage, "refreshButton").PerformClick();
                // One message from loading and one from the button, both with the same text, and
                // the failed refresh leaves the items as they were.
                TestEnv.WaitFor(() => closer.Messages.Count == 2, "the second message box");
                Assert.All(closer.Messages, m => Assert.Equal(
                    "The list of contact folders could not be retrieved: The Microsoft Outlook add-in is not running. Start Microsoft Outlook to refresh the list of contact folders.", m));
                Assert.Equal(new object[] { "A", "B", "C" }, list.Items.Cast<object>());

                // At the top Up is disabled; moving A down gives B A C, then at the bottom Down is
                // disabled and moving C up gives B C A, with C and A still checked.
                list.SelectedIndex = 0;
                Assert.False(up.Enabled);
                down.PerformClick();
                list.SelectedIndex = 2;
                Assert.False(down.Enabled);
                up.PerformClick();
                Assert.Equal(new object[] { "B", "C", "A" }, list.Items.Cast<object>());
                Assert.Equal(new object[] { "C", "A" }, list.CheckedItems.Cast<object>());

                field<CheckBox>(form.PluginPage, "chkShowFolderSelectionDialog").Checked = true;
                // Save writes the checked folders in list order, C then A with count 2, and turns
                // the every-folder flag off because B is unchecked.
                form.Save();
                form.Close();
            }

            ConfigurationManager ini = TestEnv.Ini;
            // The folder dialog setting is written to the add-in's section, not the plug-in's.
            Assert.Equal("True", ini.GetValue("Microsoft Outlook Add-in", "ShowFolderSelectionDialog", ""));
            Assert.Equal("False", ini.GetValue(Section, "IsEveryContactFolderEnabled", ""));
            Assert.Equal("2", ini.GetValue(Section, "EnabledContactFolderCount", ""));
            Assert.Equal("C", ini.GetValue(Section, "EnabledContactFolder_0", ""));
            Assert.Equal("A", ini.GetValue(Section, "EnabledContactFolder_1", ""));
        }

        [Fact]
        public void WithoutTheAddinRunningShowAndStoreStopBeforeReachingIt()
        {
            // each event is handled on the thread pool: the next is sent once the last is logged
            phone.Ring("2000", "0301234567", "Caller");
            TestEnv.WaitForLog("Microsoft Outlook Plugin.log", "callId='2000'.");
            phone.Connect("2000");
            TestEnv.WaitForLog("Microsoft Outlook Plugin.log", "Call connected - callType='Inbound' - callId='2000'");
            phone.End("2000");
            // Without the add-in, both showing the contact on the ring and storing the call at its
            // end stop with the same not-running message.
            string notRunning = "The Microsoft Outlook add-in is not running. Start Microsoft Outlook and try again.";
            TestEnv.WaitForLog("Microsoft Outlook Plugin.log", "call finalization: " + notRunning);
            Assert.Contains("inbound call from 0301234567: " + notRunning, TestEnv.Log("Microsoft Outlook Plugin.log"));
        }
    }
}
