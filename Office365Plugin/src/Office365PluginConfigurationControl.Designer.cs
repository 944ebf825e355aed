namespace SOLLAVEX.CRM
{
    partial class Office365PluginConfigurationControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
		  this.lblEmail = new System.Windows.Forms.Label();
		  this.lblPassword = new System.Windows.Forms.Label();
		  this.txtEmail = new System.Windows.Forms.TextBox();
		  this.txtPassword = new System.Windows.Forms.TextBox();
		  this.selectBrowserButton = new System.Windows.Forms.Button();
		  this.txtBrowser = new System.Windows.Forms.TextBox();
		  this.lblSelectBrowser = new System.Windows.Forms.Label();
		  this.chkBoxUseDefaultBrowser = new System.Windows.Forms.CheckBox();
		  this.selectBrowserDialog = new System.Windows.Forms.OpenFileDialog();
		  this.grpBoxLoginInformation = new System.Windows.Forms.GroupBox();
		  this.grpBoxContactLookup = new System.Windows.Forms.GroupBox();
		  this.grpBoxLoginInformation.SuspendLayout();
		  this.grpBoxContactLookup.SuspendLayout();
		  this.SuspendLayout();
		  // 
		  // lblEmail
		  // 
		  this.lblEmail.AutoSize = true;
		  this.lblEmail.Location = new System.Drawing.Point(6, 26);
		  this.lblEmail.Name = "lblEmail";
		  this.lblEmail.Size = new System.Drawing.Size(36, 13);
		  this.lblEmail.TabIndex = 0;
		  this.lblEmail.Text = "E-Mail";
		  // 
		  // lblPassword
		  // 
		  this.lblPassword.AutoSize = true;
		  this.lblPassword.Location = new System.Drawing.Point(6, 52);
		  this.lblPassword.Name = "lblPassword";
		  this.lblPassword.Size = new System.Drawing.Size(53, 13);
		  this.lblPassword.TabIndex = 2;
		  this.lblPassword.Text = "Password";
		  // 
		  // txtEmail
		  // 
		  this.txtEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		  this.txtEmail.BackColor = System.Drawing.Color.FromArgb(53, 53, 53);
		  this.txtEmail.ForeColor = System.Drawing.SystemColors.HighlightText;
		  this.txtEmail.Location = new System.Drawing.Point(90, 23);
		  this.txtEmail.MaxLength = 1024;
		  this.txtEmail.Name = "txtEmail";
		  this.txtEmail.Size = new System.Drawing.Size(153, 20);
		  this.txtEmail.TabIndex = 1;
		  this.txtEmail.TextChanged += new System.EventHandler(this.textBox_TextChanged);
		  this.txtEmail.GotFocus += new System.EventHandler(this.textBox_GotFocus);
		  // 
		  // txtPassword
		  // 
		  this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		  this.txtPassword.BackColor = System.Drawing.Color.FromArgb(53, 53, 53);
		  this.txtPassword.ForeColor = System.Drawing.SystemColors.HighlightText;
		  this.txtPassword.Location = new System.Drawing.Point(90, 49);
		  this.txtPassword.MaxLength = 1024;
		  this.txtPassword.Name = "txtPassword";
		  this.txtPassword.PasswordChar = '*';
		  this.txtPassword.Size = new System.Drawing.Size(153, 20);
		  this.txtPassword.TabIndex = 3;
		  this.txtPassword.TextChanged += new System.EventHandler(this.textBox_TextChanged);
		  this.txtPassword.GotFocus += new System.EventHandler(this.textBox_GotFocus);
		  // 
		  // selectBrowserButton
		  // 
		  this.selectBrowserButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		  this.selectBrowserButton.BackColor = System.Drawing.Color.FromArgb(53, 53, 53);
		  this.selectBrowserButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		  this.selectBrowserButton.Location = new System.Drawing.Point(10, 89);
		  this.selectBrowserButton.Name = "selectBrowserButton";
		  this.selectBrowserButton.Size = new System.Drawing.Size(233, 23);
		  this.selectBrowserButton.TabIndex = 3;
		  this.selectBrowserButton.Text = "&Browse";
		  this.selectBrowserButton.UseVisualStyleBackColor = false;
		  this.selectBrowserButton.Click += new System.EventHandler(this.selectBrowserButton_Click);
		  // 
		  // txtBrowser
		  // 
		  this.txtBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		  this.txtBrowser.BackColor = System.Drawing.Color.FromArgb(53, 53, 53);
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
		  // grpBoxLoginInformation
		  // 
		  this.grpBoxLoginInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
		  this.grpBoxLoginInformation.Controls.Add(this.lblEmail);
		  this.grpBoxLoginInformation.Controls.Add(this.lblPassword);
		  this.grpBoxLoginInformation.Controls.Add(this.txtPassword);
		  this.grpBoxLoginInformation.Controls.Add(this.txtEmail);
		  this.grpBoxLoginInformation.ForeColor = System.Drawing.SystemColors.HighlightText;
		  this.grpBoxLoginInformation.Location = new System.Drawing.Point(4, 4);
		  this.grpBoxLoginInformation.Name = "grpBoxLoginInformation";
		  this.grpBoxLoginInformation.Size = new System.Drawing.Size(249, 83);
		  this.grpBoxLoginInformation.TabIndex = 1;
		  this.grpBoxLoginInformation.TabStop = false;
		  this.grpBoxLoginInformation.Text = "Login Information";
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
		  this.grpBoxContactLookup.Location = new System.Drawing.Point(3, 93);
		  this.grpBoxContactLookup.Name = "grpBoxContactLookup";
		  this.grpBoxContactLookup.Size = new System.Drawing.Size(249, 124);
		  this.grpBoxContactLookup.TabIndex = 2;
		  this.grpBoxContactLookup.TabStop = false;
		  this.grpBoxContactLookup.Text = "Contact Lookup";
		  // 
		  // Office365PluginConfigurationControl
		  // 
		  this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		  this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		  this.BackColor = System.Drawing.Color.FromArgb(53, 53, 53);
		  this.Controls.Add(this.grpBoxContactLookup);
		  this.Controls.Add(this.grpBoxLoginInformation);
		  this.ForeColor = System.Drawing.SystemColors.HighlightText;
		  this.MaximumSize = new System.Drawing.Size(300, 228);
		  this.MinimumSize = new System.Drawing.Size(200, 228);
		  this.Name = "Office365PluginConfigurationControl";
		  this.Size = new System.Drawing.Size(256, 228);
		  this.grpBoxLoginInformation.ResumeLayout(false);
		  this.grpBoxLoginInformation.PerformLayout();
		  this.grpBoxContactLookup.ResumeLayout(false);
		  this.grpBoxContactLookup.PerformLayout();
		  this.ResumeLayout(false);
        }

        #endregion
    }
}
