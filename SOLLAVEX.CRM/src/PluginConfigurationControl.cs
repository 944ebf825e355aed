using System.Drawing;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// A plug-in's own settings page, shown by the Plugins Manager with the plug-in's icon and name.
    /// </summary>
    public class PluginConfigurationControl : PluginConfigurationPartControl
    {
        public virtual Image GetPluginIcon()
        {
            return null;
        }

        public virtual string GetPluginName()
        {
            return string.Empty;
        }
    }
}
