/*
 * Lets a Form with FormBorderStyle None still be maximized, restored and dragged, and optionally
 * gives it a thin resizable border through Win32 style bits. Maximize and restore are emulated.
 * The CustomWindowState setter saves the normal size and location and fills the primary screen's
 * working area, and its getter works out the state after a restore from the taskbar. The public
 * WindowState adds or removes the border bits through SetBorder and NoBorder before changing
 * state, then raises WindowStateChanged. Subclasses pass title-area controls to
 * BindTitleAreaEventHandler, so dragging them moves the form and double-clicking toggles maximize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LorriNo
{
    /// <summary>
    /// 通过API函数为无边框窗口（FormBorderStyle=FormBorderStyle.None）增加1像素边框的设置和取消选项。<br/>
    /// 将 ShowCustomSizeBorder 设置为 True 即可显示该边框。
    /// </summary>
    public class FormBase : Form
    {
        /// <summary>
        /// Raw flag; the property reports it only while the form is borderless.
        /// </summary>
        private bool _ShowCustomSizeBorder;
        /// <summary>
        /// Bounds saved on maximize and put back on Normal. NormalSize stays empty until the first
        /// maximize.
        /// </summary>
        private Size NormalSize;
        //standard location and size
        private Point NormalLocation;

        /// <summary>
        /// Last state set through CustomWindowState on an emulated window.
        /// </summary>
        private FormWindowState _WindowState;

        /// <summary>
        /// The Normal or Maximized state that came before the latest minimize. WndProc uses it to
        /// refill the working area when the window comes back from the taskbar.
        /// </summary>
        private FormWindowState _WindowStateBeforMinimize;

        #region API
        private const int GWL_STYLE = (-16);
        private const int GWL_EXSTYLE = (-20);
        private const int WM_SYSCOMMAND = 0x112;
        private const int SC_RESTORE = 0xF120;
        /// <summary>
        /// WS_EX_APPWINDOW and WS_SIZEBOX share the value 0x00040000. In the extended style word it
        /// means a taskbar button; in the normal style word it means a sizing border.
        /// </summary>
        private const int WS_EX_STATICEDGE = 0x00020000;//edge
        private const int WS_EX_APPWINDOW = 0x00040000;//Taskbar button
        private const int WS_SIZEBOX = 0x00040000;//FormSizeBorder
        /// <summary>
        /// HTCAPTION tells Windows the press was on the title bar, so WM_NCLBUTTONDOWN starts the
        /// built-in window move.
        /// </summary>
        private const int HTCAPTION = 2;
        private const int WM_NCLBUTTONDOWN = 0x00A1;
        private const int WM_NCMOUSEMOVE = 0x00A0;
        private const int WM_NCLBUTTONDBLCLK = 0x00A3;
        [DllImport("User32.dll")]
        private static extern int GetWindowLong(IntPtr hwnd, int nIndex);
        [DllImport("User32.dll")]
        private static extern int SetWindowLong(IntPtr hwnd, int nIndex, int dwNewLong);
        [DllImport("User32.dll")]
        private static extern bool ReleaseCapture();
        [DllImport("User32.dll")]
        private static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// The HandleRef overloads keep the form reachable for the duration of the call; OnLoad
        /// uses them.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetWindowLong(HandleRef hWnd, int nIndex);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong);
        #endregion

        /// <summary>
        /// These values match the DefaultValue attributes on the properties below.
        /// </summary>
        public FormBase()
        {
            MinimumSize = new Size(100, 100);
            BackColor = Color.WhiteSmoke;
            ShowCustomSizeBorder = false;
        }

        public event EventHandler WindowStateChanged;

        #region Property Basic
        /// <summary>
        /// 显示增加边框
        /// </summary>
        [DefaultValue(false), Browsable(true)]
        public bool ShowCustomSizeBorder
        {
            // Reports true only for a borderless form, so a framed form never gets the extra bits.
            // The setter only stores the flag: CreateParams reads it when the handle is created,
            // and WindowState applies SetBorder on a return to Normal.
            get { return FormBorderStyle == FormBorderStyle.None && _ShowCustomSizeBorder; }
            set
            {
                _ShowCustomSizeBorder = value;
            }
        }
        #endregion

        #region Property State
        private FormWindowState CustomWindowState
        {
            get {
                // A form with a frame and either a caption or a control box uses the normal
                // WinForms state. The emulation applies only to borderless windows or framed ones
                // with an empty Text and no ControlBox.
                if (FormBorderStyle != FormBorderStyle.None && (Text != "" || ControlBox))
                    return base.WindowState;
                // A recorded Minimized while the window is no longer minimized means it was
                // restored elsewhere, for example from the taskbar. The state is then judged from
                // the bounds: exactly the working area's size and location reads as Maximized,
                // anything else as Normal.
                if ((_WindowState == FormWindowState.Minimized) && (base.WindowState != FormWindowState.Minimized))
                {
                    if (Size == Screen.PrimaryScreen.WorkingArea.Size)
                    {
                        if (Location == Screen.PrimaryScreen.WorkingArea.Location)
                            return FormWindowState.Maximized;
                    }
                    return FormWindowState.Normal;
                }
                return _WindowState;
            }
            set
            {
                if (FormBorderStyle != FormBorderStyle.None && (Text != "" || ControlBox))
                {
                    base.WindowState = value;
                    return;
                }
                // Leaving Minimized for Maximized or Normal restores the window first.
                if (value != FormWindowState.Minimized && base.WindowState == FormWindowState.Minimized)
                    base.WindowState = FormWindowState.Normal;
                switch (value)
                {
                    // The current bounds are saved before the working area is filled. The equality
                    // check in WindowState keeps a repeated maximize from saving the maximized
                    // bounds.
                    case FormWindowState.Maximized:
                        SuspendLayout();
                        NormalSize = Size;
                        NormalLocation = Location;
                        Size = Screen.PrimaryScreen.WorkingArea.Size;
                        Location = Screen.PrimaryScreen.WorkingArea.Location;
                        ResumeLayout();
                        _WindowStateBeforMinimize = value;
                        break;
                    case FormWindowState.Normal:
                        SuspendLayout();
                        // Before any maximize nothing has been saved, so the current bounds are
                        // kept.
                        if (!NormalSize.IsEmpty)
                        {
                            Size = NormalSize;
                            Location = NormalLocation;
                        }
                        ResumeLayout();
                        _WindowStateBeforMinimize = value;
                        break;
                    // Minimize goes to the real window state and leaves _WindowStateBeforMinimize
                    // alone, so the earlier Normal or Maximized is remembered.
                    case FormWindowState.Minimized:
                        base.WindowState = value;
                        break;
                }
                _WindowState = value;
            }
        }

        [Browsable(true)]
        public new FormWindowState WindowState
        {
            get { return CustomWindowState; }
            set
            {
                if (value == CustomWindowState)
                    return;
                // Border bits change before the resize. Maximizing drops the edge and sizing
                // border, Normal restores them only if the custom border is wanted, and minimizing
                // leaves them as they are.
                if (value != FormWindowState.Minimized)
                {
                    if (value == FormWindowState.Maximized)
                        NoBorder();
                    else if (ShowCustomSizeBorder)
                        SetBorder();
                }
                CustomWindowState = value;
                // Raised only when the state actually changed, after the new bounds are applied.
                if (WindowStateChanged != null)
                    WindowStateChanged(this, new EventArgs());
            }
        }
        #endregion

        #region Shadow Overridden Property
        /// <summary>
        /// 最小窗口大小
        /// </summary>
        [DefaultValue(typeof(Size), "100,100"), Browsable(true)]
        public override Size MinimumSize { get { return base.MinimumSize; } set { base.MinimumSize = value; } }
        /// <summary>
        /// 颜色
        /// </summary>
        [DefaultValue(typeof(Color), "WhiteSmoke"), Browsable(true)]
        public override Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }
        #endregion

        /// <summary>
        /// WinForms reads this when the window handle is created, so ShowCustomSizeBorder must be
        /// set before then to take effect here.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams ret = base.CreateParams;
                if (ShowCustomSizeBorder)
                {
                    ret.ExStyle |= WS_EX_STATICEDGE | WS_EX_APPWINDOW;
                    ret.Style |= WS_SIZEBOX;
                }
                return ret;
            }
        }

        private void SetBorder()
        {
            int style;
            bool changed = false;

            // The sizing bit is tested and set in both the extended and the normal style word.
            // Each word is written back only if a bit was missing.
            style = GetWindowLong(Handle, GWL_EXSTYLE);
            if ((style & WS_EX_STATICEDGE) <= 0)
            {
                style |= WS_EX_STATICEDGE;
                changed = true;
            }
            if ((style & WS_SIZEBOX) <= 0)
            {
                style |= WS_SIZEBOX;
                changed = true;
            }
            if (changed)
                SetWindowLong(Handle, GWL_EXSTYLE, style);

            changed = false;
            style = GetWindowLong(this.Handle, GWL_STYLE);
            if ((style & WS_SIZEBOX) <= 0)
            {
                style |= WS_SIZEBOX;
                changed = true;
            }
            if (changed)
                SetWindowLong(Handle, GWL_STYLE, style);
        }
        private void NoBorder()
        {
            int style;
            bool changed = false;

            // Mirrors SetBorder: the same bits are cleared in both style words, and each word is
            // written only when something was set.
            style = GetWindowLong(Handle, GWL_EXSTYLE);
            if ((style & WS_EX_STATICEDGE) > 0)
            {
                style &= (~WS_EX_STATICEDGE);
                changed = true;
            }
            if ((style & WS_SIZEBOX) > 0)
            {
                style &= (~WS_SIZEBOX);
                changed = true;
            }
            if (changed)
                SetWindowLong(Handle, GWL_EXSTYLE, style);

            changed = false;
            style = GetWindowLong(Handle, GWL_STYLE);
            if ((style & WS_SIZEBOX) > 0)
            {
                style &= (~WS_SIZEBOX);
                changed = true;
            }
            if (changed)
                SetWindowLong(Handle, GWL_STYLE, style);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The base runs first, so the system restore has already happened. An emulated window
            // that was maximized before minimizing then gets its size reset to the working area.
            if (m.Msg == WM_SYSCOMMAND)
            {
                if (FormBorderStyle != FormBorderStyle.None && (Text != "" || ControlBox))
                    return;
                if (m.WParam.ToInt32() == SC_RESTORE)
                {
                    if (WindowState == FormWindowState.Maximized || _WindowStateBeforMinimize == FormWindowState.Maximized)
                        Size = Screen.PrimaryScreen.WorkingArea.Size;
                }
            }

        }

        protected void CaptionControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
                return;
        }

        protected void CaptionControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (WindowState == FormWindowState.Maximized || e.Button != MouseButtons.Left)
                return;
            ReleaseCapture();
            // ReleaseCapture ends the mouse capture held by the child control, so the form can
            // take a title-bar press. X goes in the low word and Y in the high word, so (10, 5)
            // becomes 327690.
            SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, ((e.X) | (e.Y << 16)));
            SendMessage(this.Handle, WM_NCMOUSEMOVE, HTCAPTION, e.X | e.Y << 16);
        }

        protected void CaptionControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only left double-clicks toggle, and only when MaximizeBox is on. The toggle goes
            // through WindowState, so the border bits and the event are handled too.
            if (e == null || e.Button != MouseButtons.Left || !MaximizeBox)
                return;
            WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
        }

        /// <summary>
        /// Each call adds another set of handlers, so binding the same control twice makes each
        /// event run twice.
        /// </summary>
        protected void BindTitleAreaEventHandler(Control ctrl, bool WithDoubleClickEvent = true)
        {
            ctrl.MouseDown += new MouseEventHandler(CaptionControl_MouseDown);
            ctrl.MouseMove += new MouseEventHandler(CaptionControl_MouseMove);
            if (WithDoubleClickEvent)
                ctrl.MouseDoubleClick += new MouseEventHandler(CaptionControl_MouseDoubleClick);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            int WS_SYSMENU = 0x00080000;
            // Runs once the handle exists, and adds WS_SYSMENU and the WS_EX_STATICEDGE bit value
            // to the normal style word of the window.
            int iStyle = GetWindowLong(new HandleRef(this, this.Handle), GWL_STYLE);
            SetWindowLong(new HandleRef(this, this.Handle), GWL_STYLE, iStyle | WS_SYSMENU | WS_EX_STATICEDGE);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(284, 262);
            this.Name = "FormBase";
            this.ResumeLayout(false);
        }
    }
}
