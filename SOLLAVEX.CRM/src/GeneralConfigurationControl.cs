/*
 * Shows the plugin's general CRM settings as a WinForms page, reading values from
 * GeneralConfiguration into the controls and writing them back in Save. The constructor builds the
 * controls, applies localized captions and then loads values, in that order, because loading needs
 * the combo box and text boxes to exist. Any user edit reaches the host through
 * notifyControlChanged. Loading values is wrapped in disableNotifications and enableNotifications,
 * so filling the controls from code is not reported as an edit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// The open-mode combo index and the ContactDetailsOpenModes value are mapped in two places,
    /// loadInitialValues and Save, which must agree.
    /// </summary>
    public class GeneralConfigurationControl : PluginConfigurationPartControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox chkCreateContactIfNotFound;
        private System.Windows.Forms.CheckBox chkStoreCallInformation;
        private System.Windows.Forms.GroupBox grpBoxOpenMode;
        private System.Windows.Forms.MaskedTextBox txtMinContactDetailsLength;
        private System.Windows.Forms.CheckBox chkOnlyShowContactDetailsForLargeNumbers;
        private System.Windows.Forms.GroupBox grpBoxBehavior;
        private System.Windows.Forms.MaskedTextBox txtMaxDigitLengthToCompare;
        private System.Windows.Forms.Label lblMaxDigitLengthToCompare;
        private System.Windows.Forms.ComboBox comboOpenMode;
        private System.Windows.Forms.Label lblOpenMode;

        private void loadLabelsFromResources()
        {
            grpBoxOpenMode.Text = LocalizedResourceManager.GetString("BRIVOLIA CRM Integration", "GeneralConfigurationControl.grpBoxOpenMode.Text");
            grpBoxBehavior.Text = LocalizedResourceManager.GetString("BRIVOLIA CRM Integration", "GeneralConfigurationControl.grpBoxBehavior.Text");
            lblOpenMode.Text = LocalizedResourceManager.GetString("BRIVOLIA CRM Integration", "GeneralConfigurationControl.lblOpenMode.Text");
            chkOnlyShowContactDetailsForLargeNumbers.Text = LocalizedResourceManager.GetString("BRIVOLIA CRM Integration", "GeneralConfigurationControl.chkOnlyShowContactDetailsForLargeNumbers.Text");
            chkStoreCallInformation.Text = LocalizedResourceManager.GetString("BRIVOLIA CRM Integration", "GeneralConfigurationControl.chkStoreCallInformation.Text");
            chkCreateContactIfNotFound.Text = LocalizedResourceManager.GetString("BRIVOLIA CRM Integration", "GeneralConfigurationControl.chkCreateContactIfNotFound.Text");
            
            lblMaxDigitLengthToCompare.Text = LocalizedResourceManager.GetString("BRIVOLIA CRM Integration", "GeneralConfigurationControl.lblMaxDigitLengthToCompare.Text");
            // The label auto-sizes to its localized text, so the box is moved to sit 6 px past the
            // label's right edge; with the designer values X=6 and width 161 this gives
            // 6+6+161=173, the designer position.
            txtMaxDigitLengthToCompare.Location = new Point(6 + lblMaxDigitLengthToCompare.Location.X + lblMaxDigitLengthToCompare.Width, txtMaxDigitLengthToCompare.Location.Y);
        }


        /// <summary>
        /// Loads the inital values.
        /// It prevents the ConfigurationControlChanged event to be sent
        /// </summary>
        private void loadInitialValues()
        {
            try
            {
                // The finally block turns notifications back on even if reading the configuration
                // throws.
                this.disableNotifications();

                // Clearing first stops LoadConfiguration from adding the three modes again on each
                // reload; the item order 0 DontOpen, 1 OnRing, 2 OnAnswer is what the indexes
                // below and in Save rely on.
                comboOpenMode.Items.Clear();
                comboOpenMode.Items.Add(LocalizedResourceManager.GetString("BRIVOLIA CRM Integration", "GeneralConfigurationControl.OpenModes.DontOpen"));
                comboOpenMode.Items.Add(LocalizedResourceManager.GetString("BRIVOLIA CRM Integration", "GeneralConfigurationControl.OpenModes.OnRing"));
                comboOpenMode.Items.Add(LocalizedResourceManager.GetString("BRIVOLIA CRM Integration", "GeneralConfigurationControl.OpenModes.OnAnswer"));

                switch (GeneralConfiguration.ContactDetailsOpenMode)
                {
                    case ContactDetailsOpenModes.DontShow:
                        comboOpenMode.SelectedIndex = 0;
                        break;
                    case ContactDetailsOpenModes.OnAnswer:
                        comboOpenMode.SelectedIndex = 2;
                        break;
                    case ContactDetailsOpenModes.OnRing:
                    // Any mode not listed is shown as OnRing.
                    default:
                        comboOpenMode.SelectedIndex = 1;
                        break;
                }

                chkOnlyShowContactDetailsForLargeNumbers.Checked = GeneralConfiguration.OnlyShowContactDetailsForLargeNumbers;
                txtMinContactDetailsLength.Text = GeneralConfiguration.MinCallerIdLengthForContactDetails.ToString();
                // The length box is editable only while its checkbox is ticked, the same rule the
                // CheckedChanged handler keeps.
                txtMinContactDetailsLength.Enabled = chkOnlyShowContactDetailsForLargeNumbers.Checked;

                chkStoreCallInformation.Checked = GeneralConfiguration.StoreCallInformation;


                chkCreateContactIfNotFound.Checked = GeneralConfiguration.CreateContactIfNotFound;
                txtMaxDigitLengthToCompare.Text = GeneralConfiguration.MaxCompareLength.ToString();
            }
            finally
            {
                this.enableNotifications();
            }
        }

        /// <summary>
        /// Initializes a new instance of the GeneralConfigurationControl class.
        /// </summary>
        public GeneralConfigurationControl()
        {
            InitializeComponent();
            loadLabelsFromResources();
            loadInitialValues();
        }

        /// <summary>
        /// Load the initial configuration.
        /// </summary>
        public override void LoadConfiguration()
        {
            // Re-reading the stored values discards any unsaved edits in the controls.
            loadInitialValues();
        }

        /// <summary>
        /// Copies every control back into GeneralConfiguration and raises no change notification.
        /// </summary>
        public override void Save()
        {
            // Index 0 saves DontShow and 1 saves OnRing; any other index, including 2, saves
            // OnAnswer.
            GeneralConfiguration.ContactDetailsOpenMode = comboOpenMode.SelectedIndex == 0 ? ContactDetailsOpenModes.DontShow : comboOpenMode.SelectedIndex == 1 ? ContactDetailsOpenModes.OnRing : ContactDetailsOpenModes.OnAnswer;
            

            GeneralConfiguration.OnlyShowContactDetailsForLargeNumbers = chkOnlyShowContactDetailsForLargeNumbers.Checked;
            // The mask allows at most two digits, so a stored value is in 0..99; an empty box
            // keeps the stored value.
            int minCallerIdLength;
            GeneralConfiguration.MinCallerIdLengthForContactDetails = int.TryParse(txtMinContactDetailsLength.Text, out minCallerIdLength) ? minCallerIdLength : GeneralConfiguration.MinCallerIdLengthForContactDetails;
            
            GeneralConfiguration.StoreCallInformation = chkStoreCallInformation.Checked;

            GeneralConfiguration.CreateContactIfNotFound = chkCreateContactIfNotFound.Checked;
            int maxCompareLength;
            // Follows the same rule as the minimum length: a box that does not parse keeps the
            // stored value.
            GeneralConfiguration.MaxCompareLength = int.TryParse(txtMaxDigitLengthToCompare.Text, out maxCompareLength) ? maxCompareLength : GeneralConfiguration.MaxCompareLength;
        }


        #region event methods

        /// <summary>
        /// The handlers below only report the edit, except the large-numbers checkbox, which also
        /// toggles its length box.
        /// </summary>
        private void comboOpenMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            notifyControlChanged();
        }

        /// <summary>
        /// Selects all characters when the masked textbox gets focus
        /// </summary>
        private void maskedTextBox_GotFocus(object sender, EventArgs e)
        {
            (sender as MaskedTextBox).SelectAll();
        }


        /// <summary>
        /// Both masked boxes share this handler, so typing in either one reports a change.
        /// </summary>
        private void maskedTextBox_TextChanged(object sender, EventArgs e)
        {
            notifyControlChanged();
        }

        private void chkOnlyShowContactDetailsForLargeNumbers_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking disables the box but leaves its text, so Save still stores that number.
            txtMinContactDetailsLength.Enabled = chkOnlyShowContactDetailsForLargeNumbers.Checked;
            notifyControlChanged();
        }

        private void chkStoreCallInformation_CheckedChanged(object sender, EventArgs e)
        {
            notifyControlChanged();
        }

        private void chkCreateContactIfNotFound_CheckedChanged(object sender, EventArgs e)
        {
            notifyControlChanged();
        }

        #endregion event methods
        

        

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Base disposal still releases the child controls when there is no components
            // container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the default layout and English captions, which loadLabelsFromResources then
        /// replaces. Both masked boxes use the mask "99" and share the TextChanged and GotFocus
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpBoxBehavior = new System.Windows.Forms.GroupBox();
            this.txtMaxDigitLengthToCompare = new System.Windows.Forms.MaskedTextBox();
            this.lblMaxDigitLengthToCompare = new System.Windows.Forms.Label();
            this.chkStoreCallInformation = new System.Windows.Forms.CheckBox();
            this.chkCreateContactIfNotFound = new System.Windows.Forms.CheckBox();
            this.grpBoxOpenMode = new System.Windows.Forms.GroupBox();
            this.comboOpenMode = new System.Windows.Forms.ComboBox();
            this.lblOpenMode = new System.Windows.Forms.Label();
            this.txtMinContactDetailsLength = new System.Windows.Forms.MaskedTextBox();
            this.chkOnlyShowContactDetailsForLargeNumbers = new System.Windows.Forms.CheckBox();
            this.grpBoxBehavior.SuspendLayout();
            this.grpBoxOpenMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBoxBehavior
            // 
            this.grpBoxBehavior.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxBehavior.Controls.Add(this.txtMaxDigitLengthToCompare);
            this.grpBoxBehavior.Controls.Add(this.lblMaxDigitLengthToCompare);
            this.grpBoxBehavior.Controls.Add(this.chkStoreCallInformation);
            this.grpBoxBehavior.Controls.Add(this.chkCreateContactIfNotFound);
            this.grpBoxBehavior.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grpBoxBehavior.Location = new System.Drawing.Point(3, 116);
            this.grpBoxBehavior.Name = "grpBoxBehavior";
            this.grpBoxBehavior.Size = new System.Drawing.Size(250, 97);
            this.grpBoxBehavior.TabIndex = 1;
            this.grpBoxBehavior.TabStop = false;
            this.grpBoxBehavior.Text = "Behavior";
            // 
            // txtMaxDigitLengthToCompare
            // 
            this.txtMaxDigitLengthToCompare.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(53)))), ((int)(((byte)(53)))));
            this.txtMaxDigitLengthToCompare.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMaxDigitLengthToCompare.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.txtMaxDigitLengthToCompare.HidePromptOnLeave = true;
            this.txtMaxDigitLengthToCompare.Location = new System.Drawing.Point(173, 62);
            this.txtMaxDigitLengthToCompare.Mask = "99";
            this.txtMaxDigitLengthToCompare.Name = "txtMaxDigitLengthToCompare";
            this.txtMaxDigitLengthToCompare.Size = new System.Drawing.Size(33, 20);
            this.txtMaxDigitLengthToCompare.TabIndex = 3;
            this.txtMaxDigitLengthToCompare.TextChanged += new System.EventHandler(this.maskedTextBox_TextChanged);
            this.txtMaxDigitLengthToCompare.GotFocus += new System.EventHandler(this.maskedTextBox_GotFocus);
            // 
            // lblMaxDigitLengthToCompare
            // 
            this.lblMaxDigitLengthToCompare.AutoSize = true;
            this.lblMaxDigitLengthToCompare.Location = new System.Drawing.Point(6, 65);
            this.lblMaxDigitLengthToCompare.Name = "lblMaxDigitLengthToCompare";
            this.lblMaxDigitLengthToCompare.Size = new System.Drawing.Size(161, 13);
            this.lblMaxDigitLengthToCompare.TabIndex = 2;
            this.lblMaxDigitLengthToCompare.Text = "Maximum digit length to compare";
            // 
            // chkStoreCallInformation
            // 
            this.chkStoreCallInformation.AutoSize = true;
            this.chkStoreCallInformation.Location = new System.Drawing.Point(6, 19);
            this.chkStoreCallInformation.Name = "chkStoreCallInformation";
            this.chkStoreCallInformation.Size = new System.Drawing.Size(110, 17);
            this.chkStoreCallInformation.TabIndex = 0;
            this.chkStoreCallInformation.Text = "Enable Journaling";
            this.chkStoreCallInformation.UseVisualStyleBackColor = true;
            this.chkStoreCallInformation.CheckedChanged += new System.EventHandler(this.chkStoreCallInformation_CheckedChanged);
            // 
            // chkCreateContactIfNotFound
            // 
            this.chkCreateContactIfNotFound.AutoSize = true;
            this.chkCreateContactIfNotFound.Location = new System.Drawing.Point(6, 42);
            this.chkCreateContactIfNotFound.Name = "chkCreateContactIfNotFound";
            this.chkCreateContactIfNotFound.Size = new System.Drawing.Size(180, 17);
            this.chkCreateContactIfNotFound.TabIndex = 1;
            this.chkCreateContactIfNotFound.Text = "Create new contacts if not found";
            this.chkCreateContactIfNotFound.UseVisualStyleBackColor = true;
            this.chkCreateContactIfNotFound.CheckedChanged += new System.EventHandler(this.chkCreateContactIfNotFound_CheckedChanged);
            // 
            // grpBoxOpenMode
            // 
            this.grpBoxOpenMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxOpenMode.Controls.Add(this.comboOpenMode);
            this.grpBoxOpenMode.Controls.Add(this.lblOpenMode);
            this.grpBoxOpenMode.Controls.Add(this.txtMinContactDetailsLength);
            this.grpBoxOpenMode.Controls.Add(this.chkOnlyShowContactDetailsForLargeNumbers);
            this.grpBoxOpenMode.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grpBoxOpenMode.Location = new System.Drawing.Point(3, 3);
            this.grpBoxOpenMode.Name = "grpBoxOpenMode";
            this.grpBoxOpenMode.Size = new System.Drawing.Size(250, 107);
            this.grpBoxOpenMode.TabIndex = 0;
            this.grpBoxOpenMode.TabStop = false;
            this.grpBoxOpenMode.Text = "Open Mode";
            // 
            // comboOpenMode
            // 
            this.comboOpenMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboOpenMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(53)))), ((int)(((byte)(53)))));
            this.comboOpenMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboOpenMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboOpenMode.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.comboOpenMode.FormattingEnabled = true;
            this.comboOpenMode.Location = new System.Drawing.Point(7, 38);
            this.comboOpenMode.Name = "comboOpenMode";
            this.comboOpenMode.Size = new System.Drawing.Size(237, 21);
            this.comboOpenMode.TabIndex = 1;
            this.comboOpenMode.SelectedIndexChanged += new System.EventHandler(this.comboOpenMode_SelectedIndexChanged);
            // 
            // lblOpenMode
            // 
            this.lblOpenMode.AutoSize = true;
            this.lblOpenMode.Location = new System.Drawing.Point(6, 21);
            this.lblOpenMode.Name = "lblOpenMode";
            this.lblOpenMode.Size = new System.Drawing.Size(73, 13);
            this.lblOpenMode.TabIndex = 0;
            this.lblOpenMode.Text = "Open Contact";
            // 
            // txtMinContactDetailsLength
            // 
            this.txtMinContactDetailsLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMinContactDetailsLength.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(53)))), ((int)(((byte)(53)))));
            this.txtMinContactDetailsLength.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMinContactDetailsLength.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.txtMinContactDetailsLength.HidePromptOnLeave = true;
            this.txtMinContactDetailsLength.Location = new System.Drawing.Point(213, 75);
            this.txtMinContactDetailsLength.Mask = "99";
            this.txtMinContactDetailsLength.Name = "txtMinContactDetailsLength";
            this.txtMinContactDetailsLength.Size = new System.Drawing.Size(31, 20);
            this.txtMinContactDetailsLength.TabIndex = 3;
            this.txtMinContactDetailsLength.TextChanged += new System.EventHandler(this.maskedTextBox_TextChanged);
            this.txtMinContactDetailsLength.GotFocus += new System.EventHandler(this.maskedTextBox_GotFocus);
            // 
            // chkOnlyShowContactDetailsForLargeNumbers
            // 
            this.chkOnlyShowContactDetailsForLargeNumbers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkOnlyShowContactDetailsForLargeNumbers.Location = new System.Drawing.Point(6, 65);
            this.chkOnlyShowContactDetailsForLargeNumbers.Name = "chkOnlyShowContactDetailsForLargeNumbers";
            this.chkOnlyShowContactDetailsForLargeNumbers.Size = new System.Drawing.Size(200, 38);
            this.chkOnlyShowContactDetailsForLargeNumbers.TabIndex = 2;
            this.chkOnlyShowContactDetailsForLargeNumbers.Text = "Only show CRM contact details when Caller ID length is larger than";
            this.chkOnlyShowContactDetailsForLargeNumbers.UseVisualStyleBackColor = true;
            this.chkOnlyShowContactDetailsForLargeNumbers.CheckedChanged += new System.EventHandler(this.chkOnlyShowContactDetailsForLargeNumbers_CheckedChanged);
            // 
            // GeneralConfigurationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(53)))), ((int)(((byte)(53)))));
            this.Controls.Add(this.grpBoxBehavior);
            this.Controls.Add(this.grpBoxOpenMode);
            this.Name = "GeneralConfigurationControl";
            this.Size = new System.Drawing.Size(256, 385);
            this.grpBoxBehavior.ResumeLayout(false);
            this.grpBoxBehavior.PerformLayout();
            this.grpBoxOpenMode.ResumeLayout(false);
            this.grpBoxOpenMode.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
