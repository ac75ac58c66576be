//FlatAppearance loses its BorderColor value when you set button.Enabled = false。
//FlatAppearance 设置button.Enabled＝ false时将丢失其BorderColor的值。

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
      
 namespace LorriNo
{
    public class ButtonEX : Button
    {
        public Color ForeBackUp = new Color();
        public Color BorderBackup = new Color();

        private IContainer components;
        
        bool init = true;
        public ButtonEX()
        {
            InitializeComponent();
            //FlatAppearance loses its BorderColor value when you set button.Enabled = false。
            this.EnabledChanged += new System.EventHandler(OnDisabled);
            this.Paint += ButtonEX_Paint;
        }
        
        void ButtonEX_Paint(object sender, PaintEventArgs e)
        {
            // The colours are captured on the first paint (or first disable, if earlier) rather
            // than in the constructor. Values the designer code assigns after construction are the
            // ones put back when the button is enabled again.
            if(init)
            {
                ForeBackUp = this.ForeColor;
                BorderBackup = this.FlatAppearance.BorderColor;
                init = false;
            }
        }
        
        protected override bool ShowFocusCues
        {
            get
            {
                // Returning false stops the button from drawing a focus rectangle, even after
                // keyboard navigation.
                return false;
            }
        }
        
        /// <summary>
        /// Disabling paints the text and flat border Silver. Enabling puts back the colours
        /// captured at the first paint or first disable, whichever comes first, not any colour
        /// assigned later.
        /// </summary>
        public void OnDisabled(object sender, EventArgs e)
        {
            if (!this.Enabled) 
            {
                // A button disabled before its first paint captures its colours here.
                ButtonEX_Paint(this, null);
                this.ForeColor = Color.Silver;
                this.FlatAppearance.BorderColor = Color.Silver;
            }
            else
            {
                this.ForeColor = this.ForeBackUp;
                this.FlatAppearance.BorderColor = BorderBackup;
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
    
   
} 
