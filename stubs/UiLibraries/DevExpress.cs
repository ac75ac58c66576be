// Stand-in for DevExpress WinForms (XtraGrid, XtraEditors, XtraTab, XtraNavBar, XtraWizard, Utils,
// LookAndFeel): a commercial library that no registry serves. Only the members that OBMEVAN calls;
// controls derive from WinForms controls so they show on a form, and properties keep what is set.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
    }

    public class AppearanceObject
    {
        public Font Font { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public LinearGradientMode GradientMode { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { UltraFlat, Skin }

    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
        public LookAndFeelStyle Style { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Paints nothing, unlike the real grid; its look-and-feel settings are only stored.
    /// </summary>
    public class GridControl : Control
    {
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool ReadOnly { get; set; }
        public bool AllowEdit { get; set; } = true;
    }

    public class GridColumn
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public Utils.AppearanceObject AppearanceHeader { get; } = new Utils.AppearanceObject();
        public Utils.AppearanceObject AppearanceCell { get; } = new Utils.AppearanceObject();
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.Utils;
    using DevExpress.XtraGrid.Columns;

    public enum GridMultiSelectMode { RowSelect, CellSelect }

    public enum ScrollStyleFlags { None }

    public enum GridMenuType { Summary, Column, Group }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
    }

    public class GridOptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public bool Editable { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public class GridViewAppearances
    {
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject HorzLine { get; } = new AppearanceObject();
        public AppearanceObject VertLine { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject BandPanel { get; } = new AppearanceObject();
        public AppearanceObject BandPanelBackground { get; } = new AppearanceObject();
    }

    public class IndicatorObjectInfoArgs
    {
        public bool IsRowIndicator { get; set; }
        public string DisplayText { get; set; }
    }

    public class RowIndicatorCustomDrawEventArgs : EventArgs
    {
        public RowIndicatorCustomDrawEventArgs(int rowHandle)
        {
            RowHandle = rowHandle;
            Info.IsRowIndicator = true;
        }

        public int RowHandle { get; }
        public IndicatorObjectInfoArgs Info { get; } = new IndicatorObjectInfoArgs();
    }

    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);

    public class GridView
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }
        public string GroupPanelText { get; set; }
        public string PaintStyleName { get; set; }
        public int IndicatorWidth { get; set; } = -1;
        /// <summary>
        /// Settable here; in DevExpress the view's RowCount is read-only and follows its data, so
        /// here only the value set decides how many rows RefreshData reaches.
        /// </summary>
        public int RowCount { get; set; }
        public int SelectedRow { get; private set; } = -1;
        public ScrollStyleFlags ScrollStyle { get; set; }
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public List<GridColumn> Columns { get; } = new List<GridColumn>();

        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;

        public void SelectRow(int rowHandle) { SelectedRow = rowHandle; }

        /// <summary>Draws the indicator of each row through the CustomDrawRowIndicator handlers.</summary>
        public void RefreshData()
        {
            // In DevExpress the indicator event fires while rows are painted; here each call
            // raises it once for each row 0 to RowCount - 1 with fresh arguments, and any
            // DisplayText a handler sets is dropped. For example, RowCount 3 gives three calls
            // with RowHandle 0, 1 and 2.
            for (int i = 0; i < RowCount; i++)
                CustomDrawRowIndicator?.Invoke(this, new RowIndicatorCustomDrawEventArgs(i));
        }

        /// <summary>
        /// Does no layout, only raises the indicator event again for each row.
        /// </summary>
        public void LayoutChanged() { RefreshData(); }
    }

    public class GridHitInfo
    {
        public bool InGroupPanel { get; set; }
        public bool InFilterPanel { get; set; }
        public GridColumn Column { get; set; }
    }

    public class DXMenuItem
    {
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class GridViewMenu
    {
        public GridView View { get; set; }
        public List<DXMenuItem> Items { get; } = new List<DXMenuItem>();
    }

    public class GridMenuEventArgs : EventArgs
    {
        public GridViewMenu Menu { get; set; }
        public GridMenuType MenuType { get; set; }
        public GridHitInfo HitInfo { get; set; } = new GridHitInfo();
        public bool Allow { get; set; } = true;
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class GridBand
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public Utils.AppearanceObject AppearanceHeader { get; } = new Utils.AppearanceObject();
    }

    public class BandedGridColumn : Columns.GridColumn { }

    public class BandedGridView : Grid.GridView { }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { DateTimeAdvancingCaret }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { NoBorder }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.Utils;

    public class RepositoryItemDateEdit
    {
        public bool ShowClear { get; set; } = true;
        public bool ShowToday { get; set; } = true;
        public Mask.MaskProperties Mask { get; } = new Mask.MaskProperties();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
    }

    /// <summary>
    /// Shows no editor or calendar, unlike the real DateEdit; EditValue is a plain property, so
    /// setting it raises no change event.
    /// </summary>
    public class DateEdit : Control
    {
        public RepositoryItemDateEdit Properties { get; } = new RepositoryItemDateEdit();
        public object EditValue { get; set; }
    }
}

namespace DevExpress.XtraTab
{
    using DevExpress.Utils;

    public class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject HeaderActive { get; } = new AppearanceObject();
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    public class XtraTabPage : TabPage
    {
        public PageAppearance Appearance { get; } = new PageAppearance();
    }

    /// <summary>
    /// TabPages is a plain list, so pages added to it are not child controls and never show, unlike
    /// the real tab control.
    /// </summary>
    public class XtraTabControl : Control
    {
        public List<XtraTabPage> TabPages { get; } = new List<XtraTabPage>();
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public XtraEditors.Controls.BorderStyles BorderStylePage { get; set; }
        public PageAppearance AppearancePage { get; } = new PageAppearance();
    }
}

namespace DevExpress.XtraNavBar
{
    public class NavAppearance
    {
        public Font Font { get; set; }
    }

    public class NavBarGroup
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public NavAppearance Appearance { get; } = new NavAppearance();
    }

    public class NavBarItem
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public NavAppearance Appearance { get; } = new NavAppearance();
    }
}

namespace DevExpress.XtraWizard
{
    using DevExpress.Utils;

    public class WizardAppearance
    {
        public AppearanceObject Page { get; } = new AppearanceObject();
        public AppearanceObject ExteriorPage { get; } = new AppearanceObject();
        public AppearanceObject PageTitle { get; } = new AppearanceObject();
        public AppearanceObject ExteriorPageTitle { get; } = new AppearanceObject();
    }

    /// <summary>
    /// Has no page navigation, unlike the real wizard; the button texts are only stored.
    /// </summary>
    public class WizardControl : Control
    {
        public WizardAppearance Appearance { get; } = new WizardAppearance();
        public string FinishText { get; set; }
        public string CancelText { get; set; }
        public string NextText { get; set; }
        public string PreviousText { get; set; }
    }

    public class WizardPage : Panel
    {
        public string DescriptionText { get; set; }
    }

    public class WelcomeWizardPage : WizardPage
    {
        public string ProceedText { get; set; }
        public string IntroductionText { get; set; }
    }

    public class CompletionWizardPage : WizardPage
    {
        public string ProceedText { get; set; }
        public string FinishText { get; set; }
    }
}
