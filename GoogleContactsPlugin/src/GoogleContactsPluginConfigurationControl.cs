/*
 * Settings panel for the Google contacts plug-in, where the user authorizes access through OAuth2
 * and picks the browser that opens contact pages. The constructor builds the controls, applies
 * localized texts and loads the stored values with change notifications switched off. Clicking
 * Authorize creates OAuth2Parameters and opens Google's authorization page. Save later exchanges
 * the pasted code for access and refresh tokens, checks the custom browser path and writes the
 * settings. GoogleContactsSession reads these same keys, under the "Google Contacts Plug-in"
 * section, when it logs in and opens contacts.
 */
using System;
using System.Windows.Forms;
using Google.GData.Client;

namespace SOLLAVEX.CRM
{
    public class GoogleContactsPluginConfigurationControl : SOLLAVEX.CRM.PluginConfigurationControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button selectBrowserButton;

        /// <summary>
        /// Stays null until Authorize is clicked and is cleared after a successful token exchange
        /// in Save; it carries the client settings that the exchange needs.
        /// </summary>
        private OAuth2Parameters oAuth2Parameters;
        /// <summary>
        /// Uses the same ini file name as GoogleContactsSession, so the values written here are the
        /// ones the session reads.
        /// </summary>
        private ConfigurationManager configurationManager = new ConfigurationManager("3CXCRM.ini");
        private System.Windows.Forms.TextBox txtBrowser;
        private System.Windows.Forms.Label lblSelectBrowser;
        private System.Windows.Forms.CheckBox chkBoxUseDefaultBrowser;
        private System.Windows.Forms.OpenFileDialog selectBrowserDialog;
        private System.Windows.Forms.GroupBox grpBoxAuthorization;
        private System.Windows.Forms.GroupBox grpBoxContactLookup;
        private System.Windows.Forms.Button authorizeButton;
        private System.Windows.Forms.Label lblAuthorizationCode;
        private System.Windows.Forms.TextBox txtAuthorizationCode;

