namespace OBMEVAN.Utils.Dialogs
{
    partial class MultiChoiceDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiChoiceDialog));
            this.pnlDescription = new System.Windows.Forms.Panel();
            this.lblDescription = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.ckbSameAction = new System.Windows.Forms.CheckBox();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.pnlChoices = new System.Windows.Forms.Panel();
            this.pnlDescription.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlDescription
            // 
            this.pnlDescription.Controls.Add(this.lblDescription);
            this.pnlDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDescription.Location = new System.Drawing.Point(0, 0);
            this.pnlDescription.Name = "pnlDescription";
            this.pnlDescription.Padding = new System.Windows.Forms.Padding(10);
            this.pnlDescription.Size = new System.Drawing.Size(580, 59);
            this.pnlDescription.TabIndex = 0;
            // 
            // lblDescription
            // 
            this.lblDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDescription.Location = new System.Drawing.Point(10, 10);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.lblDescription.Size = new System.Drawing.Size(560, 39);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "Des";
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.ckbSameAction);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 444);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(580, 44);
            this.pnlBottom.TabIndex = 1;
            // 
            // ckbSameAction
            // 
            this.ckbSameAction.AutoSize = true;
            this.ckbSameAction.Location = new System.Drawing.Point(14, 12);
            this.ckbSameAction.Name = "ckbSameAction";
            this.ckbSameAction.Size = new System.Drawing.Size(132, 16);
            this.ckbSameAction.TabIndex = 14;
            this.ckbSameAction.Text = "余下冲突执行此操作";
            this.ckbSameAction.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.Location = new System.Drawing.Point(486, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 23);
            this.btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "取消";
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlChoices
            // 
            this.pnlChoices.BackColor = System.Drawing.Color.FromArgb(216, 228, 248);
            this.pnlChoices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlChoices.Location = new System.Drawing.Point(0, 59);
            this.pnlChoices.Name = "pnlChoices";
            this.pnlChoices.Padding = new System.Windows.Forms.Padding(10);
            this.pnlChoices.Size = new System.Drawing.Size(580, 385);
            this.pnlChoices.TabIndex = 2;
            // 
            // MultiChoiceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(580, 488);
            this.Controls.Add(this.pnlChoices);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultiChoiceDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MultiChoiceDialog";
            this.pnlDescription.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlDescription;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.CheckBox ckbSameAction;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private System.Windows.Forms.Panel pnlChoices;
    }
}
