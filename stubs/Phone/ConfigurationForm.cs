// The Plugins Manager's window, as the phone stand-in shows it: the plug-in's settings page (when
// its assembly holds one) and the general settings inside a ScrollablePanelControl, and Save.
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SOLLAVEX.CRM;

namespace BRIVOLIA.PhoneStandIn
{
    public class ConfigurationForm : Form
    {
        public PluginConfigurationControl PluginPage { get; private set; }
        public GeneralConfigurationControl GeneralPage { get; private set; }
        public ScrollablePanelControl Panel { get; private set; }
        public Button SaveButton { get; private set; }

        public ConfigurationForm(string pluginAssemblyPath)
        {
            this.Text = "BRIVOLIA Plugins Manager";
            this.ClientSize = new Size(560, 640);
            this.BackColor = Color.FromArgb(53, 53, 53);

            this.Panel = new ScrollablePanelControl { Dock = DockStyle.Fill };
            int top = 0;
            if (pluginAssemblyPath != null)
            {
                Type pageType = Assembly.LoadFrom(System.IO.Path.GetFullPath(pluginAssemblyPath)).GetTypes()
                    .FirstOrDefault(t => typeof(PluginConfigurationControl).IsAssignableFrom(t) && !t.IsAbstract);
                if (pageType != null)
                {
                    this.PluginPage = (PluginConfigurationControl)Activator.CreateInstance(pageType);
                    this.PluginPage.Location = new Point(0, top);
                    this.Text += " - " + this.PluginPage.GetPluginName();
                    this.Panel.EditablePanel.Controls.Add(this.PluginPage);
                    top += this.PluginPage.Height;
                }
            }
            this.GeneralPage = new GeneralConfigurationControl { Location = new Point(0, top) };
            this.Panel.EditablePanel.Controls.Add(this.GeneralPage);
            this.Panel.EditablePanel.Height = top + this.GeneralPage.Height;

            this.SaveButton = new Button { Text = "Save", Dock = DockStyle.Bottom, ForeColor = Color.White };
            this.SaveButton.Click += (sender, e) => this.Save();
            this.Controls.Add(this.Panel);
            this.Controls.Add(this.SaveButton);
        }

        /// <summary>
        /// Saves the plug-in's page, then the general one, as the Plugins Manager's Save button does.
        /// </summary>
        public void Save()
        {
            try
            {
                if (this.PluginPage != null)
                {
                    this.PluginPage.Save();
                }
                this.GeneralPage.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "BRIVOLIA Plugins", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
