/*
 * Restyles every control on a form when it loads, giving derived edit forms a shared green and
 * white look. The Load handler sets the icon, then hands each top-level control to ChangeSkin.
 * ChangeSkin casts the control to each supported type, passes the result to a type-specific
 * virtual method, and recurses into the control's children. Each type method returns at once on
 * null, so only the methods whose type matches do anything. Derived forms can override any of
 * these methods to change a style or drop it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using LorriNo;

namespace LorriNo
{
    public partial class FormEditBase : Form
    {
        private System.ComponentModel.IContainer components;
        private ControlBoxItem btnClose;
        private ControlBoxItem btnMin;
        private ControlBoxItem btnMax;

        public FormEditBase()
        {
            InitializeComponent();
        }

        private void FormEditBase_Load(object sender, EventArgs e)
        {
            // The icon resource is assigned only when the form shows an icon.
            if (this.ShowIcon)
            {
                this.Icon = LorriNo.Resource.ico;
            }
            foreach (Control ctrl in this.Controls)
            {
                ChangeSkin(ctrl);
            }
        }

        /// <summary>
        /// `as` yields null for every type the control is not, so each call below does nothing
        /// unless the type matches. A control that derives from several listed types gets each
        /// matching style. Children are styled after their parent, depth first, so controls nested
        /// at any depth are reached.
        /// </summary>
        protected virtual void ChangeSkin(Control ctrl)
        {
            ChangeLinkLabelSkin(ctrl as LinkLabel);
            ChangePanelSkin(ctrl as Panel);
            ChangeGroupBoxSkin(ctrl as GroupBox);
            ChangeButtonXSkin(ctrl as DevComponents.DotNetBar.ButtonX);
            ChangeTabControlSkin(ctrl as DevComponents.DotNetBar.TabControl);
            ChangeTabControlPanelSkin(ctrl as DevComponents.DotNetBar.TabControlPanel);
            ChangePanelExSkin(ctrl as DevComponents.DotNetBar.PanelEx);
            ChangeDotNetGridSkin(ctrl as DevComponents.DotNetBar.Controls.DataGridViewX);
            ChangeGridControlSkin(ctrl as DevExpress.XtraGrid.GridControl);
            foreach (Control control in ctrl.Controls)
            {
                ChangeSkin(control);
            }
        }
        protected virtual void ChangeLinkLabelSkin(LinkLabel linkLabel)
        {
            if (linkLabel == null)
            {
                return;
            }
            linkLabel.ForeColor = Color.FromArgb(122, 193, 66);
        }
        protected virtual void ChangeGroupBoxSkin(GroupBox groupBox)
        {
            if (groupBox == null)
            {
                return;
            }
            // A transparent background lets the parent's colour show through.
            groupBox.BackColor = Color.Transparent;
        }
        protected virtual void ChangePanelSkin(Panel panel)
        {
            if (panel == null)
            {
                return;
            }
            panel.BackColor = Color.Transparent;
        }
        protected virtual void ChangeButtonXSkin(DevComponents.DotNetBar.ButtonX btn)
        {
            // A button that already has an image is left alone, so a second pass never redraws a
            // button whose caption was already baked in and cleared. A zero-sized button is
            // skipped because a Bitmap cannot be created with zero width or height.
            if (btn == null || btn.Image != null || btn.Width <= 0 || btn.Height <= 0 )
            {
                return;
            }
            // White is set before drawing because the text brushes below read ForeColor.
            btn.ForeColor = Color.White;
            btn.FadeEffect = false;

            StringFormat drawFormat = new StringFormat();
            drawFormat.Alignment = StringAlignment.Center;
            drawFormat.LineAlignment = StringAlignment.Center;

            Bitmap img;
            Graphics grap;
            SolidBrush drawBrush;
            // Normal-state image: a solid green fill the size of the button, with the caption
            // drawn centred on top.
            img = new Bitmap(btn.Width, btn.Height);
            grap = Graphics.FromImage(img);
            drawBrush = new SolidBrush(Color.FromArgb(122, 193, 67));
            grap.FillRectangle(drawBrush, new Rectangle(0, 0, img.Width, img.Height));
            grap.DrawString(btn.Text, btn.Font, new SolidBrush(btn.ForeColor), 
                new RectangleF(new PointF(0, 0), btn.Size), drawFormat);
            grap.Dispose();
            btn.Image = img;

            // A second, dark-grey bitmap serves as both the hover image and the pressed image, so
            // those two states look the same.
            img = new Bitmap(btn.Width, btn.Height);
            grap = Graphics.FromImage(img);
            drawBrush = new SolidBrush(Color.FromArgb(63, 66, 69));
            grap.FillRectangle(drawBrush, new Rectangle(0, 0, img.Width, img.Height));
            grap.DrawString(btn.Text, btn.Font, new SolidBrush(btn.ForeColor),
                new RectangleF(new PointF(0, 0), btn.Size), drawFormat);
            grap.Dispose();
            btn.HoverImage = img;
            btn.PressedImage = img;

            // The caption now lives inside the images, and clearing the text stops the button
            // drawing it again over them.
            btn.Text = string.Empty;
        }
        protected virtual void ChangePanelExSkin(DevComponents.DotNetBar.PanelEx panel)
        {
            if (panel == null)
            {
                return;
            }
            // Both gradient colours are equal, which gives a flat fill with a green border.
            panel.Style.BackColor1.Color = Color.WhiteSmoke;
            panel.Style.BackColor2.Color = Color.WhiteSmoke;
            panel.Style.BorderColor.Color = Color.Green;
        }
        protected virtual void ChangeTabControlSkin(DevComponents.DotNetBar.TabControl tabCtrl)
        {
            if (tabCtrl == null)
            {
                return;
            }
            // Tabs are light with grey borders; the selected tab gets a light-green fill and green
            // borders.
            tabCtrl.BackColor = Color.WhiteSmoke;
            tabCtrl.ColorScheme.TabBackground = Color.WhiteSmoke;
            tabCtrl.ColorScheme.TabBackground2 = Color.White; 
            tabCtrl.ColorScheme.TabItemBackground2 = Color.WhiteSmoke; 
            tabCtrl.ColorScheme.TabItemBackground = Color.White;
            tabCtrl.ColorScheme.TabItemBorder = Color.Gray;
            tabCtrl.ColorScheme.TabItemBorderDark = Color.DarkGray;
            tabCtrl.ColorScheme.TabItemSelectedBackground = Color.LightGreen;
            tabCtrl.ColorScheme.TabItemSelectedBackground2 = Color.WhiteSmoke;
            tabCtrl.ColorScheme.TabItemSelectedBorder = Color.Green;
            tabCtrl.ColorScheme.TabItemSelectedBorderDark = Color.Green;
            tabCtrl.ColorScheme.TabItemSelectedBorderLight = Color.Green;
        }
        protected virtual void ChangeTabControlPanelSkin(DevComponents.DotNetBar.TabControlPanel tabPanel)
        {
            if (tabPanel == null)
            {
                return;
            }
            tabPanel.Style.BackColor1.Color = Color.WhiteSmoke; 
            tabPanel.Style.BackColor2.Color = Color.WhiteSmoke; 
        }
        protected virtual void ChangeDotNetGridSkin(DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewX)
        {
        }
        /// <summary>
        /// Releases the designer container only when disposing from code, then lets the base form
        /// free its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three control-box buttons from image resources, each with a normal image and a
        /// hover image, and subscribes FormEditBase_Load to Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new LorriNo.ControlBoxItem();
            this.btnMin = new LorriNo.ControlBoxItem();
            this.btnMax = new LorriNo.ControlBoxItem();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = global::LorriNo.Resource.close;
            this.btnClose.Location = new System.Drawing.Point(0, 0);
            this.btnClose.MouseHoverBackColor = System.Drawing.Color.Empty;
            this.btnClose.MouseHoverFontColor = System.Drawing.Color.Empty;
            this.btnClose.MouseHoverImage = global::LorriNo.Resource.close1;
            this.btnClose.Name = "btnClose";
            this.btnClose.NormalBackColor = System.Drawing.Color.Empty;
            this.btnClose.NormalFontColor = System.Drawing.Color.Empty;
            this.btnClose.NormalImage = global::LorriNo.Resource.close;
            this.btnClose.SelectedAndMouseHoverBackColor = System.Drawing.Color.Empty;
            this.btnClose.SelectedAndMouseHoverFontColor = System.Drawing.Color.Empty;
            this.btnClose.SelectedBackColor = System.Drawing.Color.Empty;
            this.btnClose.SelectedFontColor = System.Drawing.Color.Empty;
            this.btnClose.SelectedImage = null;
            this.btnClose.Size = new System.Drawing.Size(150, 150);
            this.btnClose.TabIndex = 0;
            // 
            // btnMin
            // 
            this.btnMin.BackgroundImage = global::LorriNo.Resource.minimize;
            this.btnMin.Location = new System.Drawing.Point(0, 0);
            this.btnMin.MouseHoverBackColor = System.Drawing.Color.Empty;
            this.btnMin.MouseHoverFontColor = System.Drawing.Color.Empty;
            this.btnMin.MouseHoverImage = global::LorriNo.Resource.minimize1;
            this.btnMin.Name = "btnMin";
            this.btnMin.NormalBackColor = System.Drawing.Color.Empty;
            this.btnMin.NormalFontColor = System.Drawing.Color.Empty;
            this.btnMin.NormalImage = global::LorriNo.Resource.minimize;
            this.btnMin.SelectedAndMouseHoverBackColor = System.Drawing.Color.Empty;
            this.btnMin.SelectedAndMouseHoverFontColor = System.Drawing.Color.Empty;
            this.btnMin.SelectedBackColor = System.Drawing.Color.Empty;
            this.btnMin.SelectedFontColor = System.Drawing.Color.Empty;
            this.btnMin.SelectedImage = null;
            this.btnMin.Size = new System.Drawing.Size(150, 150);
            this.btnMin.TabIndex = 0;
            // 
            // btnMax
            // 
            this.btnMax.BackgroundImage = global::LorriNo.Resource.maximize;
            this.btnMax.Location = new System.Drawing.Point(0, 0);
            this.btnMax.MouseHoverBackColor = System.Drawing.Color.Empty;
            this.btnMax.MouseHoverFontColor = System.Drawing.Color.Empty;
            this.btnMax.MouseHoverImage = global::LorriNo.Resource.maximize1;
            this.btnMax.Name = "btnMax";
            this.btnMax.NormalBackColor = System.Drawing.Color.Empty;
            this.btnMax.NormalFontColor = System.Drawing.Color.Empty;
            this.btnMax.NormalImage = global::LorriNo.Resource.maximize;
            this.btnMax.SelectedAndMouseHoverBackColor = System.Drawing.Color.Empty;
            this.btnMax.SelectedAndMouseHoverFontColor = System.Drawing.Color.Empty;
            this.btnMax.SelectedBackColor = System.Drawing.Color.Empty;
            this.btnMax.SelectedFontColor = System.Drawing.Color.Empty;
            this.btnMax.SelectedImage = null;
            this.btnMax.Size = new System.Drawing.Size(150, 150);
            this.btnMax.TabIndex = 0;
            // 
            // FormEditBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "FormEditBase";
            this.Text = "FormEditBase";
            this.Load += new System.EventHandler(this.FormEditBase_Load);
            this.ResumeLayout(false);

        }
    }
}
