namespace SOLLAVEX.CRM
{
    partial class ScrollablePanelControl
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
            this.scrollContainter = new System.Windows.Forms.Panel();
            this.scrollAt = new System.Windows.Forms.Panel();
            this.scrollPanel = new System.Windows.Forms.Panel();
            this.upArrowPicture = new System.Windows.Forms.PictureBox();
            this.downArrowPicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.upArrowPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.downArrowPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // scrollContainter
            // 
            this.scrollContainter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scrollContainter.BackColor = System.Drawing.Color.FromArgb(53, 53, 53);
            this.scrollContainter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.scrollContainter.Location = new System.Drawing.Point(240, 13);
            this.scrollContainter.Name = "scrollContainter";
            this.scrollContainter.Size = new System.Drawing.Size(10, 367);
            this.scrollContainter.TabIndex = 0;
            this.scrollContainter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollContainter_MouseUp);
            // 
            // scrollAt
            // 
            this.scrollAt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.scrollAt.BackColor = System.Drawing.Color.FromArgb(87, 87, 87);
            this.scrollAt.Location = new System.Drawing.Point(243, 15);
            this.scrollAt.Name = "scrollAt";
            this.scrollAt.Size = new System.Drawing.Size(4, 250);
            this.scrollAt.TabIndex = 1;
            this.scrollAt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollAt_MouseDown);
            this.scrollAt.MouseEnter += new System.EventHandler(this.scrollAt_MouseEnter);
            this.scrollAt.MouseLeave += new System.EventHandler(this.scrollAt_MouseLeave);
            this.scrollAt.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollAt_MouseMove);
            this.scrollAt.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollAt_MouseUp);
            // 
            // scrollPanel
            // 
            this.scrollPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scrollPanel.BackColor = System.Drawing.Color.FromArgb(53, 53, 53);
            this.scrollPanel.Location = new System.Drawing.Point(-1, -1);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(235, 580);
            this.scrollPanel.TabIndex = 2;
            // 
            // upArrowPicture
            // 
            this.upArrowPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.upArrowPicture.Image = global::SOLLAVEX.CRM.Properties.Resources.arrow_up;
            this.upArrowPicture.Location = new System.Drawing.Point(240, 3);
            this.upArrowPicture.Name = "upArrowPicture";
            this.upArrowPicture.Size = new System.Drawing.Size(10, 10);
            this.upArrowPicture.TabIndex = 3;
            this.upArrowPicture.TabStop = false;
            // 
            // downArrowPicture
            // 
            this.downArrowPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.downArrowPicture.Image = global::SOLLAVEX.CRM.Properties.Resources.arrow_down;
            this.downArrowPicture.Location = new System.Drawing.Point(240, 381);
            this.downArrowPicture.Name = "downArrowPicture";
            this.downArrowPicture.Size = new System.Drawing.Size(10, 10);
            this.downArrowPicture.TabIndex = 4;
            this.downArrowPicture.TabStop = false;
            // 
            // ScrollablePanelControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(53, 53, 53);
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.downArrowPicture);
            this.Controls.Add(this.upArrowPicture);
            this.Controls.Add(this.scrollAt);
            this.Controls.Add(this.scrollContainter);
            this.Controls.Add(this.scrollPanel);
            this.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Name = "ScrollablePanelControl";
            this.Size = new System.Drawing.Size(253, 394);
            ((System.ComponentModel.ISupportInitialize)(this.upArrowPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.downArrowPicture)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel scrollContainter;
        private System.Windows.Forms.Panel scrollAt;
        private System.Windows.Forms.Panel scrollPanel;
        private System.Windows.Forms.PictureBox upArrowPicture;
        private System.Windows.Forms.PictureBox downArrowPicture;
    }
}
