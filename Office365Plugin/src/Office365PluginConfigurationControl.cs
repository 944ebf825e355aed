/*
 * Settings page for the plug-in. On construction it lays out the designer controls, swaps in
 * localized texts, moves the text boxes to fit the translated labels, and fills the fields from
 * the settings file. Edits in any text box or the checkbox call notifyControlChanged. Save
 * validates the custom browser choice and then writes Email, the encrypted Password,
 * UseDefaultBrowser and CustomBrowser, which are the keys the plug-in and session read.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace SOLLAVEX.CRM
{
	 public partial class Office365PluginConfigurationControl : PluginConfigurationControl
	 {
		  private Label lblEmail;
		  private Label lblPassword;
		  private TextBox txtEmail;
		  private TextBox txtPassword;
		  private Button selectBrowserButton;
		  private TextBox txtBrowser;
		  private Label lblSelectBrowser;
		  private CheckBox chkBoxUseDefaultBrowser;
		  private OpenFileDialog selectBrowserDialog;
		  private GroupBox grpBoxLoginInformation;
		  private GroupBox grpBoxContactLookup;
		  /// <summary>
		  /// Reads and writes the same file name the plug-in and session use, so their next read
		  /// sees what Save wrote.
		  /// </summary>
		  ConfigurationManager configurationManager = new ConfigurationManager("3CXCRM.ini");

		  public Office365PluginConfigurationControl()
		  {
				InitializeComponent();
				// Runs after InitializeComponent because it overwrites the designer's texts,
				// positions and sizes.
				loadLabelsFromResources();
				loadInitialValues();
		  }

		  private void loadLabelsFromResources()
		  {
				grpBoxLoginInformation.Text = LocalizedResourceManager.GetString("Office365 Plugin", "Office365PluginConfigurationControl.grpBoxLoginInformation.Text");
				lblEmail.Text = LocalizedResourceManager.GetString("Office365 Plugin", "Office365PluginConfigurationControl.lblEmail.Text");
				lblPassword.Text = LocalizedResourceManager.GetString("Office365 Plugin", "Office365PluginConfigurationControl.lblPassword.Text");
				grpBoxContactLookup.Text = LocalizedResourceManager.GetString("Office365 Plugin", "Office365PluginConfigurationControl.grpBoxContactLookup.Text");
				chkBoxUseDefaultBrowser.Text = LocalizedResourceManager.GetString("Office365 Plugin", "Office365PluginConfigurationControl.chkBoxUseDefaultBrowser.Text");
				lblSelectBrowser.Text = LocalizedResourceManager.GetString("Office365 Plugin", "Office365PluginConfigurationControl.lblSelectBrowser.Text");
				selectBrowserButton.Text = LocalizedResourceManager.GetString("Office365 Plugin", "Office365PluginConfigurationControl.selectBrowserButton.Text");
				selectBrowserDialog.Title = LocalizedResourceManager.GetString("Office365 Plugin", "Office365PluginConfigurationControl.selectBrowserDialog.Title");

				// The text boxes start one column to the right of the widest label, including the
				// browser label from the other group. With labels at X 6 and a widest label of 78,
				// X is 6 + 6 + 78 = 90. In the 249-wide group the width is 249 - 90 - 6 = 153,
				// matching the designer values.
				int labelRightDisplacement = Math.Max(lblSelectBrowser.Width, Math.Max(lblEmail.Width, lblPassword.Width));
				txtEmail.Location = new Point(6 + lblEmail.Location.X + labelRightDisplacement, txtEmail.Location.Y);
				txtEmail.Size = new Size(grpBoxLoginInformation.Width - txtEmail.Location.X - 6, txtEmail.Height);
				txtPassword.Location = new Point(6 + lblPassword.Location.X + labelRightDisplacement, txtPassword.Location.Y);
				txtPassword.Size = new Size(grpBoxLoginInformation.Width - txtPassword.Location.X - 6, txtPassword.Height);
		  }

		  private void loadInitialValues()
		  {
				try
				{
					 // Setting the fields raises TextChanged and CheckedChanged, which call
					 // notifyControlChanged. The assignments sit between disableNotifications and
					 // enableNotifications, which runs in the finally block even if reading fails.
					 base.disableNotifications();

					 txtEmail.Text = configurationManager.GetValue("Office365 Plug-in", "Email", "");
					 txtPassword.Text = configurationManager.GetCryptedValue("Office365 Plug-in", "Password", "");
					 // Only the exact string "True" checks the box, and a missing key defaults to
					 // "True". Changing Checked from its designer default of false raises
					 // CheckedChanged, which disables the browser path box and the Browse button.
					 chkBoxUseDefaultBrowser.Checked = configurationManager.GetValue("Office365 Plug-in", "UseDefaultBrowser", "True") == "True";
					 txtBrowser.Text = configurationManager.GetValue("Office365 Plug-in", "CustomBrowser", "");
				}
				catch (Exception ex)
				{
					 MessageBox.Show(String.Format(LocalizedResourceManager.GetString("Office365 Plugin", "Office365PluginConfigurationControl.Error.LoadingConfiguration"), ErrorHelper.GetErrorDescription(ex)), "BRIVOLIA Plugins", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					 base.enableNotifications();
				}
		  }

		  public override string GetPluginName()
		  {
				return "Office365";
		  }

		  public override Image GetPluginIcon()
		  {
				return Properties.Resources.Office365;
		  }

		  public override void LoadConfiguration()
		  {
				loadInitialValues();
		  }

		  public override void Save()
		  {
				// The check throws before any SetValue, so an invalid custom browser saves none of
				// the fields. The path must name an existing file, and it is not checked at all
				// when the default browser is used.
				if (!this.chkBoxUseDefaultBrowser.Checked)
				{
					 if (String.IsNullOrEmpty(this.txtBrowser.Text) || !File.Exists(this.txtBrowser.Text))
					 {
						  throw new ApplicationException(String.Format(LocalizedResourceManager.GetString("Office365 Plugin", "Office365PluginConfigurationControl.Error.InvalidCustomBrowser"), txtBrowser.Text));
					 }
				}

				configurationManager.SetValue("Office365 Plug-in", "Email", txtEmail.Text);
				configurationManager.SetCryptedValue("Office365 Plug-in", "Password", txtPassword.Text);
				configurationManager.SetValue("Office365 Plug-in", "UseDefaultBrowser", chkBoxUseDefaultBrowser.Checked ? "True" : "False");
				configurationManager.SetValue("Office365 Plug-in", "CustomBrowser", txtBrowser.Text);
		  }

		  private void textBox_GotFocus(object sender, EventArgs e)
		  {
				TextBox textBox = sender as TextBox;
				// Selecting all on focus lets typing replace the old value. The handler is
				// attached only to text boxes, so the cast holds.
				textBox.SelectAll();
		  }

		  private void textBox_TextChanged(object sender, EventArgs e)
		  {
				base.notifyControlChanged();
		  }

		  private void chkBoxUseDefaultBrowser_CheckedChanged(object sender, EventArgs e)
		  {
				txtBrowser.Enabled = !chkBoxUseDefaultBrowser.Checked;
				selectBrowserButton.Enabled = !chkBoxUseDefaultBrowser.Checked;
				base.notifyControlChanged();
		  }

		  private void selectBrowserButton_Click(object sender, EventArgs e)
		  {
				if (selectBrowserDialog.ShowDialog() == DialogResult.OK)
				{
					 // Assigning the path raises TextChanged, which marks the page changed.
					 txtBrowser.Text = selectBrowserDialog.FileName;
				}
		  }
	 }
}
