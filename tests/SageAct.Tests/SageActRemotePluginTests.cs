// The Sage ACT! add-in loaded by the ACT! stand-in (OnLoad), driven by the stand-in's logon and
// logoff events; the service provider is reached in-process, as net.pipe clients cannot call it
// under Mono.
using System;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.UI;
using BRIVOLIA.PhoneStandIn;
using Microsoft.Win32;
using SOLLAVEX.CRM;
using Xunit;

namespace BRIVOLIA.Tests
{
    /// <summary>
    /// One ACT! window with the add-in loaded for the whole assembly; the registry is a private
    /// folder, so no phone key is read from or left on the machine.
    /// </summary>
    public class ActFixture : IDisposable
    {
        public readonly string RegistryFolder = Path.Combine(Path.GetTempPath(), "sageact-registry-" + Guid.NewGuid());
        public readonly ActApplication App;

        public ActFixture()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", this.RegistryFolder);
            this.App = ActApplication.Start();
            this.App.LoadPlugin(new SageActRemotePlugin());
        }

        public void Dispose()
        {
            Directory.Delete(this.RegistryFolder, true);
        }
    }

    public class SageActRemotePluginTests : IClassFixture<ActFixture>
    {
        private const string Section = "SageAct Plug-in";
        private readonly ActApplication app;

        public SageActRemotePluginTests(ActFixture fixture)
        {
            TestEnv.Reset();
            this.app = fixture.App;
        }

        private static object RemotePluginInstance
        {
            get { return typeof(SageActServiceProvider).GetField("RemotePluginInstance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        [Fact]
        public void ShowContactRecordShowsTheSeededContactThroughInvoke()
        {
            Contact contact = new Contact(Guid.NewGuid(), "Ann Smith");
            this.app.ActFramework.Contacts.Add(contact);
            DialogCloser.Close(this.app.Logon);

            // Called from this thread as from a service thread: the stand-in refuses UI work off
            // its window's thread, so the contact is shown only if the call is marshalled.
            SageActServiceProvider provider = new SageActServiceProvider();
            provider.ShowContactRecord(contact.ID.ToString());
            Assert.Same(contact, Assert.Single(this.app.UIContactManager.ShownContacts));

            FaultException fault = Assert.Throws<FaultException>(() => provider.ShowContactRecord(Guid.NewGuid().ToString()));
            Assert.Equal("No Sage ACT! contact was found with the given ID.", fault.Message);
            Assert.Single(this.app.UIContactManager.ShownContacts);
        }

        [Fact]
        public void ShowCompanyRecordShowsTheSeededCompanyThroughInvoke()
        {
            Company company = new Company(Guid.NewGuid(), "Smith Ltd");
            this.app.ActFramework.Companies.Add(company);
            DialogCloser.Close(this.app.Logon);

            SageActServiceProvider provider = new SageActServiceProvider();
            provider.ShowCompanyRecord(company.ID.ToString());
            Assert.Same(company, Assert.Single(this.app.UICompanyManager.ShownCompanies));

            FaultException fault = Assert.Throws<FaultException>(() => provider.ShowCompanyRecord(Guid.NewGuid().ToString()));
            Assert.Equal("No Sage ACT! company was found with the given ID.", fault.Message);
        }

        [Fact]
        public void LogonWithoutThePhoneReportsItAndLogoffClearsTheFlagAndInstance()
        {
            string error = Assert.Single(DialogCloser.Close(this.app.Logon));
            Assert.Contains("BRIVOLIAPhone for Windows could not be detected.", error);
            Assert.Equal("", TestEnv.Ini.GetValue(Section, "IsRemotePluginRunning", ""));
            Assert.NotNull(RemotePluginInstance);

            Assert.Empty(DialogCloser.Close(this.app.Logoff));
            Assert.Equal("False", TestEnv.Ini.GetValue(Section, "IsRemotePluginRunning", ""));
            Assert.Null(RemotePluginInstance);
        }

        [Fact]
        public void LogonTakesThePhoneFolderFromItsKeyThenStopsAtOwnerFinderUnderMono()
        {
            string phoneFolder = Path.Combine(TestEnv.Folder, "phone");
            Phone.RegisterInstallPath(phoneFolder);
            try
            {
                string error = Assert.Single(DialogCloser.Close(this.app.Logon));
                Assert.Equal(phoneFolder, LocalizedResourceManager.StartupPath);
                Assert.Contains("OwnerFinder", error);
                Assert.Equal("", TestEnv.Ini.GetValue(Section, "IsRemotePluginRunning", ""));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\BRIVOLIA");
                LocalizedResourceManager.StartupPath = TestEnv.BinFolder;
            }
        }
    }
}
