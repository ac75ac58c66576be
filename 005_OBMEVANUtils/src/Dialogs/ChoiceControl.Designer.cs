namespace OBMEVAN.Utils.Dialogs
{
    partial class ChoiceControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChoiceControl));
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblSec = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Location = new System.Drawing.Point(26, 5);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblTitle.Size = new System.Drawing.Size(119, 39);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "label1";
            // 
            // lblDescription
            // 
            this.lblDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDescription.Location = new System.Drawing.Point(26, 44);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblDescription.Size = new System.Drawing.Size(119, 51);
            this.lblDescription.TabIndex = 1;
            this.lblDescription.Text = "label2";
            // 
            // lblSec
            // 
            this.lblSec.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblSec.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.lblSec.Image = ((System.Drawing.Image)(resources.GetObject("lblSec.Image")));
            this.lblSec.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSec.Location = new System.Drawing.Point(5, 5);
            this.lblSec.Name = "lblSec";
            this.lblSec.Size = new System.Drawing.Size(21, 90);
            this.lblSec.TabIndex = 0;
            // 
            // ChoiceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSec);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "ChoiceControl";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(150, 100);
            this.MouseEnter += new System.EventHandler(this.ChoiceControl_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.ChoiceControl_MouseLeave);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblSec;
    }
}
