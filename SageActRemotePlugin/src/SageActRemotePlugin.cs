/*
 * Hosts a named-pipe WCF service inside the host CRM application for as long as a user is logged
 * on. OnLoad only stores the application and subscribes to the logon and logoff events. The
 * service host is opened after logon and closed before logoff. The static RemotePluginInstance
 * hands this plugin to the per-call service objects, which reach the application through
 * GetActApplication. An ini-file flag records whether the host is up.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.ServiceModel;
using Act.Framework;
using Act.Shared.Collections;
using Act.UI;
using Act.Framework.Contacts;
using Act.Framework.Companies;

namespace SOLLAVEX.CRM
{
    public class SageActRemotePlugin : Act.UI.IPlugin
    {
        private ServiceHost serviceHost;
        private ActApplication actApp;
        private void actApp_AfterLogon(object sender, EventArgs e)
        {
            try
            {
                // Set before the host opens, so the first incoming call already finds this
                // instance.
                SageActServiceProvider.RemotePluginInstance = this;

                // Reads the 32-bit registry view of the local machine. If the key is missing, the
                // exception goes to the catch below and the pipe is never opened.
                RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                RegistryKey phoneKey = baseKey.OpenSubKey(@"SOFTWARE\BRIVOLIA\BRIVOLIAPhone for Windows", false);
                if (phoneKey == null)
                {
                    throw new ApplicationException("BRIVOLIAPhone for Windows could not be detected.");
                }
                // The install path is stored on LocalizedResourceManager, whose GetString supplies
                // the service's fault messages.
                LocalizedResourceManager.StartupPath = phoneKey.GetValue("Path") as string;
                phoneKey.Close();
                baseKey.Close();

                NetNamedPipeBinding binding = new NetNamedPipeBinding();
                // The pipe name ends with the id of the current process owner, so a client must
                // append the same id to reach this host.
                Uri uri = new Uri("net.pipe://localhost/SageActServiceProvider_" + OwnerFinder.GetCurrentProcessOwnerId());
                serviceHost = new ServiceHost(typeof(SageActServiceProvider), uri);
                serviceHost.AddServiceEndpoint(typeof(ISageActServiceProvider), binding, uri);
                serviceHost.Open();
                // Reached only after Open succeeds, so a failed start never writes True.
                configurationManager.SetValue("SageAct Plug-in", "IsRemotePluginRunning", "True");
            }
            catch (Exception ex)
            {
                //release a host that failed to open, report the error and quit loading this plugin
                if (serviceHost != null)
                {
                    serviceHost.Abort();
                    serviceHost = null;
                }
                MessageBox.Show("Error loading plug-in for BRIVOLIA Phone System:\n\n" + ex.ToString(),
                    "BRIVOLIA Plugins", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Created together with the plugin object and shared by both handlers to write the running
        /// flag.
        /// </summary>
        ConfigurationManager configurationManager = new ConfigurationManager("3CXCRM.ini");

        private void actApp_BeforeLogoff(object sender, EventArgs e)
        {
            try
            {
                // The flag is written first, so it reads False even if closing the host then
                // fails.
                configurationManager.SetValue("SageAct Plug-in", "IsRemotePluginRunning", "False");
                if (serviceHost != null)
                {
                    //stop service host
                    serviceHost.Close();
                    serviceHost = null;
                }
                // Cleared after the host has closed and stopped accepting new calls.
                SageActServiceProvider.RemotePluginInstance = null;
            }
            catch (Exception ex)
            {
                //just report the error and unload
                MessageBox.Show("Error unloading plug-in for BRIVOLIA Phone System:\n\n" + ex.ToString(),
                    "BRIVOLIA Plugins", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public ActApplication GetActApplication()
        {
            return actApp;
        }

        #region IPlugin Members
        public void OnLoad(Act.UI.ActApplication actApp)
        {
            // Only the event wiring happens at load; the pipe opens later, in actApp_AfterLogon.
            this.actApp = actApp;
            this.actApp.AfterLogon += new EventHandler(actApp_AfterLogon);
            this.actApp.BeforeLogoff += new EventHandler(actApp_BeforeLogoff);
        }

        public void OnUnLoad()
        {
        }
        #endregion
    }
}
