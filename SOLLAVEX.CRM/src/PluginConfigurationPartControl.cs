using System;
using System.Windows.Forms;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// A part of a settings page in the Plugins Manager: it loads its values, saves them, and reports
    /// edits through ConfigurationControlChanged.
    /// </summary>
    public class PluginConfigurationPartControl : UserControl
    {
        private bool notificationsEnabled = true;

        /// <summary>
        /// Raised when the user changes a value on the page.
        /// </summary>
        public event EventHandler ConfigurationControlChanged;

        public virtual void LoadConfiguration()
        {
        }

        public virtual void Save()
        {
        }

        protected void disableNotifications()
        {
            this.notificationsEnabled = false;
        }

        protected void enableNotifications()
        {
            this.notificationsEnabled = true;
        }

        protected void notifyControlChanged()
        {
            EventHandler handler = this.ConfigurationControlChanged;
            if (this.notificationsEnabled && handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
