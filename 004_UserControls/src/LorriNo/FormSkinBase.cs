/*
 * Gives a WinForms form a custom-painted title bar, border and row of caption buttons when the OS
 * major version is below 6; on 6 and later it leaves the standard frame alone. WndProc is the hub:
 * it lets the base class handle each message first, then paints the caption gradient, text, border
 * and button images into the window DC on non-client paint and activate messages. It also routes
 * non-client mouse moves and presses to the hover and click logic. Drawing, hover and click code
 * each compute a right-aligned button strip from ControlButtons, skipping the Max, Min or Close
 * item when its flags hide it. Style setters store a value and request a non-client repaint once a
 * handle exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace LorriNo
{
    /// <summary>
    /// Summary description for FormSkinBase.
    /// </summary>
    public class FormSkinBase : Form
    {
        private System.ComponentModel.IContainer components = null;
      
        /// <summary>
        /// Caption and border styling, read by the Draw methods on every non-client paint; the
        /// property setters below trigger the repaint.
        /// </summary>
        private Color _capForeColor;
        private Color _capBGColor;
        private Color _BorderColor;

        private Font _capFont;

        private StringAlignment _capAlignment;

        /// <summary>
        /// Box flags used only below OS major version 6, where the native boxes stay hidden and
        /// these decide which custom buttons are drawn and clickable.
        /// </summary>
        bool _ControlBox;
        bool _MaximizeBox;
        bool _MinimizeBox;

        /// <summary>
        /// Backing list for ControlButtons; its order sets the left-to-right position of the drawn
        /// buttons.
        /// </summary>
        List<ControlBoxItem> lstControlButton;
        #region Win32Apigetstyle
        /// <summary>
        /// Returns a device context for the whole window, including title bar and border, which
        /// lets the Draw methods paint outside the client area; each one is paired with ReleaseDC.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "GetWindowDC")]
        private static extern IntPtr GetWindowDC(IntPtr hwnd);
        [DllImport("User32.dll", EntryPoint = "ReleaseDC")]
        private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);
        [DllImport("Kernel32.dll", EntryPoint = "GetLastError")]
        private static extern int GetLastError();
        /// <summary>
        /// Used to force a frame repaint after a style change and to re-send client mouse moves as
        /// non-client moves.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        const int WM_NCPAINT = 0x0085;
        const int WM_NCACTIVATE = 0x0086;
        const int WM_NCCALCSIZE = 0x0083;

        const int WM_SETCURSOR = 0x0020;
        const int WM_NCLBUTTONDBLCLK = 0x00A3;

        const int WM_NCUAHDRAWFRAME = 0x00AF;
        const int WM_NCUAHDRAWCAPTION = 0x00AE;

        #endregion

        public FormSkinBase()
        {
            // Runs first, so its false box values are overwritten by the assignments below.
            InitializeComponent();

            //Set default button state
            base.ControlBox = false;
            // Hides the native boxes through the base class, then sets this class's flags; below
            // version 6 the system buttons stay off while the custom ones are enabled, and on 6
            // and later the second assignments simply turn the native boxes back on.
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            this.ControlBox = true;
            this.MaximizeBox = true;
            this.MinimizeBox = true;

            // Default palette; the caption gradient runs from CaptionBackgroundColor at the top to
            // BorderColor at the bottom.
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BorderColor = System.Drawing.Color.Green;
            this.CaptionBackgroundColor = System.Drawing.Color.FromArgb(0x7a, 0xc1, 0x42);

            this.CaptionForeColor = System.Drawing.Color.White;

            this.CaptionAlignment = System.Drawing.StringAlignment.Center;

            // 11-point bold in the system default font family.
            this.CaptionFont = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily, 11, System.Drawing.FontStyle.Bold);

            // The ControlButtons getter also creates the list lazily if it is still null.
            lstControlButton = new List<ControlBoxItem>();
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Equal values return early to avoid a needless repaint; a change sends WM_NCPAINT
                // with region 1, meaning the whole window, so the custom title text is redrawn.
                if (base.Text == value)
                    return;
                base.Text = value;
                if (IsHandleCreated)
                    SendMessage(Handle, WM_NCPAINT, 1, 0);
            }
        }

        /// <summary>
        /// Declared without override, so it hides Form.ControlBox. Below major version 6 the value
        /// lives in _ControlBox and the native box stays off; on 6 and later it goes straight to
        /// the base property.
        /// </summary>
        public bool ControlBox
        {
            get
            {
                if (Environment.OSVersion.Version.Major < 6)
                    return _ControlBox;
                else return base.ControlBox;
            }
            set
            {
                if (Environment.OSVersion.Version.Major >= 6)
                    base.ControlBox = value;
                else _ControlBox = value;
            }
        }

        /// <summary>
        /// Same version split as ControlBox, backed by _MaximizeBox below version 6.
        /// </summary>
        public bool MaximizeBox
        {
            get
            {
                if (Environment.OSVersion.Version.Major < 6)
                    return _MaximizeBox;
                else
                    return base.MaximizeBox;
            }
            set
            {
                if (Environment.OSVersion.Version.Major >= 6)
                    base.MaximizeBox = value;
                else _MaximizeBox = value;
            }
        }

        /// <summary>
        /// Same version split as ControlBox, backed by _MinimizeBox below version 6.
        /// </summary>
        public bool MinimizeBox
        {
            get
            {
                if (Environment.OSVersion.Version.Major < 6)
                    return _MinimizeBox;
                else
                    return base.MinimizeBox;
            }
            set
            {
                if (Environment.OSVersion.Version.Major >= 6)
                    base.MinimizeBox = value;
                else _MinimizeBox = value;
            }
        }

        [Browsable(true)]
        public FormWindowState WindowState
        {
            get
            {
                return base.WindowState;
            }
            set
            {
                if (base.WindowState == value) return;
                if (Environment.OSVersion.Version.Major >= 6)
                    base.WindowState = value;
                else//this method call when form loading and assign the window state
                {
                    // Below version 6, maximizing a borderless form, or one with empty text and no
                    // control box, is done by filling the primary screen's working area;
                    // base.WindowState is left unchanged, so the getter still reports the previous
                    // state.
                    if (value == FormWindowState.Maximized)
                    {
                        if (this.FormBorderStyle == System.Windows.Forms.FormBorderStyle.None || (Text == "" && !ControlBox))
                        {
                            base.Size = Screen.PrimaryScreen.WorkingArea.Size;
                            base.Location = Screen.PrimaryScreen.WorkingArea.Location;
                            return;
                        }
                        else
                            base.WindowState = value;
                    }
                    else
                        base.WindowState = value;
                }
            }
        }

        /// <summary>
        /// Content serialization makes the designer write the items into the existing list, which
        /// is why the property has no setter.
        /// </summary>
        [
        Category("CustomControlBox"),
        Description("The control box which will be show in the title bar."),
        TypeConverterAttribute(typeof(CollectionConverter)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<ControlBoxItem> ControlButtons
        {
            get
            {
                // Never returns null, so callers' null checks in effect only guard the empty case.
                if (lstControlButton == null)
                    lstControlButton = new List<ControlBoxItem>();

                return lstControlButton;
            }
        }

        /// <summary>
        /// Marks which ControlButtons entry acts as minimize; it is drawn only if it is also in
        /// ControlButtons, and the visible-count arithmetic assumes it is.
        /// </summary>
        [Category("CustomControlBox"), Description("The minimum box of the window.")]
        public ControlBoxItem MinButton { get; set; }

        [Category("CustomControlBox"), Description("The maximum box of the window.")]
        public ControlBoxItem MaxButton { get; set; }

        [Category("CustomControlBox"), Description("The close box of the window.")]
        public ControlBoxItem CloseButton { get; set; }


        /// <summary>
        /// Images for the maximize slot, chosen by window state and hover; the MaxButton item's own
        /// images are not used.
        /// </summary>
        [Category("CustomControlBox")]
        public Image MaxButtonNormalImage { get; set; }

        [Category("CustomControlBox")]
        public Image MaxButtonMouseHoverImage { get; set; }

        [Category("CustomControlBox")]
        public Image RestoreButtonNormalImage { get; set; }

        [Category("CustomControlBox")]
        public Image RestoreButtonMouseHoverImage { get; set; }
      
        /// <summary>
        /// Each style setter stores the value and, once the handle exists, asks for a full
        /// non-client repaint; before that, the first paint picks the value up.
        /// </summary>
        [Category("CustomStyle"), Description("The color of caption text."), DisplayName("CaptionForeColor"), DefaultValue(typeof(Color), "Green")]
        public Color CaptionForeColor
        {
            get
            {
                return this._capForeColor;
            }
            set
            {
                this._capForeColor = value;
                if (IsHandleCreated)
                    SendMessage(Handle, WM_NCPAINT, 1, 0);
            }
        }

        [Category("CustomStyle")]
        public Font CaptionFont
        {
            get
            {
                return this._capFont;
            }
            set
            {
                this._capFont = value;
                if (IsHandleCreated)
                    SendMessage(Handle, WM_NCPAINT, 1, 0);
            }
        }

        [Category("CustomStyle"), Description("The color of caption's background."), DisplayName("CaptionBackgroundColor"), DefaultValue(typeof(Color), "Black")]
        public Color CaptionBackgroundColor
        {
            get
            {
                return this._capBGColor;
            }
            set
            {
                this._capBGColor = value;
                if (IsHandleCreated)
                    SendMessage(Handle, WM_NCPAINT, 1, 0);
            }
        }

        [Category("CustomStyle"), Description("The Alignment of the caption"), DisplayName("CaptionAlignment"), DefaultValue(typeof(StringAlignment), "Center")]
        public StringAlignment CaptionAlignment
        {
            get
            {
                return _capAlignment;
            }
            set
            {
                _capAlignment = value;
                if (IsHandleCreated)
                    SendMessage(Handle, WM_NCPAINT, 1, 0);
            }
        }

        /// <summary>
        /// Also the bottom colour of the caption gradient, so changing it restyles the title bar as
        /// well as the frame.
        /// </summary>
        [Category("CustomStyle"), Description("The color of the form's boder."), DisplayName("BorderColor"), DefaultValue(typeof(Color), "Green")]
        public Color BorderColor { get { return _BorderColor; } set { _BorderColor = value; if (IsHandleCreated) SendMessage(Handle, WM_NCPAINT, 1, 0); } }

        protected override void WndProc(ref Message m)
        {
            if (Environment.OSVersion.Version.Major >= 6)//vista, win7
            {
                base.WndProc(ref m);
                return;
            }
            // For this message the command code in wParam, masked with 0xFFF0, is checked; two
            // codes return before base.WndProc while the form is maximized, so they are dropped,
            // and all others fall through.
            if (m.Msg == 0x0112)
            {

                switch (m.WParam.ToInt32() & 0xFFF0)
                {
                    case 0xF020:
                        break;
                    case 0xF030:
                        break;
                    case 0xF010:
                        if (WindowState == System.Windows.Forms.FormWindowState.Maximized)
                            return;
                        break;
                    case 0xF120:
                        if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
                            return;
                        break;
                }
            }

            // Base handling runs first so the Draw calls below paint over the system-drawn frame
            // instead of being painted over.
            base.WndProc(ref m);
          
            // A borderless form has no non-client area to paint or hit-test.
            if (this.FormBorderStyle == System.Windows.Forms.FormBorderStyle.None) return;
            IntPtr hdc;
            Graphics g;
            switch (m.Msg)
            {
                // These cases, like WM_NCCALCSIZE, get only the default handling above.
                case WM_NCUAHDRAWCAPTION:
                case WM_NCUAHDRAWFRAME:
                    break;
                case WM_NCPAINT:
                case WM_NCACTIVATE:
                    // Order matters: the gradient must go down before the text and buttons that
                    // sit on it. The Graphics is disposed before the DC it wraps is released.
                    hdc = GetWindowDC(m.HWnd);
                    g = Graphics.FromHdc(hdc);
                    this.DrawCaptionBackground(g);
                    this.DrawCationText(g);
                    this.DrawFormBoder(g);
                    this.DrawControlBox(g);
                    g.Dispose();
                    ReleaseDC(m.HWnd, hdc);
                    break;
                case 0x00A0: //WM_NCMOUSEMOVE
                    hdc = GetWindowDC(m.HWnd);
                    g = Graphics.FromHdc(hdc);
                    // Cursor.Position is in screen coordinates; subtracting the window's Left and
                    // Top gives window-relative ones, e.g. cursor 500,120 on a window at 100,100
                    // gives 400,20, matching the button strip coordinates.
                    Point pt = System.Windows.Forms.Cursor.Position;
                    pt.Offset(-this.Left, -this.Top);
                    this.OnNCMouseMove(pt, g);
                    g.Dispose();
                    ReleaseDC(m.HWnd, hdc);
                    break;
                case WM_NCCALCSIZE:
                    break;

                // Converts the cursor the same way and hands it to OnNCMouseDown; no DC is taken
                // because nothing is painted there.
                case 0x00A1:
                    pt = Cursor.Position;
                    pt.Offset(-this.Left, -this.Top);
                    this.OnNCMouseDown(pt);
                    break;

                // A caption double-click toggles Maximized and Normal, only when the flags would
                // show the maximize button.
                case WM_NCLBUTTONDBLCLK:
                    if (this.ControlBox && this.MaximizeBox)
                        this.WindowState = this.WindowState == System.Windows.Forms.FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
                    break;

                case (int)0x0200: //WM_MOUSEMOVE
                    {
                        // Client-area moves are re-sent as WM_NCMOUSEMOVE so OnNCMouseMove sees
                        // the cursor leave a button and restores its normal image; that handler
                        // reads Cursor.Position, so the client coordinates in lParam go unused.
                        SendMessage(this.Handle, (int)0xA0, m.WParam.ToInt32(), m.LParam.ToInt32());
                        break;
                    }
                default:
                    break;
            }
        }

        private void DrawCaptionBackground(Graphics g)
        {
            int captionHeight = 0;
            // The band is caption height plus top frame thickness, e.g. 18 + 4 = 22 pixels, across
            // the full window width from its top-left corner.
            captionHeight = SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height;
            Rectangle rect = new Rectangle(0, 0, this.Size.Width, captionHeight);
            g.FillRectangle(new LinearGradientBrush(rect, CaptionBackgroundColor, BorderColor, System.Drawing.Drawing2D.LinearGradientMode.Vertical), rect);
        }

        private void DrawCationText(Graphics g)
        {
            // An empty or whitespace caption draws nothing; the gradient already covers the band.
            if (Text == null || Text.Trim() == "")
                return;

            // Inset by the frame width on both sides and starting below the top frame, one caption
            // height tall, so alignment works within the caption and not the whole window.
            Rectangle rect = new Rectangle(SystemInformation.FrameBorderSize.Width,
                SystemInformation.FrameBorderSize.Height,
                this.Size.Width - SystemInformation.FrameBorderSize.Width * 2,
                SystemInformation.CaptionHeight);

            SolidBrush textBrush = new SolidBrush(CaptionForeColor);

            StringFormat sf = new StringFormat();
            sf.Alignment = CaptionAlignment;
            // Vertical centring is fixed; only horizontal alignment follows CaptionAlignment.
            sf.LineAlignment = StringAlignment.Center;
            g.DrawString(Text, CaptionFont, textBrush, rect, sf);
        }

        private void DrawFormBoder(Graphics g)
        {
            int captionHeight = 0;
            Rectangle rect;
            SolidBrush boderBrush = new SolidBrush(BorderColor);

            // Left and right strips are one frame width wide and run from below the caption band
            // to the bottom; the third strip covers the bottom edge.
            captionHeight = SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height;
            rect = new Rectangle(0, captionHeight, SystemInformation.FrameBorderSize.Width, this.Size.Height - captionHeight);
            g.FillRectangle(boderBrush, rect);

            rect = new System.Drawing.Rectangle(this.Size.Width - SystemInformation.FrameBorderSize.Width, captionHeight, SystemInformation.FrameBorderSize.Width, this.Height - captionHeight);
            g.FillRectangle(boderBrush, rect);

            rect = new System.Drawing.Rectangle(0, this.Size.Height - SystemInformation.FrameBorderSize.Width, this.Size.Width, SystemInformation.FrameBorderSize.Height);
            g.FillRectangle(boderBrush, rect);
        }

        private void DrawControlBox(Graphics g)
        {
            int captionHeight = SystemInformation.CaptionHeight;

            Size sizeButton = SystemInformation.CaptionButtonSize;

            Size sizeBoder = SystemInformation.FrameBorderSize;

            int idx = 0, count = 0;
            if (ControlButtons == null || ControlButtons.Count <= 0) return;

            // count is the number of visible buttons: each of Max, Min and Close that is set but
            // hidden by its flags is subtracted, so the strip width matches what is drawn.
            count = ControlButtons.Count;

            if (MaxButton != null && (!this.MaximizeBox || !this.ControlBox))
                count = count - 1;

            if (MinButton != null && (!this.MinimizeBox || !this.ControlBox))
                count = count - 1;

            if (CloseButton != null && (!this.ControlBox))
                count = count - 1;

            // Buttons are right-aligned in list order: slot idx is drawn at Width - (count - idx)
            // * buttonWidth - borderWidth. With Width 400, button 18, border 4 and count 3, x is
            // 342, 360 and 378, so the last ends at 396, inside the right frame.
            for (int i = 0; i < this.ControlButtons.Count; i++)
            {
                if (MaxButton != null && ControlButtons[i] == MaxButton)
                {
                    // Hidden buttons continue before idx++, so they take no slot and leave no gap.
                    if (!this.MaximizeBox || !this.ControlBox)
                        continue;
                    // In Minimized state neither the restore nor the maximize image is drawn.
                    if (WindowState == FormWindowState.Maximized)
                    {
                        if (RestoreButtonNormalImage != null)
                            g.DrawImage(RestoreButtonNormalImage, this.Width - (count - idx) * sizeButton.Width - sizeBoder.Width,
                             sizeBoder.Height, sizeButton.Width, sizeButton.Height);
                    }
                    else if (WindowState == FormWindowState.Normal)
                    {
                        if (MaxButtonNormalImage != null)
                            g.DrawImage(MaxButtonNormalImage, this.Width - (count - idx) * sizeButton.Width - sizeBoder.Width,
                             sizeBoder.Height, sizeButton.Width, sizeButton.Height);
                    }
                }
                else if (MinButton != null && ControlButtons[i] == MinButton)
                {
                    if (!this.MinimizeBox || !this.ControlBox)
                        continue;

                    if (ControlButtons[i].NormalImage != null)
                        g.DrawImage(ControlButtons[i].NormalImage, this.Width - (count - idx) * sizeButton.Width - sizeBoder.Width, sizeBoder.Height, sizeButton.Width, sizeButton.Height);
                }
                else if (CloseButton != null && ControlButtons[i] == CloseButton)
                {
                    if (!this.ControlBox)
                        continue;
                    if (ControlButtons[i].NormalImage != null)
                        g.DrawImage(ControlButtons[i].NormalImage, this.Width - (count - idx) * sizeButton.Width - sizeBoder.Width, sizeBoder.Height, sizeButton.Width, sizeButton.Height);
                }
                else if (ControlButtons[i].NormalImage != null)
                    g.DrawImage(ControlButtons[i].NormalImage, this.Width - (count - idx) * sizeButton.Width - sizeBoder.Width, sizeBoder.Height, sizeButton.Width, sizeButton.Height);
                idx++;
            }
        }

        protected void OnNCMouseDown(Point pt)
        {
            if (ControlButtons == null || ControlButtons.Count <= 0) return;
            int idx = 0;
            Size sizeButton, sizeBorder;
            int count = ControlButtons.Count;

            if (MaxButton != null && (!this.MaximizeBox || !this.ControlBox))
                count = count - 1;

            if (MinButton != null && (!this.MinimizeBox || !this.ControlBox))
                count = count - 1;

            if (CloseButton != null && (!this.ControlBox))
                count = count - 1;

            sizeButton = SystemInformation.CaptionButtonSize;
            sizeBorder = SystemInformation.FrameBorderSize;

            int captionHeight = SystemInformation.CaptionHeight;


            // Hit area of the whole strip: x = Width - border - count * button - count, y = border
            // - 1. With Width 400, border 4, button 18 and count 3 this gives x 339, y 3, width
            // 54.
            Rectangle rect = new Rectangle(0, 0, sizeButton.Width * count, sizeButton.Height);
            rect.Offset(new Point(this.Width - sizeBorder.Width - rect.Size.Width - count, sizeBorder.Height - 1));

            // Presses outside the strip return before any button is checked.
            if (!rect.Contains(pt)) return;


            Rectangle rcButton;
            for (int i = 0; i < ControlButtons.Count; i++)
            {

                // Each cell is one pixel narrower and shorter than the button size and steps right
                // one full button width per idx.
                rcButton = new Rectangle(0, 0, sizeButton.Width - 1, sizeButton.Height - 1);
                rcButton.Offset(rect.Location);
                rcButton.Offset(idx * sizeButton.Width, 0);
                if (rcButton.Contains(pt))
                {
                    // For Max, Min and Close the built-in handler runs first and then PerformClick
                    // raises the item's own click too; other items get only PerformClick.
                    if (MaxButton != null && ControlButtons[i] == MaxButton)
                    {
                        if (!this.MaximizeBox || !this.ControlBox)
                            continue;
                        OnMaxButtonClick(ControlButtons[i]);
                    }
                    else if (MinButton != null && ControlButtons[i] == MinButton)
                    {
                        if (!this.MinimizeBox || !this.ControlBox)
                            continue;
                        OnMinButtonClick(ControlButtons[i]);
                    }
                    else if (CloseButton != null && ControlButtons[i] == CloseButton)
                    {
                        if (!this.ControlBox)
                            continue;
                        OnCloseButtonClick(ControlButtons[i]);
                    }
                    this.ControlButtons[i].PerformClick();
                }
                idx++;
            }
        }

        protected void OnNCMouseMove(Point pt, Graphics g)
        {
            if (ControlButtons == null || ControlButtons.Count <= 0) return;
            int count = 0;
            int idx = 0;

            // Same visible count as DrawControlBox.
            count = ControlButtons.Count;

            if (MaxButton != null && (!this.MaximizeBox || !this.ControlBox))
                count = count - 1;

            if (MinButton != null && (!this.MinimizeBox || !this.ControlBox))
                count = count - 1;

            if (CloseButton != null && (!this.ControlBox))
                count = count - 1;

            Image img;
            bool bPainted;
            object tag;

            Size sizeButton = SystemInformation.CaptionButtonSize;
            Size sizeBorder = SystemInformation.FrameBorderSize;

            int captionHeight = SystemInformation.CaptionHeight;


            // The strip starts at Width - border - count * buttonWidth, the x of slot 0 in
            // DrawControlBox, at the top frame's height.
            Rectangle rect = new Rectangle(0, 0, sizeButton.Width * count, sizeButton.Height);
            rect.Offset(new Point(this.Width - sizeBorder.Width - rect.Size.Width, sizeBorder.Height));


            Rectangle rcButton, rcPaint;
            for (int i = 0; i < ControlButtons.Count; i++)
            {
                img = null;
                bPainted = false;
                // Tag is the hover flag: non-null means the hover image is currently shown. tag
                // holds the wanted state, and bPainted is set only when it differs, so images are
                // redrawn only on entering or leaving a button.
                tag = ControlButtons[i].Tag;
                rcButton = new Rectangle(0, 0, sizeButton.Width, sizeButton.Height - 1);
                rcButton.Offset(rect.Location);
                rcButton.Offset(idx * sizeButton.Width, 0);
                if (!rcButton.Contains(pt))
                {
                    if (ControlButtons[i].Tag != null)
                    {
                        tag = null;
                        bPainted = true;
                    }
                }
                else
                {
                    if (ControlButtons[i].Tag == null)
                    {
                        tag = "";
                        bPainted = true;
                    }
                }

                if (MaxButton != null && ControlButtons[i] == MaxButton)
                {
                    // Hidden buttons skip idx++ as in DrawControlBox, so hover slots line up with
                    // the drawn ones.
                    if (!this.MaximizeBox || !this.ControlBox)
                        continue;
                    if (WindowState == FormWindowState.Maximized)
                        img = tag == null ? RestoreButtonNormalImage : RestoreButtonMouseHoverImage;
                    else if (WindowState == FormWindowState.Normal)
                        img = tag == null ? MaxButtonNormalImage : MaxButtonMouseHoverImage;
                }
                else if (MinButton != null && ControlButtons[i] == MinButton)
                {
                    if (!this.MinimizeBox || !this.ControlBox)
                        continue;
                    img = tag == null ? ControlButtons[i].NormalImage : ControlButtons[i].MouseHoverImage;
                }
                else if (CloseButton != null && ControlButtons[i] == CloseButton)
                {
                    if (!this.ControlBox)
                        continue;
                    img = tag == null ? ControlButtons[i].NormalImage : ControlButtons[i].MouseHoverImage;
                }
                else
                    img = tag == null ? ControlButtons[i].NormalImage : ControlButtons[i].MouseHoverImage;

                // With no state change, or no image for the new state, the button is left as is
                // but its slot still advances.
                if (!bPainted || img == null)
                {
                    idx++;
                    continue;
                }

                // The column under the button is refilled with the caption gradient from the
                // window top first, so a smaller or transparent image leaves no trace of the
                // previous one.
                rcPaint = new Rectangle(rcButton.X, 0, rcButton.Width, captionHeight + sizeBorder.Height - 1);
                g.FillRectangle(new LinearGradientBrush(rcPaint, CaptionBackgroundColor, BorderColor, LinearGradientMode.Vertical), rcPaint);

                g.DrawImage(img, rcButton);
                // The flag is stored only after a repaint, so a missing image keeps the old state
                // and the change is retried on the next move.
                ControlButtons[i].Tag = tag;
                idx++;
            }
        }

        /// <summary>
        /// Toggles Maximized and Normal; a minimized form goes to Maximized because only Maximized
        /// maps to Normal.
        /// </summary>
        protected virtual void OnMaxButtonClick(object sender)
        {
            this.WindowState = this.WindowState == System.Windows.Forms.FormWindowState.Maximized
                ? FormWindowState.Normal : FormWindowState.Maximized;
        }

        /// <summary>
        /// Goes through Form.Close, so FormClosing handlers can still cancel.
        /// </summary>
        protected virtual void OnCloseButtonClick(ControlBoxItem controlBoxItem)
        {
            this.Close();
        }

        /// <summary>
        /// Virtual handlers let derived forms change what the built-in buttons do; the item's
        /// PerformClick still follows.
        /// </summary>
        protected virtual void OnMinButtonClick(ControlBoxItem controlBoxItem)
        {
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
        }

        /// <summary>
        /// Disposes the current instance of <see cref="FormSkinBase"/>.
        /// </summary>
        /// <param name="disposing">
        /// A boolean value to indicate whether resources should also be freed.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Its ControlBox, MaximizeBox and MinimizeBox assignments go through this class's
        /// version-dependent properties and are then replaced by the constructor; setting Text here
        /// sends no repaint because no handle exists yet.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.ControlBox = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSkinBase";
            this.Text = "FormSkinBase";
            this.ResumeLayout(false);
        }
    }
}