        #region Localization
        /// <summary>
        /// Overwrites the designer texts set in InitializeComponent, so it must run after that
        /// method.
        /// </summary>
        private void loadLabelsFromResources()
        {
            this.grpBoxAuthorization.Text = LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsPluginConfigurationControl.grpBoxAuthorization.Text");
            this.authorizeButton.Text = LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsPluginConfigurationControl.authorizeButton.Text");
            this.lblAuthorizationCode.Text = LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsPluginConfigurationControl.lblAuthorizationCode.Text");

            this.grpBoxContactLookup.Text = LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsPluginConfigurationControl.grpBoxContactLookup.Text");
            this.chkBoxUseDefaultBrowser.Text = LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsPluginConfigurationControl.chkBoxUseDefaultBrowser.Text");
            this.lblSelectBrowser.Text = LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsPluginConfigurationControl.lblSelectBrowser.Text");
            this.selectBrowserButton.Text = LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsPluginConfigurationControl.selectBrowserButton.Text");

            this.selectBrowserDialog.Title = LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsPluginConfigurationControl.selectBrowserDialog.Title");            
        }
        #endregion
        private void loadInitialValues()
        {
            try
            {
                // Setting Text and Checked fires the change handlers, which would call
                // notifyControlChanged; notifications are off while loading and are switched back
                // on in finally, even if reading fails.
                this.disableNotifications();

                // Read from the configuraion manager
                this.txtAuthorizationCode.Text = this.configurationManager.GetValue("Google Contacts Plug-in", "AuthorizationCode", "");

                // Only the exact string "True" checks the box, and a missing key defaults to
                // checked. A change of Checked fires chkBoxUseDefaultBrowser_CheckedChanged, which
                // enables or disables the browser fields to match.
                this.chkBoxUseDefaultBrowser.Checked = this.configurationManager.GetValue("Google Contacts Plug-in", "UseDefaultBrowser", "True") == "True";
                this.txtBrowser.Text = this.configurationManager.GetValue("Google Contacts Plug-in", "CustomBrowser", "");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(string.Format(LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsPluginConfigurationControl.Error.LoadingConfiguration"), ErrorHelper.GetErrorDescription(ex)), "BRIVOLIA Plugins", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                this.enableNotifications();
            }
        }

        /// <summary>
        /// Uses the panel's current, unsaved choice. If the custom browser is selected but its path
        /// is empty, it falls back to the default handler, whereas the session's launchUrl throws
        /// in that case.
        /// </summary>
        private void launchUrl(string url)
        {
            #region Open the browser url
            if (this.chkBoxUseDefaultBrowser.Checked)
                System.Diagnostics.Process.Start(url);
            else
            {
                string customBrowser = this.txtBrowser.Text;
                if (string.IsNullOrEmpty(customBrowser))
                    System.Diagnostics.Process.Start(url);
                else
                    System.Diagnostics.Process.Start(customBrowser, url);
            }
            #endregion
        }

        /// <summary>
        /// InitializeComponent must come first because both loaders work on the controls it
        /// creates.
        /// </summary>
        public GoogleContactsPluginConfigurationControl()
        {
            InitializeComponent();

            this.loadLabelsFromResources();
            this.loadInitialValues();
        }
        #region Overrides
        public override System.Drawing.Image GetPluginIcon()
        {
            return Properties.Resources.GooglePlugin;
        }
        public override string GetPluginName()
        {
            return "Google Contacts";
        }
        public override void LoadConfiguration()
        {
            // Rereads the stored values, which replaces any unsaved edits in the fields.
            this.loadInitialValues();
        }
        /// <summary>
        /// The token exchange runs before the browser check. With a bad browser path, the token
        /// SetValue calls have already run, and the throw then skips saving the code and the
        /// browser settings.
        /// </summary>
        public override void Save()
        {
            #region Generate Access Token from Authorization Code
            // A new token pair is fetched only after Authorize was clicked in this panel instance, once.
            if (this.oAuth2Parameters != null)
            {
                // If no code has been pasted, the pending parameters stay set, so a later save can
                // still exchange the code once one is entered.
                if (!string.IsNullOrEmpty(this.txtAuthorizationCode.Text))
                {
                    try
                    {
                        this.oAuth2Parameters.AccessCode = this.txtAuthorizationCode.Text;
                        // GetAccessToken fills AccessToken and RefreshToken on this same
                        // parameters object, and the next two lines read them from it.
                        OAuthUtil.GetAccessToken(this.oAuth2Parameters);
                        this.configurationManager.SetValue("Google Contacts Plug-in", "OAuth2Parameters_AccessToken", this.oAuth2Parameters.AccessToken);
                        this.configurationManager.SetValue("Google Contacts Plug-in", "OAuth2Parameters_RefreshToken", this.oAuth2Parameters.RefreshToken);
                        // The code is used up: a later save in this panel does not exchange it again.
                        this.oAuth2Parameters = null;
                    }
                    catch (Exception ex)
                    {
                        // On failure oAuth2Parameters is kept, so saving again retries the
                        // exchange with whatever code is then in the text box.
                        System.Windows.Forms.MessageBox.Show(string.Format(LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsPluginConfigurationControl.Error.GettingAccessToken"), ErrorHelper.GetErrorDescription(ex)), "BRIVOLIA Plugins", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
            #endregion

            #region Validate the Custom Browser path if using one
            if (!this.chkBoxUseDefaultBrowser.Checked)
            {
                // This runs only when the default browser is off; an empty path, or one that does
                // not point to an existing file, stops the save.
                if (string.IsNullOrEmpty(this.txtBrowser.Text) || !System.IO.File.Exists(this.txtBrowser.Text))
                {
                    throw new ApplicationException(string.Format(LocalizedResourceManager.GetString("GoogleContacts Plugin", "GoogleContactsPluginConfigurationControl.Error.InvalidCustomBrowser"), this.txtBrowser.Text));
                }
            }
            #endregion
            #region Save the configuration values
            // The raw code is stored so that loadInitialValues can show it again; the session
            // signs in with the stored tokens, not with this code.
            this.configurationManager.SetValue("Google Contacts Plug-in", "AuthorizationCode", this.txtAuthorizationCode.Text);
            
            this.configurationManager.SetValue("Google Contacts Plug-in", "UseDefaultBrowser", this.chkBoxUseDefaultBrowser.Checked ? "True" : "False");
            this.configurationManager.SetValue("Google Contacts Plug-in", "CustomBrowser", this.txtBrowser.Text);
            #endregion
        }
        #endregion

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.selectBrowserButton = new System.Windows.Forms.Button();
            this.txtBrowser = new System.Windows.Forms.TextBox();
            this.lblSelectBrowser = new System.Windows.Forms.Label();
            this.chkBoxUseDefaultBrowser = new System.Windows.Forms.CheckBox();
            this.selectBrowserDialog = new System.Windows.Forms.OpenFileDialog();
            this.grpBoxAuthorization = new System.Windows.Forms.GroupBox();
            this.authorizeButton = new System.Windows.Forms.Button();
            this.grpBoxContactLookup = new System.Windows.Forms.GroupBox();
            this.txtAuthorizationCode = new System.Windows.Forms.TextBox();
            this.lblAuthorizationCode = new System.Windows.Forms.Label();
            this.grpBoxAuthorization.SuspendLayout();
            this.grpBoxContactLookup.SuspendLayout();
            this.SuspendLayout();
            // 
            // selectBrowserButton
            // 
            this.selectBrowserButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.selectBrowserButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.selectBrowserButton.Location = new System.Drawing.Point(9, 89);
            this.selectBrowserButton.Name = "selectBrowserButton";
            this.selectBrowserButton.Size = new System.Drawing.Size(234, 23);
            this.selectBrowserButton.TabIndex = 3;
            this.selectBrowserButton.Text = "&Browse";
            this.selectBrowserButton.UseVisualStyleBackColor = true;
            this.selectBrowserButton.Click += new System.EventHandler(this.selectBrowserButton_Click);
            // 
            // txtBrowser
            // 
            this.txtBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBrowser.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(53)))), ((int)(((byte)(53)))));
            this.txtBrowser.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.txtBrowser.Location = new System.Drawing.Point(9, 63);
            this.txtBrowser.Name = "txtBrowser";
            this.txtBrowser.Size = new System.Drawing.Size(234, 20);
            this.txtBrowser.TabIndex = 2;
            this.txtBrowser.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.txtBrowser.GotFocus += new System.EventHandler(this.textBox_GotFocus);
            // 
            // lblSelectBrowser
            // 
            this.lblSelectBrowser.AutoSize = true;
            this.lblSelectBrowser.Location = new System.Drawing.Point(6, 47);
            this.lblSelectBrowser.Name = "lblSelectBrowser";
            this.lblSelectBrowser.Size = new System.Drawing.Size(78, 13);
            this.lblSelectBrowser.TabIndex = 1;
            this.lblSelectBrowser.Text = "Select Browser";
            // 
            // chkBoxUseDefaultBrowser
            // 
            this.chkBoxUseDefaultBrowser.AutoSize = true;
            this.chkBoxUseDefaultBrowser.Location = new System.Drawing.Point(9, 19);
            this.chkBoxUseDefaultBrowser.Name = "chkBoxUseDefaultBrowser";
            this.chkBoxUseDefaultBrowser.Size = new System.Drawing.Size(120, 17);
            this.chkBoxUseDefaultBrowser.TabIndex = 0;
            this.chkBoxUseDefaultBrowser.Text = "Use default browser";
            this.chkBoxUseDefaultBrowser.UseVisualStyleBackColor = true;
            this.chkBoxUseDefaultBrowser.CheckedChanged += new System.EventHandler(this.chkBoxUseDefaultBrowser_CheckedChanged);
            // 
            // selectBrowserDialog
            // 
            this.selectBrowserDialog.DefaultExt = "exe";
            this.selectBrowserDialog.Filter = "Exe Files|*.exe|All files|*.*";
            this.selectBrowserDialog.Title = "Select Browser";
            // 
            // grpBoxAuthorization
            // 
            this.grpBoxAuthorization.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxAuthorization.Controls.Add(this.authorizeButton);
            this.grpBoxAuthorization.Controls.Add(this.lblAuthorizationCode);
            this.grpBoxAuthorization.Controls.Add(this.txtAuthorizationCode);
            this.grpBoxAuthorization.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grpBoxAuthorization.Location = new System.Drawing.Point(4, 4);
            this.grpBoxAuthorization.Name = "grpBoxAuthorization";
            this.grpBoxAuthorization.Size = new System.Drawing.Size(249, 101);
            this.grpBoxAuthorization.TabIndex = 0;
            this.grpBoxAuthorization.TabStop = false;
            this.grpBoxAuthorization.Text = "Authorization";
            // 
            // authorizeButton
            // 
            this.authorizeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.authorizeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.authorizeButton.Location = new System.Drawing.Point(9, 19);
            this.authorizeButton.Name = "authorizeButton";
            this.authorizeButton.Size = new System.Drawing.Size(234, 23);
            this.authorizeButton.TabIndex = 0;
            this.authorizeButton.Text = "&Authorize plug-in";
            this.authorizeButton.UseVisualStyleBackColor = true;
            this.authorizeButton.Click += new System.EventHandler(this.authorizeButton_Click);
            // 
            // grpBoxContactLookup
            // 
            this.grpBoxContactLookup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxContactLookup.Controls.Add(this.selectBrowserButton);
            this.grpBoxContactLookup.Controls.Add(this.chkBoxUseDefaultBrowser);
            this.grpBoxContactLookup.Controls.Add(this.txtBrowser);
            this.grpBoxContactLookup.Controls.Add(this.lblSelectBrowser);
            this.grpBoxContactLookup.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grpBoxContactLookup.Location = new System.Drawing.Point(4, 111);
            this.grpBoxContactLookup.Name = "grpBoxContactLookup";
            this.grpBoxContactLookup.Size = new System.Drawing.Size(249, 125);
            this.grpBoxContactLookup.TabIndex = 1;
            this.grpBoxContactLookup.TabStop = false;
            this.grpBoxContactLookup.Text = "Contact Lookup";
            // 
            // txtAuthorizationCode
            // 
            this.txtAuthorizationCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAuthorizationCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(53)))), ((int)(((byte)(53)))));
            this.txtAuthorizationCode.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.txtAuthorizationCode.Location = new System.Drawing.Point(9, 68);
            this.txtAuthorizationCode.MaxLength = 1024;
            this.txtAuthorizationCode.Name = "txtAuthorizationCode";
            this.txtAuthorizationCode.Size = new System.Drawing.Size(234, 20);
            this.txtAuthorizationCode.TabIndex = 2;
            this.txtAuthorizationCode.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.txtAuthorizationCode.GotFocus += new System.EventHandler(this.textBox_GotFocus);
            // 
            // lblAuthorizationCode
            // 
            this.lblAuthorizationCode.AutoSize = true;
            this.lblAuthorizationCode.Location = new System.Drawing.Point(6, 52);
            this.lblAuthorizationCode.Name = "lblAuthorizationCode";
            this.lblAuthorizationCode.Size = new System.Drawing.Size(124, 13);
            this.lblAuthorizationCode.TabIndex = 1;
            this.lblAuthorizationCode.Text = "Enter Authorization Code";
            // 
            // GoogleContactsPluginConfigurationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(53)))), ((int)(((byte)(53)))));
            this.Controls.Add(this.grpBoxContactLookup);
            this.Controls.Add(this.grpBoxAuthorization);
            this.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.MaximumSize = new System.Drawing.Size(300, 253);
            this.MinimumSize = new System.Drawing.Size(200, 253);
            this.Name = "GoogleContactsPluginConfigurationControl";
            this.Size = new System.Drawing.Size(256, 253);
            this.grpBoxAuthorization.ResumeLayout(false);
            this.grpBoxAuthorization.PerformLayout();
            this.grpBoxContactLookup.ResumeLayout(false);
            this.grpBoxContactLookup.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        // overridden Dispose method
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Control events
        /// <summary>
        /// Wired to both text boxes, so focusing either one selects its whole content.
        /// </summary>
        private void textBox_GotFocus(object sender, System.EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            textBox.SelectAll();
        }
        /// <summary>
        /// Reports every edit to the host; loadInitialValues suppresses this while it fills the
        /// fields.
        /// </summary>
        private void textBox_TextChanged(object sender, System.EventArgs e)
        {
            this.notifyControlChanged();
        }

        private void authorizeButton_Click(object sender, System.EventArgs e)
        {
			// The out-of-band redirect URI makes Google display the code for the user to paste
			// into txtAuthorizationCode, and ApprovalPrompt "force" shows the consent page on
			// every click.
			this.oAuth2Parameters = new OAuth2Parameters()
			{
				ClientId = Constants.OAuth2ClientId,
				ClientSecret = Constants.OAuth2ClientSecret,
				RedirectUri = Constants.OAuth2RedirectUri,
				Scope = Constants.OAuth2Scope,
				ApprovalPrompt = "force"
			};
			string authorizationUrl = OAuthUtil.CreateOAuth2AuthorizationUrl(this.oAuth2Parameters);
			this.launchUrl(authorizationUrl);
        }

        /// <summary>
        /// The custom path field and the Browse button are usable only while the default browser is
        /// off.
        /// </summary>
        private void chkBoxUseDefaultBrowser_CheckedChanged(object sender, System.EventArgs e)
        {
            this.txtBrowser.Enabled = !this.chkBoxUseDefaultBrowser.Checked;
            this.selectBrowserButton.Enabled = !this.chkBoxUseDefaultBrowser.Checked;
            this.notifyControlChanged();
        }

        private void selectBrowserButton_Click(object sender, System.EventArgs e)
        {
            #region Show the file dialog
            // Cancelling leaves the current path unchanged; a chosen file sets Text, which fires
            // textBox_TextChanged and so notifies the host.
            if (this.selectBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                #region Copy the file name
                this.txtBrowser.Text = this.selectBrowserDialog.FileName;
                #endregion
            }
            #endregion
        }
		#endregion
    }
}
