/*
 * Settings page for the Outlook plugin: it shows the add-in's contact folders as a checkable,
 * reorderable list and saves the choice to the shared ini file. When it loads, it presses its own
 * Refresh button, which gets the folders through OutlookHelper. Enabled folders come first,
 * checked and in saved order, followed by the rest unchecked. The move buttons reorder the list.
 * Save writes the checked paths in display order, the order GetEnabledContactFolderList reads
 * back. Edits made through the handlers call notifyControlChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SOLLAVEX.CRM
{
    public partial class OutlookPluginConfigurationControl : PluginConfigurationControl
    {
        /// <summary>
        /// A separate instance over the same ini file that OutlookHelper and the plugin use.
        /// </summary>
        ConfigurationManager configurationManager = new ConfigurationManager("3CXCRM.ini");

        private void loadLabelsFromResources()
        {
            this.lblFolderListExplanation.Text = LocalizedResourceManager.GetString("Microsoft Outlook Plugin", "OutlookPluginConfigurationControl.lblFolderListExplanation.Text");
            this.chkShowFolderSelectionDialog.Text = LocalizedResourceManager.GetString("Microsoft Outlook Plugin", "OutlookPluginConfigurationControl.chkShowFolderSelectionDialog.Text");
            toolTipProvider.SetToolTip(this.infoPictureShowFolderSelection, LocalizedResourceManager.GetString("Microsoft Outlook Plugin", "OutlookPluginConfigurationControl.chkShowFolderSelectionDialog.InfoText"));
            // Places the info icon 6 pixels to the right of the checkbox, whose auto-sized width
            // follows the localized text. With the designer values X 3 and width 165, the icon
            // lands at X 174.
            this.infoPictureShowFolderSelection.Location = new System.Drawing.Point(6 + this.chkShowFolderSelectionDialog.Location.X + this.chkShowFolderSelectionDialog.Width, this.infoPictureShowFolderSelection.Location.Y);
        }

        private void loadInitialValues()
        {
            try
            {
                // Notifications are off while the saved value is applied, and the finally block
                // turns them back on even when the read fails.
                this.disableNotifications();
                // A missing key reads as False, which overrides the designer's checked default.
                this.chkShowFolderSelectionDialog.Checked =
                    this.configurationManager.GetValue("Microsoft Outlook Add-in", "ShowFolderSelectionDialog", "False") == "True";
            }
            finally
            {
                this.enableNotifications();
            }
        }

        public OutlookPluginConfigurationControl()
        {
            InitializeComponent();

            this.loadLabelsFromResources();
            this.loadInitialValues();
        }

        private void OutlookPluginConfigurationControl_Load(object sender, EventArgs e)
        {
            // Fills the list as soon as the control loads. Errors appear in the refresh handler's
            // message box and do not stop the load.
            this.refreshButton.PerformClick();
        }

        #region Property Overrides

        public override System.Drawing.Image GetPluginIcon()
        {
            return Properties.Resources.OutlookPlugin;
        }

        public override String GetPluginName()
        {
            return "Microsoft Outlook";
        }

        #endregion

        #region Event Overrides

        public override void LoadConfiguration()
        {
            this.loadInitialValues();
        }

        /// <summary>
        /// Saves the checkbox to the add-in section and the folder choice to the plugin section.
        /// </summary>
        public override void Save()
        {
            this.configurationManager.SetValue("Microsoft Outlook Add-in", "ShowFolderSelectionDialog", this.chkShowFolderSelectionDialog.Checked ? "True" : "False");

            int contactFolderCount = 0;
            // Checked paths are written as EnabledContactFolder_0, _1 and so on, in display order.
            // For example, A checked, B unchecked and C checked give _0=A and _1=C. Entries beyond
            // the new count stay in the file but are not read, because reading stops at
            // EnabledContactFolderCount.
            for (int i = 0; i < this.contactFolderListBox.Items.Count; i++)
            {
                if (this.contactFolderListBox.GetItemChecked(i))
                {
                    this.configurationManager.SetValue("Microsoft Outlook Plugin", "EnabledContactFolder_" + contactFolderCount.ToString(), this.contactFolderListBox.Items[i].ToString());
                    contactFolderCount++;
                }
            }

            // Switches to explicit selection, so from now on only the listed folders are enabled,
            // or none when nothing is checked.
            this.configurationManager.SetValue("Microsoft Outlook Plugin", "IsEveryContactFolderEnabled", "False");
            this.configurationManager.SetValue("Microsoft Outlook Plugin", "EnabledContactFolderCount", this.contactFolderListBox.CheckedItems.Count.ToString());
        }

        #endregion

        private void chkShowFolderSelectionDialog_CheckedChanged(object sender, EventArgs e)
        {
            this.notifyControlChanged();
        }

        private void contactFolderListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With 3 items and index 2, Up is enabled and Down is not. With no selection (-1),
            // both are disabled.
            this.moveUpButton.Enabled = this.contactFolderListBox.SelectedIndex > 0;
            this.moveDownButton.Enabled = (this.contactFolderListBox.SelectedIndex >= 0) && (this.contactFolderListBox.SelectedIndex < (this.contactFolderListBox.Items.Count - 1));

            this.notifyControlChanged();
        }

        /// <summary>
        /// Runs only when the index is above 0, since the button is disabled otherwise. The checked
        /// state is read first because the reinserted item starts unchecked. Setting SelectedIndex
        /// raises SelectedIndexChanged, which updates both buttons.
        /// </summary>
        private void moveUpButton_Click(object sender, EventArgs e)
        {
            int previousSelectedIndex = this.contactFolderListBox.SelectedIndex;
            string contactFolder = this.contactFolderListBox.Items[previousSelectedIndex].ToString();
            bool checkState = this.contactFolderListBox.GetItemChecked(previousSelectedIndex);
            
            this.contactFolderListBox.Items.RemoveAt(previousSelectedIndex);
            this.contactFolderListBox.Items.Insert(previousSelectedIndex - 1, contactFolder);
            this.contactFolderListBox.SetItemChecked(previousSelectedIndex - 1, checkState);
            this.contactFolderListBox.SelectedIndex = previousSelectedIndex - 1;

            this.notifyControlChanged();
        }

        /// <summary>
        /// Mirrors moveUpButton_Click one place down; the button is enabled only when the selection
        /// is not the last item.
        /// </summary>
        private void moveDownButton_Click(object sender, EventArgs e)
        {
            int previousSelectedIndex = this.contactFolderListBox.SelectedIndex;
            string contactFolder = this.contactFolderListBox.Items[previousSelectedIndex].ToString();
            bool checkState = this.contactFolderListBox.GetItemChecked(previousSelectedIndex);

            this.contactFolderListBox.Items.RemoveAt(previousSelectedIndex);
            this.contactFolderListBox.Items.Insert(previousSelectedIndex + 1, contactFolder);
            this.contactFolderListBox.SetItemChecked(previousSelectedIndex + 1, checkState);
            this.contactFolderListBox.SelectedIndex = previousSelectedIndex + 1;

            this.notifyControlChanged();
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The same IsRunning check as the plugin. It throws inside the try, so the message
                // box below reports it.
                if (this.configurationManager.GetValue("Microsoft Outlook Add-in", "IsRunning", "False") != "True")
                {
                    throw new ApplicationException(LocalizedResourceManager.GetString("Microsoft Outlook Plugin", "OutlookPluginConfigurationControl.MessageBox.Error.OutlookAddinIsNotRunning"));
                }

                IOutlookServiceProvider serviceProvider = OutlookHelper.GetServiceProvider();

                OutlookHelper.RefreshContactFolderList(serviceProvider);
                List<ContactFolder> contactFolderList = OutlookHelper.GetContactFolderList();
                List<ContactFolder> enabledContactFolderList = OutlookHelper.GetEnabledContactFolderList();

                // Rebuilding discards check marks and order not yet saved, and shows the saved
                // configuration again.
                this.contactFolderListBox.Items.Clear();

                foreach (ContactFolder contactFolder in enabledContactFolderList)
                {
                    this.contactFolderListBox.Items.Add(contactFolder.Path, true);
                }

                foreach (ContactFolder contactFolder in contactFolderList)
                {
                    // The enabled entries are the same objects taken from the cached list, so
                    // Contains matches them even by reference.
                    if (!enabledContactFolderList.Contains(contactFolder))
                    {
                        this.contactFolderListBox.Items.Add(contactFolder.Path, false);
                    }
                }

                if (this.contactFolderListBox.Items.Count > 0)
                {
                    // Selecting the first item raises SelectedIndexChanged, which sets the move
                    // buttons for it.
                    this.contactFolderListBox.SelectedIndex = 0;
                }

                this.notifyControlChanged();
            }
            catch (Exception ex)
            {
                // Any failure, including the IsRunning check above, is shown as an informational
                // message with the exception text put into the localized format.
                MessageBox.Show(String.Format(LocalizedResourceManager.GetString("Microsoft Outlook Plugin", "OutlookPluginConfigurationControl.MessageBox.Error.GettingContactFolderList"), ex.Message), "BRIVOLIA Plugins", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }
    }
}
