namespace SOLLAVEX.CRM
{
    partial class OutlookPluginConfigurationControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button moveUpButton;
        private System.Windows.Forms.Button moveDownButton;
        private System.Windows.Forms.CheckedListBox contactFolderListBox;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.ToolTip toolTipProvider;
        private System.Windows.Forms.PictureBox infoPictureShowFolderSelection;
        private System.Windows.Forms.CheckBox chkShowFolderSelectionDialog;
        private System.Windows.Forms.Label lblFolderListExplanation;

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
            this.components = new System.ComponentModel.Container();
            this.chkShowFolderSelectionDialog = new System.Windows.Forms.CheckBox();
            this.contactFolderListBox = new System.Windows.Forms.CheckedListBox();
            this.toolTipProvider = new System.Windows.Forms.ToolTip(this.components);
            this.refreshButton = new System.Windows.Forms.Button();
            this.infoPictureShowFolderSelection = new System.Windows.Forms.PictureBox();
            this.moveUpButton = new System.Windows.Forms.Button();
            this.moveDownButton = new System.Windows.Forms.Button();
            this.lblFolderListExplanation = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.infoPictureShowFolderSelection)).BeginInit();
            this.SuspendLayout();
            // 
            // chkShowFolderSelectionDialog
            // 
            this.chkShowFolderSelectionDialog.AutoSize = true;
            this.chkShowFolderSelectionDialog.Checked = true;
            this.chkShowFolderSelectionDialog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowFolderSelectionDialog.Location = new System.Drawing.Point(3, 229);
            this.chkShowFolderSelectionDialog.Name = "chkShowFolderSelectionDialog";
            this.chkShowFolderSelectionDialog.Size = new System.Drawing.Size(165, 17);
            this.chkShowFolderSelectionDialog.TabIndex = 5;
            this.chkShowFolderSelectionDialog.Text = "Show Folder Selection Dialog";
            this.chkShowFolderSelectionDialog.UseVisualStyleBackColor = true;
            this.chkShowFolderSelectionDialog.CheckedChanged += new System.EventHandler(this.chkShowFolderSelectionDialog_CheckedChanged);
            // 
            // contactFolderListBox
            // 
            this.contactFolderListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.contactFolderListBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(53)))), ((int)(((byte)(53)))));
            this.contactFolderListBox.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.contactFolderListBox.FormattingEnabled = true;
            this.contactFolderListBox.HorizontalScrollbar = true;
            this.contactFolderListBox.Location = new System.Drawing.Point(3, 78);
            this.contactFolderListBox.Name = "contactFolderListBox";
            this.contactFolderListBox.Size = new System.Drawing.Size(219, 139);
            this.contactFolderListBox.TabIndex = 1;
            this.contactFolderListBox.SelectedIndexChanged += new System.EventHandler(this.contactFolderListBox_SelectedIndexChanged);
            // 
            // refreshButton
            // 
            this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.refreshButton.FlatAppearance.BorderSize = 0;
            this.refreshButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.refreshButton.Image = global::SOLLAVEX.CRM.Properties.Resources.Refresh;
            this.refreshButton.Location = new System.Drawing.Point(228, 78);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(25, 25);
            this.refreshButton.TabIndex = 2;
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // infoPictureShowFolderSelection
            // 
            this.infoPictureShowFolderSelection.Image = global::SOLLAVEX.CRM.Properties.Resources.Information;
            this.infoPictureShowFolderSelection.Location = new System.Drawing.Point(228, 224);
            this.infoPictureShowFolderSelection.Name = "infoPictureShowFolderSelection";
            this.infoPictureShowFolderSelection.Size = new System.Drawing.Size(22, 22);
            this.infoPictureShowFolderSelection.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.infoPictureShowFolderSelection.TabIndex = 5;
            this.infoPictureShowFolderSelection.TabStop = false;
            // 
            // moveUpButton
            // 
            this.moveUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveUpButton.Enabled = false;
            this.moveUpButton.FlatAppearance.BorderSize = 0;
            this.moveUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.moveUpButton.Image = global::SOLLAVEX.CRM.Properties.Resources.MoveUp;
            this.moveUpButton.Location = new System.Drawing.Point(228, 109);
            this.moveUpButton.Name = "moveUpButton";
            this.moveUpButton.Size = new System.Drawing.Size(25, 25);
            this.moveUpButton.TabIndex = 3;
            this.moveUpButton.UseVisualStyleBackColor = true;
            this.moveUpButton.Click += new System.EventHandler(this.moveUpButton_Click);
            // 
            // moveDownButton
            // 
            this.moveDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveDownButton.Enabled = false;
            this.moveDownButton.FlatAppearance.BorderSize = 0;
            this.moveDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.moveDownButton.Image = global::SOLLAVEX.CRM.Properties.Resources.MoveDown;
            this.moveDownButton.Location = new System.Drawing.Point(228, 140);
            this.moveDownButton.Name = "moveDownButton";
            this.moveDownButton.Size = new System.Drawing.Size(25, 25);
            this.moveDownButton.TabIndex = 4;
            this.moveDownButton.UseVisualStyleBackColor = true;
            this.moveDownButton.Click += new System.EventHandler(this.moveDownButton_Click);
            // 
            // lblFolderListExplanation
            // 
            this.lblFolderListExplanation.Location = new System.Drawing.Point(3, 9);
            this.lblFolderListExplanation.Name = "lblFolderListExplanation";
            this.lblFolderListExplanation.Size = new System.Drawing.Size(250, 66);
            this.lblFolderListExplanation.TabIndex = 0;
            this.lblFolderListExplanation.Text = "Click on the Refresh button to retrieve all available contact folders. Select whi" +
                "ch folders you wish to search for contacts on incoming calls.";
            // 
            // OutlookPluginConfigurationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(53)))), ((int)(((byte)(53)))));
            this.Controls.Add(this.lblFolderListExplanation);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.infoPictureShowFolderSelection);
            this.Controls.Add(this.contactFolderListBox);
            this.Controls.Add(this.moveUpButton);
            this.Controls.Add(this.moveDownButton);
            this.Controls.Add(this.chkShowFolderSelectionDialog);
            this.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.MaximumSize = new System.Drawing.Size(300, 270);
            this.MinimumSize = new System.Drawing.Size(200, 270);
            this.Name = "OutlookPluginConfigurationControl";
            this.Size = new System.Drawing.Size(256, 270);
            this.Load += new System.EventHandler(this.OutlookPluginConfigurationControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.infoPictureShowFolderSelection)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
