/*
 * Shows a clickable item that switches its back colour, text colour and background image between
 * normal, mouse-hover, selected and selected-with-hover looks, and draws its own caption. Every
 * appearance setter stores its value and calls RefreshState. RefreshState works out whether the
 * mouse is over the control, copies the matching colours and image into BackColor, ForeColor and
 * BackgroundImage, and forces a repaint. OnPaint lets the base draw the background image and then
 * draws Caption, with TextAlign turned into a StringFormat. While IsAutoWidth is on, FitWidth sets
 * the width from the measured caption, the background image and the horizontal padding. Caption,
 * image, padding, style and size changes all run it again.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace LorriNo
{
    /// <summary>
    ///多狀態的控件盒，響應各個狀態的背景圖片和字體顏色
    /// </summary>
    [DefaultEvent("Click")]
    [DefaultProperty("Caption")]
    public class ControlBoxItem : UserControl
    {
        #region Property Field
        /// <summary>
        /// Backs IsSelected. Only the IsSelected setter and OnClick change it, and RefreshState
        /// reads it together with CanBeSelected.
        /// </summary>
        protected bool isSelected;
        /// <summary>
        /// RefreshState swaps these images into BackgroundImage. A null hover image leaves whatever
        /// image is already shown, while a null normal image clears the background image in the
        /// normal look.
        /// </summary>
        protected Image _NormalImage;
        protected Image _MouseHoverImage;
        protected Image _SelectedImage;
        /// <summary>
        /// Colour pairs for each state, Color.Empty by default. RefreshState assigns them directly
        /// to BackColor and ForeColor, and an empty colour there makes the control fall back to its
        /// ambient value.
        /// </summary>
        protected Color _NormalBackColor;
        protected Color _NormalFontColor;
        protected Color _MouseHoverBackColor;
        protected Color _MouseHoverFontColor;
        protected Color _SelectedFontColor;
        protected Color _SelectedBackColor;
        protected Color _SelectedAndMouseHoverFontColor;
        protected Color _SelectedAndMouseHoverBackColor;
        protected bool _CanSelected;
        protected ContentAlignment _TextAlign;
        protected string _Text;
        /// <summary>
        /// Backs IsAutoWidth. While it is false, FitWidth returns without touching Width.
        /// </summary>
        protected bool _IsFitWidthByText;
        /// <summary>
        /// Chooses which measured width FitWidth applies.
        /// </summary>
        protected AutoWidthModeEnum _AutoWidthMode;
        #endregion
        /// <summary>
        /// Backs DisplayStyle, which both RefreshState and OnPaint read. In the normal look, None
        /// or Text clears the background image, and in OnPaint, None or Image skips drawing the
        /// caption.
        /// </summary>
        protected ToolStripItemDisplayStyle _DisplayStyle;

        private IContainer components;


        /// <summary>
        /// The backing fields are set before DisplayStyle because the DisplayStyle setter calls
        /// RefreshState and FitWidth, which must already see these defaults. FitWidth then returns
        /// at once, since auto width starts off.
        /// </summary>
        public ControlBoxItem()
        {
            InitializeComponent();
            BackgroundImageLayout = ImageLayout.Center;
            _IsFitWidthByText = false;
            _CanSelected = true;
            _Text = "";
            _TextAlign = ContentAlignment.MiddleCenter;
            _AutoWidthMode = AutoWidthModeEnum.MaxOfAll;
            DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        }

        /// <summary>
        /// True when a designer host is available or licensing reports design time. RefreshState
        /// then always shows the normal look, so hover and selected colours never appear in the
        /// designer.
        /// </summary>
        protected bool IsDesignMode
        {
            get
            {
                if (this.GetService(typeof(IDesignerHost)) != null || LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                    return true;
                return false;
            }
        }

        #region Property
        [Browsable(true)]
        public Image NormalImage
        {
            get { return _NormalImage; }
            set
            {
                // For images the equality check compares references, so assigning the same Image
                // object again skips the refresh.
                if (_NormalImage == value)
                    return;
                _NormalImage = value;
                RefreshState();
            }
        }

        [Browsable(true)]
        public Image MouseHoverImage
        {
            get { return _MouseHoverImage; }
            set
            {
                if (_MouseHoverImage == value)
                    return;
                _MouseHoverImage = value;
                RefreshState();
            }
        }

        [Browsable(true)]
        public Image SelectedImage
        {
            get { return _SelectedImage; }
            set
            {
                if (_SelectedImage == value)
                    return;
                _SelectedImage = value;
                RefreshState();
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "Empty")]
        public Color NormalBackColor
        {
            get { return _NormalBackColor; }
            set
            {
                if (_NormalBackColor == value)
                    return;
                _NormalBackColor = value;
                RefreshState();
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "Empty")]
        public Color NormalFontColor
        {
            get { return _NormalFontColor; }
            set
            {
                if (_NormalFontColor == value)
                    return;
                _NormalFontColor = value;
                RefreshState();
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "Empty")]
        public Color MouseHoverBackColor
        {
            get { return _MouseHoverBackColor; }
            set
            {
                if (_MouseHoverBackColor == value)
                    return;
                _MouseHoverBackColor = value;
                RefreshState();
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "Empty")]
        public Color MouseHoverFontColor
        {
            get { return _MouseHoverFontColor; }
            set
            {
                if (_MouseHoverFontColor == value)
                    return;
                _MouseHoverFontColor = value;
                // Passing 1 makes RefreshState treat the mouse as over the control, so the new
                // hover colour shows at once at run time. It stays until MouseLeave or a refresh
                // that tests the pointer.
                RefreshState(1);
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "Empty")]
        public Color SelectedBackColor
        {
            get { return _SelectedBackColor; }
            set
            {
                if (_SelectedBackColor == value)
                    return;
                _SelectedBackColor = value;
                RefreshState();
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "Empty")]
        public Color SelectedFontColor
        {
            get { return _SelectedFontColor; }
            set
            {
                if (_SelectedFontColor == value)
                    return;
                _SelectedFontColor = value;
                RefreshState();
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "Empty")]
        public Color SelectedAndMouseHoverFontColor
        {
            get { return _SelectedAndMouseHoverFontColor; }
            set
            {
                if (_SelectedAndMouseHoverFontColor == value)
                    return;
                _SelectedAndMouseHoverFontColor = value;
                // Like MouseHoverFontColor, this forces the hover look so the new colour is
                // visible immediately.
                RefreshState(1);
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "Empty")]
        public Color SelectedAndMouseHoverBackColor
        {
            get { return _SelectedAndMouseHoverBackColor; }
            set
            {
                if (_SelectedAndMouseHoverBackColor == value)
                    return;
                _SelectedAndMouseHoverBackColor = value;
                RefreshState(1);
            }
        }

        [Browsable(true)]
        [DefaultValue(false)]
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                if (isSelected == value)
                    return;
                // The look is refreshed before SelectionChanged fires, so handlers already see the
                // selected colours. This setter does not touch any other control.
                isSelected = value;
                RefreshState();
                if (SelectionChanged != null)
                    SelectionChanged(this, new System.EventArgs());
            }
        }

        [Browsable(true)]
        [DefaultValue(true)]
        public bool CanBeSelected
        {
            get
            {
                return _CanSelected;
            }
            set
            {
                if (_CanSelected == value)
                    return;
                _CanSelected = value;
                // With CanBeSelected off, RefreshState ignores IsSelected. The stored selection is
                // kept and shows again if the flag returns to true.
                RefreshState();
            }
        }

        #endregion

        #region Mouse Event
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Enter and leave pass 1 and 2, so RefreshState takes the hover state from the event
            // rather than from its own pointer test.
            RefreshState(1);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            RefreshState(2);
        }
        #endregion

        #region Shadow Overridden Property
        [DefaultValue(ImageLayout.Center)]
        public override ImageLayout BackgroundImageLayout { get { return base.BackgroundImageLayout; } set { base.BackgroundImageLayout = value; } }
        /// <summary>
        /// Hidden from the designer because RefreshState overwrites BackColor and BackgroundImage
        /// from the state properties on every refresh.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set
            {
                // Every image swap made by RefreshState runs FitWidth. With auto width in
                // BackgroundImage or MaxOfAll mode, the control can therefore change width as its
                // state changes.
                base.BackgroundImage = value;
                FitWidth();
            }
        }
        #endregion

        #region Text
        [Browsable(true)]
        [DefaultValue("")]
        [Category("Appearance")]
        public string Caption
        {
            get { return _Text; }
            set
            {
                // The width is fitted to the new text first, then the colours refresh, then a
                // repaint is queued, and CaptionChanged fires last.
                if (_Text == value)
                    return;
                _Text = value;
                FitWidth();
                RefreshState();
                this.Invalidate();
                if (CaptionChanged != null)
                    CaptionChanged(this, new System.EventArgs());
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        [Category("Appearance")]
        public ContentAlignment TextAlign
        {
            get
            {
                return _TextAlign;
            }
            set
            {
                if (_TextAlign == value)
                    return;
                _TextAlign = value;
                RefreshState();
            }
        }

        [Browsable(true)]
        [DefaultValue(false)]
        public bool IsAutoWidth
        {
            get
            {
                return _IsFitWidthByText;
            }
            set
            {
                if (_IsFitWidthByText == value)
                    return;
                _IsFitWidthByText = value;
                FitWidth();
                RefreshState();
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(AutoWidthModeEnum), "MaxOfAll")]
        public AutoWidthModeEnum AutoWidthMode
        {
            get { return _AutoWidthMode; }
            set
            {
                if (_AutoWidthMode == value)
                    return;
                _AutoWidthMode = value;
                FitWidth();
                RefreshState();
            }
        }

        /// <summary>
        /// Declared with new, so only code holding a ControlBoxItem reference reaches this setter
        /// and its refit. Setting Padding through a Control reference skips FitWidth.
        /// </summary>
        public new Padding Padding
        {
            get { return base.Padding; }
            set
            {
                if (base.Padding == value)
                    return;
                base.Padding = value;
                FitWidth();
                RefreshState();
            }
        }
        #endregion

        #region DisplayStyle
        [Browsable(true)]
        [DefaultValue(typeof(ToolStripItemDisplayStyle), "ImageAndText")]
        public ToolStripItemDisplayStyle DisplayStyle
        {
            get { return _DisplayStyle; }
            set
            {
                // There is no equality check here, so every assignment refreshes, refits and
                // repaints even when the value is the same. Colours are refreshed before the width
                // is fitted.
                _DisplayStyle = value;
                RefreshState();
                FitWidth();
                Invalidate();
            }
        }
        #endregion

        #region Shadow CanFocus
        /// <summary>
        /// Because it is declared with new, this hides CanFocus only when the control is typed as
        /// ControlBoxItem. Through a Control reference the base value is returned.
        /// </summary>
        public new bool CanFocus { get { return false; } }
        #endregion

        /// <summary>
        /// A click only ever selects, so a selected item stays selected on further clicks. With
        /// CanBeSelected false, the Click event is still raised but the state does not change.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!CanBeSelected)
                return;
            IsSelected = true;
        }

        /// <summary>
        /// Type 1 forces the hover look, 2 forces the non-hover look, and any other value tests the
        /// pointer against the control's screen rectangle. On a disposed control it returns before
        /// any screen or colour work.
        /// </summary>
        protected virtual void RefreshState(int Type = 0)
        {
            bool isMouseHover = true;
            if (this.IsDisposed)
                return;
            switch (Type)
            {
                case 1:
                    isMouseHover = true;
                    break;
                case 2:
                    isMouseHover = false;
                    break;
                default:
                    // Edges count as inside. For a control whose top-left is at screen point (100,
                    // 50) and whose size is 80 by 30, the pointer counts as hovering for X from
                    // 100 to 180 and Y from 50 to 80.
                    if ((MousePosition.X < PointToScreen(new Point(0, 0)).X) || (MousePosition.Y < PointToScreen(new Point(0, 0)).Y))
                        isMouseHover = false;
                    else
                    {
                        Point position = PointToScreen(new Point(0, 0));
                        position.Offset(Width, Height);
                        if ((MousePosition.X > position.X) || (MousePosition.Y > position.Y))
                            isMouseHover = false;
                    }
                    break;
            }
            // In design mode the hover result is ignored and only the normal colours and image are
            // applied.
            if (IsDesignMode)
            {
                BackColor = NormalBackColor;
                ForeColor = NormalFontColor;
                if (DisplayStyle == ToolStripItemDisplayStyle.Image || DisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
                    BackgroundImage = NormalImage;
                else
                    BackgroundImage = null;
                return;
            }
            // Selection counts only when CanBeSelected is true. Selected with hover uses the
            // SelectedAndMouseHover colours, otherwise the Selected colours apply.
            if (CanBeSelected && IsSelected)
            {
                if (isMouseHover)
                {
                    ForeColor = SelectedAndMouseHoverFontColor;
                    BackColor = SelectedAndMouseHoverBackColor;
                }
                else
                {
                    BackColor = SelectedBackColor;
                    ForeColor = SelectedFontColor;
                }
                // Image order when selected: SelectedImage if set; otherwise the hover image while
                // hovering, keeping the current image if there is none; otherwise NormalImage, or
                // no image when DisplayStyle leaves images out.
                if (SelectedImage != null)
                    BackgroundImage = SelectedImage;
                else
                    if (isMouseHover)
                    {
                        if (MouseHoverImage != null)
                            BackgroundImage = MouseHoverImage;
                    }
                    else
                        if (DisplayStyle == ToolStripItemDisplayStyle.Image || DisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
                            BackgroundImage = NormalImage;
                        else
                            BackgroundImage = null;
            }
            else
            {
                if (isMouseHover)
                {
                    BackColor = MouseHoverBackColor;
                    ForeColor = MouseHoverFontColor;
                    // A null hover image leaves the previous background image in place, so
                    // whichever image was showing stays visible on hover.
                    if (MouseHoverImage != null)
                        BackgroundImage = MouseHoverImage;
                }
                else
                {
                    BackColor = NormalBackColor;
                    ForeColor = NormalFontColor;
                    if (DisplayStyle == ToolStripItemDisplayStyle.Image || DisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
                        BackgroundImage = NormalImage;
                    else
                        BackgroundImage = null;
                }
            }
            // Refresh repaints synchronously, so the caption is redrawn in the new ForeColor
            // before RefreshState returns.
            Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // An empty or null caption leaves only the base background painting.
            if (String.IsNullOrEmpty(Caption))
                return;
            if (DisplayStyle == ToolStripItemDisplayStyle.ImageAndText || DisplayStyle == ToolStripItemDisplayStyle.Text)
            {
                StringFormat StringFormat = new StringFormat();
                // The first switch maps the row of TextAlign to vertical placement
                // (LineAlignment), and the second maps its column to horizontal placement
                // (Alignment). For example, BottomRight gives Far for both.
                switch (TextAlign)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.TopRight:
                        StringFormat.LineAlignment = StringAlignment.Near;
                        break;
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.MiddleRight:
                        StringFormat.LineAlignment = StringAlignment.Center;
                        break;
                    case ContentAlignment.BottomLeft:
                    case ContentAlignment.BottomCenter:
                    case ContentAlignment.BottomRight:
                        StringFormat.LineAlignment = StringAlignment.Far;
                        break;
                }
                switch (TextAlign)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.BottomLeft:
                        StringFormat.Alignment = StringAlignment.Near;
                        break;
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.BottomCenter:
                        StringFormat.Alignment = StringAlignment.Center;
                        break;
                    case ContentAlignment.TopRight:
                    case ContentAlignment.MiddleRight:
                    case ContentAlignment.BottomRight:
                        StringFormat.Alignment = StringAlignment.Far;
                        break;
                }
                SolidBrush TextBrush = new SolidBrush(ForeColor);
                // The text is laid out in the whole client rectangle, so Padding affects only
                // FitWidth and not where the caption is drawn.
                g.DrawString(Caption, Font, TextBrush, new Rectangle(0, 0, Width, Height), StringFormat);
            }
        }

        /// <summary>
        /// Text fits the caption, BackgroundImage fits the image, and MaxOfAll takes the wider of
        /// the two.
        /// </summary>
        public enum AutoWidthModeEnum
        {
            Text = 0,
            BackgroundImage,
            MaxOfAll
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // While auto width is on, a size change made from outside is replaced by the fitted
            // width. The equality checks in FitWidth stop the SizeChanged raised by its own Width
            // assignment from looping.
            if (IsAutoWidth)
                FitWidth();
        }

        protected void FitWidth()
        {
            // With auto width off or nothing displayed, the width is left as set.
            if (!IsAutoWidth || DisplayStyle == ToolStripItemDisplayStyle.None)
                return;
            // Graphics.FromHwnd uses Handle, which creates the window handle if it does not exist
            // yet. The measured width is truncated to int before padding is added: a caption
            // measuring 57.8 pixels with padding 3 and 3 gives 63.
            int TextWideth = (int)Graphics.FromHwnd(Handle).MeasureString(Caption, Font).Width + Padding.Left + Padding.Right;
            // Without an image this is still the padding sum, for example 6.
            int BackgroundImageWidth = (BackgroundImage == null ? 0 : BackgroundImage.Size.Width) + Padding.Left + Padding.Right;
            // Image style drops the text width and Text style drops the image width. So in Image
            // style with AutoWidthMode.Text, the width becomes 0.
            switch (DisplayStyle)
            {
                case ToolStripItemDisplayStyle.Image:
                    TextWideth = 0;
                    break;
                case ToolStripItemDisplayStyle.Text:
                    BackgroundImageWidth = 0;
                    break;
                case ToolStripItemDisplayStyle.ImageAndText:
                    break;
            }
            switch (AutoWidthMode)
            {
                case AutoWidthModeEnum.Text:
                    if (Width != TextWideth)
                        Width = TextWideth;
                    break;
                case AutoWidthModeEnum.BackgroundImage:
                    // In this mode a missing image leaves the width unchanged.
                    if (BackgroundImage != null && Width != BackgroundImageWidth)
                        Width = BackgroundImageWidth;
                    break;
                case AutoWidthModeEnum.MaxOfAll:
                default:
                    // Covers MaxOfAll and any unknown mode: the caption example above at 63 and a
                    // 48-pixel image at 54 give 63.
                    int NewWidth = Math.Max(TextWideth, BackgroundImageWidth);
                    if (Width != NewWidth)
                        Width = NewWidth;
                    break;
            }
        }

        /// <summary>
        /// Runs the same path as a mouse click: the Click event fires and the item becomes selected
        /// if it can be.
        /// </summary>
        public void PerformClick()
        {
            OnClick(new System.EventArgs());
        }

        public event System.EventHandler CaptionChanged;
        public event System.EventHandler SelectionChanged;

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
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "ControlBox";
            this.ResumeLayout(false);
        }
    }
}
