// Stand-in for DevComponents DotNetBar and AdvTree (commercial WinForms library, not served by any
// registry). Only the members that OBMEVAN calls; each control derives from the matching WinForms
// control so it shows on a form, and each property keeps what is set on it.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// eButtonColor has only OrangeWithBackground and eDotNetBarStyle only StyleManagerControlled
    /// in this stub, whereas DotNetBar's enums have more members.
    /// </summary>
    public enum eButtonColor { OrangeWithBackground }

    public enum eDotNetBarStyle { StyleManagerControlled }

    /// <summary>
    /// ButtonX stores HoverImage, PressedImage, FadeEffect, ColorTable and Style but paints as a
    /// plain WinForms Button, whereas DotNetBar's ButtonX draws with them.
    /// </summary>
    public class ButtonX : Button
    {
        public Image HoverImage { get; set; }
        public Image PressedImage { get; set; }
        public bool FadeEffect { get; set; }
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }

    public class LabelX : Label { }

    public class ColorEx
    {
        public Color Color { get; set; }
    }

    public class ItemStyle
    {
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
    }

    /// <summary>
    /// PanelEx and TabControlPanel keep their Style colours but never paint them, unlike
    /// DotNetBar's panels.
    /// </summary>
    public class PanelEx : Panel
    {
        public ItemStyle Style { get; } = new ItemStyle();
    }

    public class TabControlPanel : Panel
    {
        public ItemStyle Style { get; } = new ItemStyle();
    }

    public class TabColorScheme
    {
        public Color TabBackground { get; set; }
        public Color TabBackground2 { get; set; }
        public Color TabItemBackground { get; set; }
        public Color TabItemBackground2 { get; set; }
        public Color TabItemBorder { get; set; }
        public Color TabItemBorderDark { get; set; }
        public Color TabItemSelectedBackground { get; set; }
        public Color TabItemSelectedBackground2 { get; set; }
        public Color TabItemSelectedBorder { get; set; }
        public Color TabItemSelectedBorderDark { get; set; }
        public Color TabItemSelectedBorderLight { get; set; }
    }

    public class TabControl : System.Windows.Forms.TabControl
    {
        public TabColorScheme ColorScheme { get; } = new TabColorScheme();
        public Font SelectedTabFont { get; set; }
    }

    public class TabItem
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public TabControl Parent { get; set; }
    }

    public class ExpandableSplitter : Splitter
    {
        public Color BackColor2 { get; set; }
        public Color ExpandFillColor { get; set; }
        public Color HotExpandFillColor { get; set; }
        public Color HotBackColor { get; set; }
        public Color HotBackColor2 { get; set; }
    }

    public class Office2007Form : Form
    {
        public Rendering.eOffice2007ColorScheme Office2007ColorTable { get; set; }
        public bool EnableCustomStyle { get; set; }
    }
}

namespace DevComponents.DotNetBar.Rendering
{
    public enum eOffice2007ColorScheme { Silver }
}

namespace DevComponents.DotNetBar.Controls
{
    public class DataGridViewX : DataGridView { }

    public class GroupPanel : Panel { }

    public class ListViewEx : ListView { }

    public class ComboBoxEx : ComboBox
    {
        public bool UseCustomBackColor { get; set; }
    }
}

namespace DevComponents.AdvTree
{
    public class AdvTree : TreeView { }

    public class Node
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public AdvTree TreeControl { get; set; }
    }
}
