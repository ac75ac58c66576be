using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.IO;
using System.Reflection;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevComponents.DotNetBar.Controls;
using System.Drawing;
using Utils;
using System.Drawing.Imaging;
using UserControls;
using DevExpress.XtraWizard;
using DevComponents.DotNetBar;
using ButtonX = DevComponents.DotNetBar.ButtonX;
using DataGridViewX = DevComponents.DotNetBar.Controls.DataGridViewX;
using DevExpress.XtraGrid;
using DevExpress.XtraNavBar;
using LorriNo;
using System.Data;

namespace OBMEVAN.ConfigManager
{
    public static class initLang
    {
        #region private members
        private static string m_lang = String.Empty;

        private static XmlDocument doc = new XmlDocument();
        private static XmlNode root;

        /// <summary>
        /// 反潜类型
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> m_antiTypeDic = null;

        /// <summary>
        /// 互锁类型
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> m_interlockTypeDic = null;

        #endregion

        /// <summary>
        /// 读取配置文件中的语言项值
        /// </summary>
        public static string Lang
        {
            get
            {
                // The language is loaded lazily on first read. If the config has no Language
                // entry, the language becomes zh-CHS and the config is saved, so later runs use
                // the same file.
                if (String.IsNullOrEmpty(m_lang))
                {
                    m_lang = AppSite.Instance.GetNodeValueByName("Language");
                    if (String.IsNullOrEmpty(m_lang))
                    {
                        m_lang = "zh-CHS";
                        AppSite.Instance.SetNodeValue("Language", m_lang);
                        AppSite.Instance.Save();
                    }

                    Load(m_lang);
                }
                return m_lang;
            }
            // Setting the language updates the config value but does not save it; only the
            // getter's default path calls Save. The language file is reloaded immediately after.
            set
            {
                m_lang = value;
                AppSite.Instance.SetNodeValue("Language", m_lang);
                Load(m_lang);
            }
        }

        #region Resource Methods

        /// <summary>
        /// Each language has its own file, Languages\emnetman_&lt;lang&gt;.xml, next to the
        /// executable. A missing folder or file is created, so root is never null after this
        /// returns, unless creating or loading fails and throws.
        /// </summary>
        private static void Load(string lang)
        {
            DirectoryInfo pPath = new DirectoryInfo(Path.GetDirectoryName(Application.ExecutablePath) + "\\Languages");
            if (!pPath.Exists)
            {
                pPath.Create();
            }

            FileInfo fi = new FileInfo(pPath.FullName + "\\emnetman_" + lang + ".xml");
            if (fi.Exists)
            {
                doc.Load(fi.FullName);
                root = doc.DocumentElement;
            }
            else
            {
                StreamWriter sw = new StreamWriter(fi.FullName);
                // The seed document holds one empty MainForm entry, so the
                // Resource/Form/Name/Controls structure used by the XPath queries and by
                // GetFromControlsNode already exists.
                sw.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?><Resource><Form><Name>MainForm</Name><Controls></Controls></Form></Resource>");
                sw.Flush();
                sw.Close();
                // The same text is loaded into memory rather than read back from disk, so the
                // in-memory doc matches the file just written.
                doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><Resource><Form><Name>MainForm</Name><Controls></Controls></Form></Resource>");
                root = doc.DocumentElement;
            }
        }

        public static Hashtable ReadResource(string frmName)
        {
            int i;
            Hashtable retTable = new Hashtable();

            // Reading Lang with an empty m_lang loads the language file as a side effect, which
            // sets root. The local variable itself is not used.
            if (root == null)
            {
                string s = Lang;
            }

            if (root != null)
            {
                try
                {
                    //读取指定窗体名称的项
                    XmlNodeList nodeList = root.SelectNodes("Form[Name='" + frmName + "']/Controls/Control");
                    if (nodeList != null && nodeList.Count > 0)
                    {
                        for (i = 0; i < nodeList.Count; i++)
                        {
                            // DoEvents keeps the UI responsive during long reads. It also lets
                            // other events run re-entrantly while this table is being built.
                            Application.DoEvents();
                            XmlNode node = nodeList[i];
                            try
                            {
                                // A Control entry is accepted only when it has exactly two
                                // attributes and the first is "name". The second attribute is
                                // taken as the text whatever it is called, so the order of
                                // attributes in the file matters.
                                if (node.Attributes != null && node.Attributes.Count == 2 && node.Attributes[0].Name.ToLower() == "name")
                                {
                                    // Keys are lower-cased, so lookups ignore case. A duplicate
                                    // name in the file overwrites the earlier value, so the last
                                    // entry wins.
                                    if (retTable.ContainsKey(node.Attributes[0].Value.ToLower()))
                                    {
                                        retTable[node.Attributes[0].Value.ToLower()] = node.Attributes[1].Value;
                                    }
                                    else
                                    {
                                        retTable.Add(node.Attributes[0].Value.ToLower(), node.Attributes[1].Value);
                                    }
                                }
                            }
                            catch (FormatException exp)
                            {
                                Console.WriteLine(exp.ToString());
                            }
                        }
                    }
                }
                catch
                {

                }

            }

            return retTable;
        }

        /// <summary>
        /// Order matters here. Texts from the file are applied first, and then OutInfos writes the
        /// current texts back. A caption found in the file is therefore written back unchanged, and
        /// controls with no entry get their designer text recorded for translation.
        /// </summary>
        public static void LocaleForm(object form, string frmName)
        {
            Hashtable langtable = null;

            if (form != null && !String.IsNullOrEmpty(frmName))
            {
                langtable = ReadResource(frmName);
                if (langtable == null)
                {
                    langtable = new Hashtable();
                }

                try
                {
                    //form
                    Form frm = form as Form;
                    if (frm != null)
                    {
                        if (langtable.Contains(frmName.ToLower()))
                        {
                            string strText = (string)langtable[frmName.ToLower()];
                            if (!String.IsNullOrEmpty(strText))
                            {
                                frm.Text = strText;
                            }
                        }
                        // Borderless forms keep their style. Every other form becomes a fixed
                        // single border, so it cannot be resized.
                        if (frm.FormBorderStyle != FormBorderStyle.None)
                        {
                            frm.FormBorderStyle = FormBorderStyle.FixedSingle;
                        }
                        frm.StartPosition = FormStartPosition.CenterScreen;
                        // Only the main, login and register forms keep their minimize/maximize
                        // boxes and taskbar entry. These names are compared in lower case.
                        if (frm.Name.ToLower() != "mainform" && frm.Name.ToLower() != "login" && frm.Name.ToLower() != "frmregister")
                        {
                            frm.MaximizeBox = false;
                            frm.MinimizeBox = false;
                            frm.ShowInTaskbar = false;
                            // AcceptButton is cleared, so Enter no longer triggers a default
                            // button on these dialogs.
                            frm.AcceptButton = null;
                        }
                    }
                    FillProps(form, langtable);

                }
                catch (Exception ex)
                {

                }
                OutInfos(form, frmName);
            }
        }

        /// <summary>
        /// This matches on Control.Name at every depth of the control tree, unlike FillProps, which
        /// only sees controls held in fields of the form.
        /// </summary>
        public static void FillSubControls(Control.ControlCollection controls, Hashtable langtable)
        {
            foreach (Control ctr in controls)
            {
                if (langtable.Contains(ctr.Name.ToLower()))
                {
                    BaseControl(ctr, langtable);
                }

                if (ctr.Controls.Count > 0)
                {
                    FillSubControls(ctr.Controls, langtable);
                }

            }
        }

        /// <summary>
        /// 处理一般基类
        /// </summary>
        /// <param name="control"></param>
        /// <param name="langtable"></param>
        private static void BaseControl(Control control, Hashtable langtable)
        {
            // The lookup key is the lower-cased control name. An empty text in the file leaves
            // both the designer text and the font unchanged.
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string strText = (string)langtable[control.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    control.Font = SysInfos.DefaultFont;
                    control.Text = strText;
                }
            }
        }

        /// <summary>
        /// 本地化label
        /// </summary>
        /// <param name="field"></param>
        /// <param name="form"></param>
        /// <param name="langtable"></param>
        private static void SetLable(FieldInfo field, object form, Hashtable langtable)
        {
            Label label = (Label)field.GetValue(form);
            if (label != null && langtable.ContainsKey(label.Name.ToLower()))
            {
                label.AutoSize = true;
                BaseControl(label, langtable);
            }

        }

        private static void SetBotton(FieldInfo field, object form, Hashtable langtable)
        {
            Button btn = (Button)field.GetValue(form);
            if (btn != null && langtable.ContainsKey(btn.Name.ToLower()))
            {
                BaseControl(btn, langtable);
            }
        }

        private static void SetToolStripItem(FieldInfo field, object form, Hashtable langtable)
        {
            ToolStripItem item = (ToolStripItem)field.GetValue(form);
            if (item != null && langtable.ContainsKey(item.Name.ToLower()))
            {
                string strText = (string)langtable[item.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    item.Font = SysInfos.DefaultFont;
                    item.Text = strText;
                }
            }
        }

        private static void SetToolStripLable(FieldInfo field, object form, Hashtable langtable)
        {
            ToolStripLabel label = (ToolStripLabel)field.GetValue(form);
            if (label != null && langtable.ContainsKey(label.Name.ToLower()))
            {
                string strText = (string)langtable[label.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    label.Font = SysInfos.DefaultFont;
                    label.Text = strText;
                }
            }
        }

        private static void SetToolStripMenuItem(FieldInfo field, object form, Hashtable langtable)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)field.GetValue(form);
            if (item != null && langtable.ContainsKey(item.Name.ToLower()))
            {
                string strText = (string)langtable[item.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    item.Font = SysInfos.DefaultFont;
                    item.Text = strText;
                }
            }
        }

        private static void SetDevNode(FieldInfo field, object form, Hashtable langtable)
        {
            DevComponents.AdvTree.Node node = (DevComponents.AdvTree.Node)field.GetValue(form);
            if (node != null && langtable.ContainsKey(node.Name.ToLower()))
            {
                string strText = (string)langtable[node.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    // The font goes on the owning tree control, not the node, so one translated
                    // node changes the font of the whole tree.
                    node.TreeControl.Font = SysInfos.DefaultFont;
                    node.Text = strText;
                }
            }
        }

        private static void SetDevBotton(FieldInfo field, object form, Hashtable langtable)
        {
            DevComponents.DotNetBar.ButtonX btnCtr = (DevComponents.DotNetBar.ButtonX)field.GetValue(form);
            if (btnCtr != null && langtable.ContainsKey(btnCtr.Name.ToLower()))
            {
                BaseControl(btnCtr, langtable);
            }
        }

        private static void SetDevLabel(FieldInfo field, object form, Hashtable langtable)
        {
            DevComponents.DotNetBar.LabelX label = (DevComponents.DotNetBar.LabelX)field.GetValue(form);
            if (label != null && langtable.ContainsKey(label.Name.ToLower()))
            {
                BaseControl(label, langtable);
            }
        }

        private static void SetDevPanel(FieldInfo field, object form, Hashtable langtable)
        {
            DevComponents.DotNetBar.PanelEx panel = (DevComponents.DotNetBar.PanelEx)field.GetValue(form);
            if (panel != null && langtable.ContainsKey(panel.Name.ToLower()))
            {
                BaseControl(panel, langtable);
            }
        }

        private static void SetDevGroupPanel(FieldInfo field, object form, Hashtable langtable)
        {
            DevComponents.DotNetBar.Controls.GroupPanel gPanel = (DevComponents.DotNetBar.Controls.GroupPanel)field.GetValue(form);
            if (gPanel != null && langtable.ContainsKey(gPanel.Name.ToLower()))
            {
                BaseControl(gPanel, langtable);
            }
        }

        private static void SetDevXtraGridGridColumn(FieldInfo field, object form, Hashtable langtable)
        {
            GridColumn grdColumn = (GridColumn)field.GetValue(form);
            if (grdColumn != null)
            {
                // Every XtraGrid column handled here becomes read-only, whether or not a caption
                // entry exists.
                grdColumn.OptionsColumn.ReadOnly = true;
                grdColumn.OptionsColumn.AllowEdit = false;

                //设置字体
                grdColumn.AppearanceHeader.Font = SysInfos.DefaultFont;
                grdColumn.AppearanceCell.Font = SysInfos.DefaultFont;

                if (langtable.ContainsKey(grdColumn.Name.ToLower()))
                {
                    string strText = (string)langtable[grdColumn.Name.ToLower()];
                    if (!String.IsNullOrEmpty(strText))
                    {
                        grdColumn.Caption = strText;
                    }
                }
            }
        }

        private static void SetDevXtraGridGridView(FieldInfo field, object form, Hashtable langtable)
        {
            GridView gridView = (GridView)field.GetValue(form);
            gridView.GridControl.Font = SysInfos.DefaultFont;
            gridView.OptionsView.ShowGroupPanel = false;
            if (gridView != null)
            {
                // The indicator starts 35 pixels wide. CustomDrawRowIndicator widens it once row
                // numbers get long.
                gridView.IndicatorWidth = 35;
                // Group panel text always falls back to the built-in Chinese prompt when the file
                // has no usable entry.
                if (String.IsNullOrEmpty(gridView.GroupPanelText))
                {
                    gridView.GroupPanelText = "请拖动需要分组的列到这里";
                }

                if (langtable.ContainsKey(gridView.Name.ToLower()))
                {
                    string strText = (string)langtable[gridView.Name.ToLower()];
                    if (!String.IsNullOrEmpty(strText))
                    {
                        gridView.GroupPanelText = strText;
                    }
                    else
                    {
                        gridView.GroupPanelText = "请拖动需要分组的列到这里";
                    }
                }
                else
                {
                    gridView.GroupPanelText = "请拖动需要分组的列到这里";
                }

                // SkinOption 2 uses the DevExpress skin renderer. Every other value uses the
                // Office2003 paint style.
                if (SkinParameters.SkinOption == 2)
                {
                    gridView.PaintStyleName = "Skin";
                    gridView.GridControl.LookAndFeel.SkinName = "DevExpress Style";
                    gridView.GridControl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
                }
                else
                {
                    gridView.PaintStyleName = "Office2003";
                }

                gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
                gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
                gridView.OptionsBehavior.Editable = false;

                //只允许选择一行
                gridView.OptionsSelection.MultiSelect = false;
                gridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;

                // The handler is added each time this runs. Localizing the same form twice
                // attaches it twice.
                gridView.CustomDrawRowIndicator += CustomDrawRowIndicator;

                // The first row is selected only when data already exists at localization time.
                if (gridView.RowCount > 0)
                {
                    gridView.SelectRow(0);
                }
                gridView.RefreshData();
            }
        }

        /// <summary>
        /// GridView Rigth-button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void GridMenuShowAddInChinese(object sender, GridMenuEventArgs e)
        {
            if (e != null)
            {
                if (e.Menu != null)
                {
                    if (e.MenuType == GridMenuType.Column)
                    {
                        //parameters value
                        if ((e.HitInfo.InGroupPanel) || (e.HitInfo.InFilterPanel))
                        {
                            e.Allow = false;
                            return;
                        }
                    }
                }

                // English or an unset language keeps the grid's built-in captions. Note that this
                // uses m_lang directly, not the Lang property, so it does not trigger loading.
                if ((String.IsNullOrEmpty(m_lang)) || (m_lang.ToLower() == "en"))
                {
                    return;
                }


                if ((e.Menu != null) && (e.Menu.Items.Count > 0))
                {


                    if ((e.MenuType == GridMenuType.Column) && (e.HitInfo.Column != null))
                    {
                        for (int i = 0; i < e.Menu.Items.Count; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "降序排列");
                                    break;
                                case 1:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "升序排列");
                                    break;
                                case 2:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "清除排序");
                                    break;
                                case 3:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "按此列分组");
                                    break;
                                case 4:
                                    if (e.Menu.View.OptionsView.ShowGroupPanel)
                                    {
                                        e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "隐藏分组面板");
                                    }
                                    else
                                    {
                                        e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "显示分组面板");
                                    }
                                    break;
                                case 5:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "移除此列");
                                    break;
                                case 6:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "选择列");
                                    break;
                                case 7:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "列宽自动调整");
                                    break;
                                case 8:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "列宽自动调整（所有）");
                                    break;
                                case 9:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "过滤设置");
                                    e.Menu.Items[i].Visible = false;
                                    break;
                                case 10:
                                    // The find-panel and auto-filter items are hidden whether they
                                    // show or hide; the caption is only chosen so a translation
                                    // entry exists for both states.
                                    if (e.Menu.Items[i].Caption.Trim().ToLower().IndexOf("show") >= 0)
                                    {
                                        e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "显示查找面板");
                                        e.Menu.Items[i].Visible = false;
                                    }
                                    else
                                    {
                                        e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "隐藏查找面板");
                                        e.Menu.Items[i].Visible = false;
                                    }
                                    break;
                                case 11:
                                    if (e.Menu.Items[i].Caption.Trim().ToLower().IndexOf("show") >= 0)
                                    {
                                        e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "显示自动过滤行");
                                        e.Menu.Items[i].Visible = false;
                                    }
                                    else
                                    {
                                        e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "隐藏自动过滤行");
                                        e.Menu.Items[i].Visible = false;
                                    }
                                    break;
                                default:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, e.Menu.Items[i].Caption);
                                    e.Menu.Items[i].Visible = false;
                                    break;
                            }
                        }
                    }
                    else if (e.MenuType == GridMenuType.Group)
                    {
                        for (int i = 0; i < e.Menu.Items.Count; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "全部展开");
                                    break;
                                case 1:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "全部折叠");
                                    break;
                                case 2:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "清除分组");
                                    break;
                                case 3:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "隐藏面板");
                                    break;
                                default:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, e.Menu.Items[i].Caption);
                                    e.Menu.Items[i].Visible = false;
                                    break;
                            }
                        }
                    }
                    else if (e.MenuType == GridMenuType.Summary)
                    {
                        for (int i = 0; i < e.Menu.Items.Count; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "和");
                                    break;
                                case 1:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "最小值");
                                    break;
                                case 2:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "最大值");
                                    break;
                                case 3:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "数量");
                                    break;
                                case 4:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "平均值");
                                    break;
                                case 5:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, "无");
                                    break;
                                default:
                                    e.Menu.Items[i].Caption = ShowMsgInfos.GetInfo(e.Menu.Items[i].Caption, e.Menu.Items[i].Caption);
                                    e.Menu.Items[i].Visible = false;
                                    break;
                            }
                        }
                    }
                }
            }
        }

        private static void SetDataGridViewTextBoxColumn(FieldInfo field, object form, Hashtable langtable)
        {
            System.Windows.Forms.DataGridViewTextBoxColumn textColumn = (System.Windows.Forms.DataGridViewTextBoxColumn)field.GetValue(form);
            if (textColumn != null && langtable.ContainsKey(textColumn.Name.ToLower()))
            {
                string strText = (string)langtable[textColumn.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    textColumn.HeaderText = strText;
                }
            }
        }

        private static void SetDataGridViewCheckBoxColumn(FieldInfo field, object form, Hashtable langtable)
        {
            DataGridViewCheckBoxColumn checkColumn = (DataGridViewCheckBoxColumn)field.GetValue(form);
            if (checkColumn != null && langtable.ContainsKey(checkColumn.Name.ToLower()))
            {
                string strText = (string)langtable[checkColumn.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    checkColumn.HeaderText = strText;
                }
            }
        }

        /// <summary>
        /// fill Controls Text or ToolTIp
        /// </summary>
        /// <param name="form"></param>
        /// <param name="langtable"></param>
        public static void FillProps(object form, Hashtable langtable)
        {
            int i;

            //获取成员属性
            FieldInfo[] fis = form.GetType().GetFields(BindingFlags.Instance |
                                   BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                //遍历成员属性，判处是否是指定类型的
                for (i = 0; i < fis.Length; i++)
                {
                    Application.DoEvents();

                    // Types are compared for exact equality, not with IsAssignableFrom. A field
                    // declared as a subclass (for example a custom Label) matches none of the
                    // branches and is skipped.
                    if (typeof(Label) == fis[i].FieldType)
                    {
                        SetLable(fis[i], form, langtable);
                    }
                    else if (typeof(Button) == fis[i].FieldType)
                    {
                        SetBotton(fis[i], form, langtable);
                    }
                    else if (typeof(ToolStripItem) == fis[i].FieldType)
                    {
                        SetToolStripItem(fis[i], form, langtable);
                    }
                    else if (typeof(ToolStripLabel) == fis[i].FieldType)
                    {
                        SetToolStripLable(fis[i], form, langtable);
                    }
                    else if (typeof(ToolStripMenuItem) == fis[i].FieldType)
                    {
                        SetToolStripMenuItem(fis[i], form, langtable);
                    }
                    else if (typeof(DevComponents.AdvTree.Node) == fis[i].FieldType)
                    {
                        SetDevNode(fis[i], form, langtable);
                    }
                    else if (typeof(DevComponents.DotNetBar.ButtonX) == fis[i].FieldType)
                    {
                        SetDevBotton(fis[i], form, langtable);
                    }
                    else if (typeof(DevComponents.DotNetBar.LabelX) == fis[i].FieldType)
                    {
                        SetDevLabel(fis[i], form, langtable);
                    }
                    else if (typeof(GroupPanel) == fis[i].FieldType)
                    {
                        SetDevGroupPanel(fis[i], form, langtable);
                    }
                    else if (typeof(PanelEx) == fis[i].FieldType)
                    {
                        SetDevPanel(fis[i], form, langtable);
                    }
                    else if (typeof(GridColumn) == fis[i].FieldType)
                    {
                        SetDevXtraGridGridColumn(fis[i], form, langtable);
                    }
                    else if (typeof(DataGridViewTextBoxColumn) == fis[i].FieldType)
                    {
                        SetDataGridViewTextBoxColumn(fis[i], form, langtable);
                    }
                    else if (typeof(DataGridViewCheckBoxColumn) == fis[i].FieldType)
                    {
                        SetDataGridViewCheckBoxColumn(fis[i], form, langtable);
                    }
                    else if (typeof(GridView) == fis[i].FieldType)
                    {
                        SetDevXtraGridGridView(fis[i], form, langtable);
                    }
                    else if (typeof(ToolStripButton) == fis[i].FieldType)
                    {
                        SetToolStripButton(fis[i], form, langtable);
                    }
                    else if (typeof(ToolStripDropDownButton) == fis[i].FieldType)
                    {
                        SetToolStripDropDownButton(fis[i], form, langtable);
                    }
                    else if (typeof(CheckBox) == fis[i].FieldType)
                    {
                        SetCheckBox(fis[i], form, langtable);
                    }
                    else if (typeof(RadioButton) == fis[i].FieldType)
                    {
                        SetRadioButton(fis[i], form, langtable);
                    }
                    else if (typeof(ColumnHeader) == fis[i].FieldType)
                    {
                        SetColumnHeader(fis[i], form, langtable);
                    }
                    else if (typeof(CheckBoxX) == fis[i].FieldType)
                    {
                        SetCheckBoxX(fis[i], form, langtable);
                    }
                    else if (typeof(GroupBox) == fis[i].FieldType)
                    {
                        SetGroupBox(fis[i], form, langtable);
                    }
                    else if (typeof(TabPage) == fis[i].FieldType)
                    {
                        SetTabPage(fis[i], form, langtable);
                    }
                    else if (typeof(TreeView) == fis[i].FieldType)
                    {
                        SetTreeView(fis[i], form, langtable);
                    }
                    else if (typeof(LinkLabel) == fis[i].FieldType)
                    {
                        SetLinkLabel(fis[i], form, langtable);
                    }
                    else if (typeof(DevComponents.DotNetBar.TabItem) == fis[i].FieldType)
                    {
                        SetTabItem(fis[i], form, langtable);
                    }
                    else if (typeof(ToolStripStatusLabel) == fis[i].FieldType)
                    {
                        SetToolStripStatusLabel(fis[i], form, langtable);
                    }
                    else if (typeof(ComboBox) == fis[i].FieldType)
                    {
                        // Every ComboBox field is forced to drop-down-list style, so the user can
                        // only pick existing items and cannot type text.
                        ComboBox cb = (ComboBox)fis[i].GetValue(form);
                        if (cb != null)
                        {
                            cb.DropDownStyle = ComboBoxStyle.DropDownList;
                            cb.Font = SysInfos.DefaultFont;
                        }
                    }
                    else if (typeof(DataGridViewComboBoxColumn) == fis[i].FieldType)
                    {
                        SetDataGridViewComboBoxColumn(fis[i], form, langtable);
                    }
                    else if (typeof(GridBand) == fis[i].FieldType)
                    {
                        SetDevXtraViewsBandedGridGridBand(fis[i], form, langtable);
                    }
                    else if (typeof(BandedGridColumn) == fis[i].FieldType)
                    {
                        SetDevXtraViewsBandedGridBandedGridColumn(fis[i], form, langtable);
                    }
                    else if (typeof(DevExpress.XtraTab.XtraTabControl) == fis[i].FieldType)
                    {
                        LocalizeXtraTabControl(fis[i], form, langtable);
                    }
                    else if (typeof(DevComponents.DotNetBar.TabControl) == fis[i].FieldType)
                    {
                        LocalizeDotNetBarTabControl(fis[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.TextBox) == fis[i].FieldType)
                    {
                        LocalizeWinFormTextBox(fis[i], form, langtable);
                    }
                    else if (typeof(DevExpress.XtraEditors.DateEdit) == fis[i].FieldType)
                    {
                        localizeXtraDateEdit(fis[i], form, langtable);
                    }
                    else if (typeof(DevExpress.XtraNavBar.NavBarGroup) == fis[i].FieldType)
                    {
                        localizeXtraNavBarGroup(fis[i], form, langtable);
                    }
                    else if (typeof(DevExpress.XtraNavBar.NavBarItem) == fis[i].FieldType)
                    {
                        localizeXtraNavBarItem(fis[i], form, langtable);
                    }
                    else if (typeof(DevComponents.DotNetBar.Controls.ListViewEx) == fis[i].FieldType)
                    {
                        DevComponents.DotNetBar.Controls.ListViewEx lvList = fis[i].GetValue(form) as DevComponents.DotNetBar.Controls.ListViewEx;
                        // A null ListViewEx field returns from FillProps entirely, so fields after
                        // it are not processed in this pass.
                        if (form == null || langtable == null || lvList == null)
                            return;

                        lvList.Font = SysInfos.DefaultFont;
                        foreach (ColumnHeader ch in lvList.Columns)
                        {
                            if (langtable.ContainsKey(ch.Name.ToLower()))
                            {
                                string strText = (string)langtable[ch.Name.ToLower()];
                                if (!String.IsNullOrEmpty(strText))
                                {
                                    ch.Text = strText;
                                }
                            }
                        }
                    }
                    else if (typeof(ControlBoxItem) == fis[i].FieldType)
                    {
                        localizeControlBoxItem(fis[i], form, langtable);
                    }
                    else if (typeof(DevExpress.XtraWizard.WizardControl) == fis[i].FieldType)
                    {
                        DevExpress.XtraWizard.WizardControl wizardPage = fis[i].GetValue(form) as DevExpress.XtraWizard.WizardControl;

                        // A null wizard control also returns from the whole loop, not just this
                        // branch.
                        if (wizardPage == null)
                            return;

                        wizardPage.Appearance.Page.Font = SysInfos.DefaultFont;
                        wizardPage.Appearance.ExteriorPage.Font = SysInfos.DefaultFont;

                        Font newFont = new Font(SysInfos.DefaultFont.FontFamily, SysInfos.DefaultFont.Size, SysInfos.DefaultFont.Style | FontStyle.Bold, SysInfos.DefaultFont.Unit, SysInfos.DefaultFont.GdiCharSet, SysInfos.DefaultFont.GdiVerticalFont);
                        wizardPage.Appearance.PageTitle.Font = newFont;
                        wizardPage.Appearance.ExteriorPageTitle.Font = newFont;

                        // Wizard button texts use fixed keys ("wizardfinishtext" and so on) shared
                        // by every wizard on the form, not names built from the control name.
                        if (langtable.ContainsKey("WizardFinishText".ToLower()))
                        {
                            string strText = (string)langtable["WizardFinishText".ToLower()];
                            if (!String.IsNullOrEmpty(strText))
                            {
                                wizardPage.FinishText = strText;
                            }
                        }
                        if (langtable.ContainsKey("WizardCancelText".ToLower()))
                        {
                            string strText = (string)langtable["WizardCancelText".ToLower()];
                            if (!String.IsNullOrEmpty(strText))
                            {
                                wizardPage.CancelText = strText;
                            }
                        }
                        if (langtable.ContainsKey("WizardNextText".ToLower()))
                        {
                            string strText = (string)langtable["WizardNextText".ToLower()];
                            if (!String.IsNullOrEmpty(strText))
                            {
                                wizardPage.NextText = strText;
                            }
                        }
                        if (langtable.ContainsKey("WizardPreviousText".ToLower()))
                        {
                            string strText = (string)langtable["WizardPreviousText".ToLower()];
                            if (!String.IsNullOrEmpty(strText))
                            {
                                wizardPage.PreviousText = strText;
                            }
                        }
                    }
                    else if (typeof(DevExpress.XtraWizard.WizardPage) == fis[i].FieldType)
                    {
                        DevExpress.XtraWizard.WizardPage wizardPg = fis[i].GetValue(form) as DevExpress.XtraWizard.WizardPage;
                        if (wizardPg != null)
                        {
                            // Wizard page entries combine the page name with a property suffix,
                            // for example page "wpStart" gives key "wpstarttext" and
                            // "wpstartdescriptiontext". OutInfos writes the same compound names.
                            string strName = String.Format("{0}{1}", wizardPg.Name, "Text").ToLower();
                            if (langtable.ContainsKey(strName))
                            {
                                string strText = (string)langtable[strName];
                                if (!String.IsNullOrEmpty(strText))
                                {
                                    wizardPg.Text = strText;
                                }
                            }

                            strName = String.Format("{0}{1}", wizardPg.Name, "DescriptionText").ToLower();
                            if (langtable.ContainsKey(strName))
                            {
                                string strText = (string)langtable[strName];
                                if (!String.IsNullOrEmpty(strText))
                                {
                                    wizardPg.DescriptionText = strText;
                                }
                            }
                        }
                    }
                    else if (typeof(DevExpress.XtraWizard.WelcomeWizardPage) == fis[i].FieldType)
                    {
                        DevExpress.XtraWizard.WelcomeWizardPage welcomePg = fis[i].GetValue(form) as DevExpress.XtraWizard.WelcomeWizardPage;
                        if (welcomePg != null)
                        {
                            string strName = String.Format("{0}{1}", welcomePg.Name, "Text").ToLower();
                            if (langtable.ContainsKey(strName))
                            {
                                string strText = (string)langtable[strName];
                                if (!String.IsNullOrEmpty(strText))
                                {
                                    welcomePg.Text = strText;
                                }
                            }

                            strName = String.Format("{0}{1}", welcomePg.Name, "ProceedText").ToLower();
                            if (langtable.ContainsKey(strName))
                            {
                                string strText = (string)langtable[strName];
                                if (!String.IsNullOrEmpty(strText))
                                {
                                    welcomePg.ProceedText = strText;
                                }
                            }

                            strName = String.Format("{0}{1}", welcomePg.Name, "IntroductionText").ToLower();
                            if (langtable.ContainsKey(strName))
                            {
                                string strText = (string)langtable[strName];
                                if (!String.IsNullOrEmpty(strText))
                                {
                                    welcomePg.IntroductionText = strText;
                                }
                            }
                        }
                    }
                    else if (typeof(DevExpress.XtraWizard.CompletionWizardPage) == fis[i].FieldType)
                    {
                        DevExpress.XtraWizard.CompletionWizardPage completionPg = fis[i].GetValue(form) as DevExpress.XtraWizard.CompletionWizardPage;
                        if (completionPg != null)
                        {
                            string strName = String.Format("{0}{1}", completionPg.Name, "Text").ToLower();
                            if (langtable.ContainsKey(strName))
                            {
                                string strText = (string)langtable[strName];
                                if (!String.IsNullOrEmpty(strText))
                                {
                                    completionPg.Text = strText;
                                }
                            }

                            strName = String.Format("{0}{1}", completionPg.Name, "ProceedText").ToLower();
                            if (langtable.ContainsKey(strName))
                            {
                                string strText = (string)langtable[strName];
                                if (!String.IsNullOrEmpty(strText))
                                {
                                    completionPg.ProceedText = strText;
                                }
                            }

                            strName = String.Format("{0}{1}", completionPg.Name, "FinishText").ToLower();
                            if (langtable.ContainsKey(strName))
                            {
                                string strText = (string)langtable[strName];
                                if (!String.IsNullOrEmpty(strText))
                                {
                                    completionPg.FinishText = strText;
                                }
                            }
                        }
                    }
                    else if (typeof(DateTimePickerX2) == fis[i].FieldType)
                    {
                        // This sets the calendar mode from the global setting; no captions are
                        // read for this type.
                        DateTimePickerX2 dtpx = fis[i].GetValue(form) as DateTimePickerX2;
                        dtpx.CalendarMode = GlobalVaribles.CalendarMode;
                        continue;
                    }
                    else if (typeof(DataGridViewX) == fis[i].FieldType)
                    {
                        LocalizeDataGridViewX(fis[i], form, langtable);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception stops the remaining fields, and it is only written to the console.
                Console.WriteLine(e.ToString());
            }
        }

        private static void LocalizeDataGridViewX(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            DevComponents.DotNetBar.Controls.DataGridViewX retValue = fieldInfo.GetValue(form) as DevComponents.DotNetBar.Controls.DataGridViewX;
            if (form == null || langtable == null || retValue == null)
                return;

            retValue.Font = SysInfos.DefaultFont;
        }

        private static void localizeXtraDateEdit(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            DevExpress.XtraEditors.DateEdit datedit = fieldInfo.GetValue(form) as DevExpress.XtraEditors.DateEdit;

            if (form == null || langtable == null || datedit == null)
                return;

            datedit.Font = SysInfos.DefaultFont;
        }

        private static void localizeXtraNavBarGroup(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            NavBarGroup value = (NavBarGroup)fieldInfo.GetValue(form);
            if (form == null || langtable == null || value == null)
                return;

            // Indexing a Hashtable with a missing key returns null, so a group with no entry keeps
            // its caption. The font is set either way.
            string strValue = (string)langtable[value.Name.ToLower()];
            if (strValue != null && strValue != "")
            {
                value.Caption = strValue;
            }
            value.Appearance.Font = SysInfos.DefaultFont;
        }

        private static void localizeXtraNavBarItem(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            NavBarItem value = (NavBarItem)fieldInfo.GetValue(form);
            if (form == null || langtable == null || value == null)
                return;


            string strValue = (string)langtable[value.Name.ToLower()];
            if (strValue != null && strValue != "")
            {
                value.Caption = strValue;
            }
            value.Appearance.Font = SysInfos.DefaultFont;
        }

        private static void localizeControlBoxItem(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            ControlBoxItem value = (ControlBoxItem)fieldInfo.GetValue(form);
            if (form == null || langtable == null || value == null)
                return;


            string strValue = (string)langtable[value.Name.ToLower()];
            if (strValue != null && strValue != "")
            {
                value.Caption = strValue;
            }
            value.Font = SysInfos.DefaultFont;
        }

        private static void LocalizeWinFormTextBox(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            System.Windows.Forms.TextBox txtBox = fieldInfo.GetValue(form) as System.Windows.Forms.TextBox;

            if (form == null || langtable == null || txtBox == null)
                return;

            txtBox.Font = SysInfos.DefaultFont;
        }

        private static void LocalizeDotNetBarTabControl(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            DevComponents.DotNetBar.TabControl tabCtrl = fieldInfo.GetValue(form) as DevComponents.DotNetBar.TabControl;

            if (form == null || langtable == null || tabCtrl == null)
                return;

            tabCtrl.Font = SysInfos.DefaultFont;
            tabCtrl.SelectedTabFont = SysInfos.DefaultFont;
        }

        private static void LocalizeXtraTabControl(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            DevExpress.XtraTab.XtraTabControl tabCtrl = fieldInfo.GetValue(form) as DevExpress.XtraTab.XtraTabControl;

            if (form == null || langtable == null || tabCtrl == null)
                return;

            tabCtrl.Font = SysInfos.DefaultFont;

            DevExpress.XtraTab.XtraTabPage tabPg = null;
            for (int i = 0; i < tabCtrl.TabPages.Count; i++)
            {
                tabPg = tabCtrl.TabPages[i];
                
                // Header
                tabPg.Appearance.Header.Font = SysInfos.DefaultFont;

                // Unlike the other setters, a present but empty entry replaces the tab text with
                // an empty string here.
                if (langtable.Contains(tabPg.Name.ToLower()))
                    tabPg.Text = (string)langtable[tabPg.Name.ToLower()];
            }
        }

        private static void SetDataGridViewComboBoxColumn(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            DataGridViewComboBoxColumn grdViewComboBoxColumn = (DataGridViewComboBoxColumn)fieldInfo.GetValue(form);
            if (grdViewComboBoxColumn != null && langtable.ContainsKey(grdViewComboBoxColumn.Name.ToLower()))
            {
                string strText = (string)langtable[grdViewComboBoxColumn.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    grdViewComboBoxColumn.HeaderText = strText;
                }
            }
        }

        private static void SetToolStripStatusLabel(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            ToolStripStatusLabel tssLabel = (ToolStripStatusLabel)fieldInfo.GetValue(form);
            if (tssLabel != null && langtable.ContainsKey(tssLabel.Name.ToLower()))
            {
                string strText = (string)langtable[tssLabel.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    tssLabel.Font = SysInfos.DefaultFont;
                    tssLabel.Text = strText;
                }
            }
        }

        private static void SetTabItem(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            DevComponents.DotNetBar.TabItem tabItem = (DevComponents.DotNetBar.TabItem)fieldInfo.GetValue(form);
            if (tabItem != null && langtable.ContainsKey(tabItem.Name.ToLower()))
            {
                string strText = (string)langtable[tabItem.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    // The font is set on the tab item's parent control, so every tab in that strip
                    // shares it.
                    tabItem.Parent.Font = SysInfos.DefaultFont;
                    tabItem.Text = strText;
                }
            }
        }

        private static void SetLinkLabel(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            LinkLabel label = (LinkLabel)fieldInfo.GetValue(form);
            if (label != null && langtable.ContainsKey(label.Name.ToLower()))
            {
                string strText = (string)langtable[label.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    label.Font = SysInfos.DefaultFont;
                    label.Text = strText;
                }
            }

        }

        private static void SetGroupBox(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            GroupBox grpBox = (GroupBox)fieldInfo.GetValue(form);
            if (grpBox != null && langtable.ContainsKey(grpBox.Name.ToLower()))
            {
                string strText = (string)langtable[grpBox.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    grpBox.Font = SysInfos.DefaultFont;
                    grpBox.Text = strText;
                }
            }
        }

        private static void SetTabPage(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            TabPage tabPg = (TabPage)fieldInfo.GetValue(form);
            if (tabPg != null && langtable.ContainsKey(tabPg.Name.ToLower()))
            {
                string strText = (string)langtable[tabPg.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    tabPg.Font = SysInfos.DefaultFont;
                    tabPg.Text = strText;
                }
            }
        }

        private static void SetTreeView(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            TreeView treeView = (TreeView)fieldInfo.GetValue(form);
            if (treeView != null)
            {
                treeView.Font = SysInfos.DefaultFont;
                foreach (TreeNode tNode in treeView.Nodes)
                {
                    // Only the top two levels of tree nodes are localized. Deeper nodes keep their
                    // text.
                    string strText = (string)langtable[tNode.Name.ToLower()];
                    if (!String.IsNullOrEmpty(strText))
                    {
                        tNode.Text = (string)langtable[tNode.Name.ToLower()];
                    }
                    foreach (TreeNode tNodeSub in tNode.Nodes)
                    {
                        strText = (string)langtable[tNodeSub.Name.ToLower()];
                        if (!String.IsNullOrEmpty(strText))
                        {
                            tNodeSub.Text = strText;
                        }
                    }
                }
            }
        }

        private static void SetCheckBoxX(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            CheckBoxX chkbox = (CheckBoxX)fieldInfo.GetValue(form);
            if (chkbox != null && langtable.ContainsKey(chkbox.Name.ToLower()))
            {
                string strText = (string)langtable[chkbox.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    chkbox.Font = SysInfos.DefaultFont;
                    chkbox.Text = strText;
                }
            }

        }

        private static void SetColumnHeader(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            ColumnHeader chtHeader = (ColumnHeader)fieldInfo.GetValue(form);
            if (chtHeader != null && langtable.ContainsKey(chtHeader.Name.ToLower()))
            {
                string strText = (string)langtable[chtHeader.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    chtHeader.Text = strText;
                }
            }
        }

        private static void SetRadioButton(FieldInfo field, object form, Hashtable langtable)
        {
            RadioButton btn = (RadioButton)field.GetValue(form);
            if (btn != null && langtable.ContainsKey(btn.Name.ToLower()))
            {
                string strText = (string)langtable[btn.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    btn.Font = SysInfos.DefaultFont;
                    btn.Text = strText;
                }
            }
        }

        private static void SetCheckBox(FieldInfo field, object form, Hashtable langtable)
        {
            CheckBox chkBox = (CheckBox)field.GetValue(form);
            if (chkBox != null && langtable.ContainsKey(chkBox.Name.ToLower()))
            {
                string strText = (string)langtable[chkBox.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    chkBox.Font = SysInfos.DefaultFont;
                    chkBox.Text = strText;
                }
            }

        }

        private static void SetToolStripDropDownButton(FieldInfo field, object form, Hashtable langtable)
        {
            ToolStripDropDownButton btn = (ToolStripDropDownButton)field.GetValue(form);
            if (btn != null && langtable.ContainsKey(btn.Name.ToLower()))
            {
                string strText = (string)langtable[btn.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    btn.Font = SysInfos.DefaultFont;
                    btn.Text = strText;
                }
            }
        }

        private static void SetToolStripButton(FieldInfo field, object form, Hashtable langtable)
        {
            ToolStripButton btn = (ToolStripButton)field.GetValue(form);
            if (btn != null && langtable.ContainsKey(btn.Name.ToLower()))
            {
                string strText = (string)langtable[btn.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    btn.Font = SysInfos.DefaultFont;
                    btn.Text = strText;
                }
            }
        }

        private static void SetDevXtraViewsBandedGridGridBand(FieldInfo field, object form, Hashtable langtable)
        {
            GridBand gridBnd = (GridBand)field.GetValue(form);
            if (gridBnd != null && langtable.ContainsKey(gridBnd.Name.ToLower()))
            {
                string strText = (string)langtable[gridBnd.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    gridBnd.AppearanceHeader.Font = SysInfos.DefaultFont;
                    gridBnd.Caption = strText;
                }
            }
        }

        private static void SetDevXtraViewsBandedGridBandedGridColumn(FieldInfo field, object form, Hashtable langtable)
        {
            BandedGridColumn grdColumn = (BandedGridColumn)field.GetValue(form);
            if (grdColumn != null && langtable.ContainsKey(grdColumn.Name.ToLower()))
            {
                string strText = (string)langtable[grdColumn.Name.ToLower()];
                if (!String.IsNullOrEmpty(strText))
                {
                    //设置字体
                    grdColumn.AppearanceHeader.Font = SysInfos.DefaultFont;
                    grdColumn.AppearanceCell.Font = SysInfos.DefaultFont;

                    grdColumn.Caption = strText;
                }
            }
        }

        /// <summary>
        /// Create a ClildNode from a Parent Node
        /// <param name="nodeName">the Node Name</param>
        /// <returns><see cref="XmlNode"/></returns>
        /// </summary>
        public static XmlNode GetRootNode(string nodeName)
        {
            // This goes through Lang for the same lazy-load side effect as ReadResource.
            if (root == null)
            {
                string s = Lang;
            }
            if (root != null)
            {
                // Returns an existing child element of the root, creating an empty one when it is
                // missing. The change stays in memory until Save is called.
                XmlNode n = root.SelectSingleNode(nodeName);
                if (n == null)
                {
                    n = doc.CreateNode(XmlNodeType.Element, nodeName, "");
                    root.AppendChild(n);
                }
                return n;
            }

            return null;
        }

        public static XmlNode GetComboxNode(XmlNode node, string nodeName)
        {
            XmlNodeList nl = node.ChildNodes;
            if (nl != null && nl.Count != 0)
            {
                for (int i = 0; i < nl.Count; i++)
                {
                    if (nl[i].Name.ToLower() == "combobox")
                    {
                        if (nl[i].Attributes != null && nl[i].Attributes.Count > 0)
                        {
                            // Combo sections are matched on their first attribute, ignoring case.
                            // A missing section is created with a name attribute, so callers
                            // always get a node back.
                            if (nl[i].Attributes[0].Value.ToLower() == nodeName.ToLower())
                            {
                                return nl[i];
                            }
                        }
                    }
                }
            }
            XmlNode nd = doc.CreateNode(XmlNodeType.Element, "ComboBox", "");
            node.AppendChild(nd);
            XmlAttribute att = doc.CreateAttribute("name");
            att.Value = nodeName;
            nd.Attributes.Append(att);
            return nd;
        }

        /// <summary>
        /// Same find-or-create rule as GetComboxNode, but for Type children of a combo section.
        /// </summary>
        public static XmlNode GetComboxTypeNode(XmlNode node, string nodeName)
        {
            XmlNodeList nl = node.ChildNodes;
            if (nl != null && nl.Count != 0)
            {
                for (int i = 0; i < nl.Count; i++)
                {
                    if (nl[i].Name.ToLower() == "type")
                    {
                        if (nl[i].Attributes != null && nl[i].Attributes.Count > 0)
                        {
                            if (nl[i].Attributes[0].Value.ToLower() == nodeName.ToLower())
                            {
                                return nl[i];
                            }
                        }
                    }
                }
            }

            XmlNode nd = doc.CreateNode(XmlNodeType.Element, "Type", "");
            node.AppendChild(nd);
            XmlAttribute att = doc.CreateAttribute("name");
            att.Value = nodeName;
            nd.Attributes.Append(att);
            return nd;
        }

        /// <summary>
        /// 获取反潜类型
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, Dictionary<string, string>> GetAntiComboxInfoEx()
        {
            // The built-in list for the current language is loaded first. Values from the file
            // then overwrite matching keys and add new ones, and the merged result is written back
            // and saved. Entries in the file therefore win over the built-in text.
            if (m_antiTypeDic == null || m_antiTypeDic.Count == 0)
            {
                // This reads the language straight from the config, not from m_lang, so it follows
                // the stored setting even before the Lang getter has run.
                if (AppSite.Instance.GetNodeValueByName("Language") == "zh-CHS")
                {
                    LoadAntiComboxInfoChs();
                }
                else
                {
                    LoadAntiComboxInfoEn();
                }
                // GetComboxInfoEx is given the built-in dictionary and fills that same instance,
                // so m_antiTypeDic keeps its defaults plus the file's values.
                m_antiTypeDic = GetComboxInfoEx("AntiType", m_antiTypeDic);
                SetComboxInfo("AntiType", m_antiTypeDic);
                Save();
            }

            return m_antiTypeDic;
        }

        private static void LoadAntiComboxInfoEn()
        {
            m_antiTypeDic = new Dictionary<string, Dictionary<string, string>>();

            Dictionary<string, string> dic1 = new Dictionary<string, string>();
            dic1.Add("1", "Anti-Passback between readers of door 1");
            m_antiTypeDic.Add("1", dic1);

            dic1 = new Dictionary<string, string>();
            dic1.Add("1", "Anti-Passback between door 1 and door 2");
            m_antiTypeDic.Add("2", dic1);

            dic1 = new Dictionary<string, string>();
            dic1.Add("1", "Anti-Passback between readers of door 1");
            dic1.Add("2", "Anti-Passback between readers of door 2");
            dic1.Add("3", "Anti-Passback between Door1's readers, Anti-Passback between Door2's readers");
            dic1.Add("4", "Anti-Passback between door 1 and door 2");
            m_antiTypeDic.Add("3", dic1);

            dic1 = new Dictionary<string, string>();
            dic1.Add("1", "Door 1-Door 2 Anti-Passback");
            dic1.Add("2", "Door 3-Door 4 Anti-Passback");
            dic1.Add("3", "Door 1-2-Door 3-4 Anti-Passback");
            dic1.Add("4", "Door 1/2-Door 3/4 Anti-Passback");
            dic1.Add("5", "Door 1-Door 2/3 Anti-Passback");
            dic1.Add("6", "Door 1-Door 2/3/4 Anti-Passback");
            m_antiTypeDic.Add("4", dic1);

            dic1 = new Dictionary<string, string>();
            dic1.Add("1", "Door 1-Door 2 Anti-Passback");
            dic1.Add("2", "Door 3-Door 4 Anti-Passback");
            dic1.Add("3", "Door 1-2-Door 3-4 Anti-Passback");
            dic1.Add("4", "Door 1/2-Door 3/4 Anti-Passback");
            dic1.Add("5", "Door 1-Door 2/3 Anti-Passback");
            dic1.Add("6", "Door 1-Door 2/3/4 Anti-Passback");
            // From this key on, single-door options use 16, 32, 64 and 128, and combined options
            // use their sums. For example, 48 = 16 + 32 pairs the door 1 and door 2 texts, and 240
            // = 16 + 32 + 64 + 128 covers all four.
            dic1.Add("16", "Anti-Passback between readers of door 1");
            dic1.Add("32", "Anti-Passback between readers of door 2");
            dic1.Add("64", "Anti-Passback between readers of door 3");
            dic1.Add("128", "Anti-Passback between readers of door 4");
            dic1.Add("48", "Anti-Passback between readers of door 1,Anti-Passback between readers of door 2");
            dic1.Add("80", "Anti-Passback between readers of door 1,Anti-Passback between readers of door 3");
            dic1.Add("144", "Anti-Passback between readers of door 1,Anti-Passback between readers of door 4");
            dic1.Add("96", "Anti-Passback between readers of door 2,Anti-Passback between readers of door 3");
            dic1.Add("160", "Anti-Passback between readers of door 2,Anti-Passback between readers of door 4");
            dic1.Add("192", "Anti-Passback between readers of door 3,Anti-Passback between readers of door 4");
            dic1.Add("112", "Anti-Passback between readers of door 1,Anti-Passback between readers of door 2 and Anti-Passback between readers of door 3");
            dic1.Add("176", "Anti-Passback between readers of door 1,Anti-Passback between readers of door 2 and Anti-Passback between readers of door 4");
            dic1.Add("208", "Anti-Passback between readers of door 1,Anti-Passback between readers of door 3 and Anti-Passback between readers of door 4");
            dic1.Add("224", "Anti-Passback between readers of door 2,Anti-Passback between readers of door 3 and Anti-Passback between readers of door 4");
            dic1.Add("240", "Anti-Passback between readers of door 1,Anti-Passback between readers of door 2,Anti-Passback between readers of door 3 and Anti-Passback between readers of door 4");
            m_antiTypeDic.Add("5", dic1);

            dic1 = new Dictionary<string, string>();
            dic1.Add("0", "No anti-passback");
            dic1.Add("1", "Outgoing anti-passback");
            dic1.Add("2", "Incoming anti-passback");
            // The ampersand is already written as an entity. When SetComboxInfo stores it as an
            // attribute value, it is escaped again in the file.
            dic1.Add("3", "Out&amp;in anti-passback");
            dic1.Add("4", "Null and Save");
            m_antiTypeDic.Add("1000", dic1);

            // The second "1000" list is added only when that key is missing. Since it was added
            // just above, this never adds anything.
            dic1 = new Dictionary<string, string>();
            dic1.Add("0", "No anti-passback");
            dic1.Add("1", "Outgoing anti-passback");
            dic1.Add("2", "Incoming anti-passback");
            dic1.Add("3", "Out&amp;in anti-passback");
            dic1.Add("4", "Null and Save");
            if (!m_antiTypeDic.ContainsKey(1000.ToString()))
            {
                m_antiTypeDic.Add(1000.ToString(), dic1);
            }
        }

        private static void LoadAntiComboxInfoChs()
        {
            m_antiTypeDic = new Dictionary<string, Dictionary<string, string>>();

            Dictionary<string, string> dic1 = new Dictionary<string, string>();
            dic1.Add("1", "1号门读头间反潜");
            m_antiTypeDic.Add("1", dic1);

            dic1 = new Dictionary<string, string>();
            dic1.Add("1", "1,2号门间反潜");
            m_antiTypeDic.Add("2", dic1);

            dic1 = new Dictionary<string, string>();
            dic1.Add("1", "1号门读头间反潜");
            dic1.Add("2", "2号门读头间反潜");
            dic1.Add("3", "1号门读头间反潜,2号门读头间反潜");
            dic1.Add("4", "1,2号门间反潜");
            m_antiTypeDic.Add("3", dic1);

            dic1 = new Dictionary<string, string>();
            dic1.Add("1", "1-2门反潜");
            dic1.Add("2", "3-4门反潜");
            dic1.Add("3", "1-2门反潜和3-4门反潜");
            dic1.Add("4", "1/2-3/4门反潜");
            dic1.Add("5", "1-2/3门反潜");
            dic1.Add("6", "1-2/3/4门反潜");
            m_antiTypeDic.Add("4", dic1);

            dic1 = new Dictionary<string, string>();
            dic1.Add("1", "1-2门反潜");
            dic1.Add("2", "3-4门反潜");
            dic1.Add("3", "1-2门反潜和3-4门反潜");
            dic1.Add("4", "1/2-3/4门反潜");
            dic1.Add("5", "1-2/3门反潜");
            dic1.Add("6", "1-2/3/4门反潜");
            dic1.Add("16", "1号门读头间反潜");
            dic1.Add("32", "2号门读头间反潜");
            dic1.Add("64", "3号门读头间反潜");
            dic1.Add("128", "4号门读头间反潜");
            dic1.Add("48", "1号门读头间反潜,2号门读头间反潜");
            dic1.Add("80", "1号门读头间反潜,3号门读头间反潜");
            dic1.Add("144", "1号门读头间反潜,4号门读头间反潜");
            dic1.Add("96", "2号门读头间反潜,3号门读头间反潜");
            dic1.Add("160", "2号门读头间反潜,4号门读头间反潜");
            dic1.Add("192", "3号门读头间反潜,4号门读头间反潜");
            dic1.Add("112", "1号门读头间反潜,2号门读头间反潜和3号门读头间反潜");
            dic1.Add("176", "1号门读头间反潜,2号门读头间反潜和4号门读头间反潜");
            dic1.Add("208", "1号门读头间反潜,3号门读头间反潜和4号门读头间反潜");
            dic1.Add("224", "2号门读头间反潜,3号门读头间反潜和4号门读头间反潜");
            dic1.Add("240", "1号门读头间反潜,2号门读头间反潜,3号门读头间反潜和4号门读头间反潜");
            m_antiTypeDic.Add("5", dic1);

            // Type "6" exists only in the Chinese defaults. With another language it appears only
            // if the language file itself contains it.
            dic1 = new Dictionary<string, string>();
            dic1.Add("16", "1号门读头间反潜");
            dic1.Add("32", "2号门读头间反潜");
            dic1.Add("48", "1号门读头间反潜,2号门读头间反潜");
            dic1.Add("1", "1-2门反潜");
            m_antiTypeDic.Add("6", dic1);

            dic1 = new Dictionary<string, string>();
            dic1.Add("0", "不反潜");
            dic1.Add("1", "出反潜");
            dic1.Add("2", "入反潜");
            dic1.Add("3", "出入反潜");
            dic1.Add("4", "无且保存");
            m_antiTypeDic.Add("1000", dic1);

            dic1 = new Dictionary<string, string>();
            dic1.Add("0", "不反潜");
            dic1.Add("1", "出反潜");
            dic1.Add("2", "入反潜");
            dic1.Add("3", "出入反潜");
            dic1.Add("4", "无且保存");
            if (!m_antiTypeDic.ContainsKey(1000.ToString()))
            {
                m_antiTypeDic.Add(1000.ToString(), dic1);
            }
        }

        /// <summary>
        /// 获取互锁类型
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, Dictionary<string, string>> GetInterlockComboxInfo()
        {
            // The built-in interlock list is used only when the file has no InterlockType entries
            // at all; otherwise the file's list is used without merging. The default text is
            // Chinese for every language.
            if (m_interlockTypeDic == null || m_interlockTypeDic.Count == 0)
            {
                m_interlockTypeDic = GetComboxInfo("InterlockType");
                if (m_interlockTypeDic == null || m_interlockTypeDic.Count == 0)
                {
                    m_interlockTypeDic = new Dictionary<string, Dictionary<string, string>>();
                    Dictionary<string, string> dic1 = new Dictionary<string, string>();
                    dic1 = new Dictionary<string, string>();
                    dic1.Add("1", "1-2两门互锁");
                    m_interlockTypeDic.Add("2", dic1);

                    dic1 = new Dictionary<string, string>();
                    dic1.Add("1", "1-2两门互锁");
                    dic1.Add("2", "3-4两门互锁");
                    // Option keys are not in display order: 4 is the paired 1-2 and 3-4 interlock,
                    // while 3 and 5 are the three-door and four-door options.
                    dic1.Add("4", "1-2两门互锁和3-4两门互锁");
                    dic1.Add("3", "1-2-3三门互锁");
                    dic1.Add("5", "1-2-3-4四门互锁");
                    m_interlockTypeDic.Add("4", dic1);

                    SetComboxInfo("InterlockType", m_interlockTypeDic);
                    Save();
                }
            }

            return m_interlockTypeDic;
        }

        /// <summary>
        /// GetComboxInfo
        /// </summary>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static Dictionary<string, Dictionary<string, string>> GetComboxInfo(string nodeName)
        {
            // Type names and option keys are lower-cased, and the first occurrence wins. An option
            // needs at least two attributes; the first is the key and the second is the text.
            // Reading through GetComboxNode creates an empty section when none exists.
            Dictionary<string, Dictionary<string, string>> mlist = new Dictionary<string, Dictionary<string, string>>();
            XmlNode comnode = GetRootNode("ComboBoxs");
            if (comnode != null)
            {
                XmlNode cnode = GetComboxNode(comnode, nodeName);
                if (cnode != null)
                {
                    XmlNodeList xnl = cnode.ChildNodes;
                    if (xnl != null && xnl.Count != 0)
                    {
                        for (int i = 0; i < xnl.Count; i++)
                        {
                            if (xnl[i].Name.ToLower() == "type")
                            {
                                if ((xnl[i].Attributes != null && xnl[i].Attributes.Count > 0) && !mlist.ContainsKey(xnl[i].Attributes[0].Value.ToLower()))
                                {
                                    Dictionary<string, string> pairList = new Dictionary<string, string>();
                                    mlist.Add(xnl[i].Attributes[0].Value.ToLower(), pairList);

                                    XmlNodeList sxnl = xnl[i].ChildNodes;
                                    if (sxnl != null && sxnl.Count > 0)
                                    {
                                        for (int j = 0; j < sxnl.Count; j++)
                                        {
                                            if ((sxnl[j].Attributes != null && sxnl[j].Attributes.Count >= 2) && !pairList.ContainsKey(sxnl[j].Attributes[0].Value.ToLower()))
                                            {
                                                pairList.Add(sxnl[j].Attributes[0].Value.ToLower(), sxnl[j].Attributes[1].Value);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return mlist;
        }

        public static Dictionary<string, Dictionary<string, string>> GetComboxInfoEx(string nodeName, Dictionary<string, Dictionary<string, string>> mlist)
        {
            // A null input starts an empty dictionary. Unlike GetComboxInfo, a duplicate option
            // key here takes the later value from the file.
            mlist = mlist ?? new Dictionary<string, Dictionary<string, string>>();
            XmlNode comnode = GetRootNode("ComboBoxs");
            if (comnode != null)
            {
                XmlNode cnode = GetComboxNode(comnode, nodeName);
                if (cnode != null)
                {
                    XmlNodeList xnl = cnode.ChildNodes;
                    if (xnl != null && xnl.Count != 0)
                    {
                        for (int i = 0; i < xnl.Count; i++)
                        {
                            if (xnl[i].Name.ToLower() == "type")
                            {
                                if (xnl[i].Attributes != null && xnl[i].Attributes.Count > 0)
                                {
                                    if (mlist.ContainsKey(xnl[i].Attributes[0].Value.ToLower()))
                                    {
                                        Dictionary<string, string> pairList = mlist[xnl[i].Attributes[0].Value.ToLower()];

                                        XmlNodeList sxnl = xnl[i].ChildNodes;
                                        if (sxnl != null && sxnl.Count > 0)
                                        {
                                            for (int j = 0; j < sxnl.Count; j++)
                                            {
                                                if (sxnl[j].Attributes != null && sxnl[j].Attributes.Count >= 2)
                                                {
                                                    if (!pairList.ContainsKey(sxnl[j].Attributes[0].Value.ToLower()))
                                                    {
                                                        pairList.Add(sxnl[j].Attributes[0].Value.ToLower(), sxnl[j].Attributes[1].Value);
                                                    }
                                                    else
                                                    {
                                                        pairList[sxnl[j].Attributes[0].Value.ToLower()] = sxnl[j].Attributes[1].Value;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Dictionary<string, string> pairList = new Dictionary<string, string>();
                                        mlist.Add(xnl[i].Attributes[0].Value.ToLower(), pairList);

                                        XmlNodeList sxnl = xnl[i].ChildNodes;
                                        if (sxnl != null && sxnl.Count > 0)
                                        {
                                            for (int j = 0; j < sxnl.Count; j++)
                                            {
                                                if ((sxnl[j].Attributes != null && sxnl[j].Attributes.Count >= 2) && !pairList.ContainsKey(sxnl[j].Attributes[0].Value.ToLower()))
                                                {
                                                    pairList.Add(sxnl[j].Attributes[0].Value.ToLower(), sxnl[j].Attributes[1].Value);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return mlist;
        }

        /// <summary>
        /// The dictionary is written into the in-memory document only. Callers must call Save to
        /// persist it.
        /// </summary>
        public static void SetComboxInfo(string nodeName, Dictionary<string, Dictionary<string, string>> mlist)
        {
            XmlNode comnode = GetRootNode("ComboBoxs");
            if (comnode != null && mlist != null)
            {
                XmlNode cnode = GetComboxNode(comnode, nodeName);
                if (cnode != null)
                {
                    foreach (KeyValuePair<string, Dictionary<string, string>> p in mlist)
                    {
                        XmlNode tnode = GetComboxTypeNode(cnode, p.Key);
                        if (tnode != null)
                        {
                            foreach (KeyValuePair<string, string> p1 in p.Value)
                            {
                                SetAddNodeValue(p1.Key, p1.Value, tnode, false);
                            }
                        }
                    }
                }
            }
        }
#region Node methods

        /// <summary>
        /// With case-insensitive matching, both sides are upper-cased with XPath translate for
        /// ASCII letters only. Name values are pasted into the query, so an apostrophe in a name
        /// breaks it.
        /// </summary>
        public static void SetAddNodeValue(string nodeName, string nodeValue, XmlNode node, bool CaseSensitive = false)
        {
            if (node != null)
            {
                XmlNodeList xnl = node.ChildNodes;
                bool bflag = false;
                if (xnl != null && xnl.Count != 0)
                {
                    XmlNode existNode;
                    if (CaseSensitive)
                    {
                        existNode = node.SelectSingleNode("Add[@name='" + nodeName + "']");
                    }
                    else
                    {
                        existNode = node.SelectSingleNode("Add[translate(@name, 'abcdefghijklmnopqrstuvwxyz', 'ABCDEFGHIJKLMNOPQRSTUVWXYZ') = '" + nodeName.ToUpper() + "']");
                    }


                    if (existNode != null)
                    {
                        bflag = true;
                        // An existing Add entry must already have a value attribute; only its
                        // value is replaced.
                        existNode.Attributes["value"].Value = nodeValue;
                    }
                }


                if (!bflag)
                {
                    XmlNode nd = doc.CreateNode(XmlNodeType.Element, "Add", "");

                    XmlAttribute att = doc.CreateAttribute("name");
                    att.Value = nodeName;
                    nd.Attributes.Append(att);

                    att = doc.CreateAttribute("value");
                    att.Value = nodeValue;
                    nd.Attributes.Append(att);

                    node.AppendChild(nd);
                }
            }
        }

        /// <summary>
        /// Returns an empty string when the node, the entry or its value attribute is missing. Note
        /// that the default here is case-sensitive, the opposite of SetAddNodeValue.
        /// </summary>
        public static string GetAddNodeValueByName(string nodeName, XmlNode node, bool CaseSensitive = true)
        {
            string value = String.Empty;
            if (node != null)
            {
                XmlNodeList xnl = node.ChildNodes;
                if (xnl != null && xnl.Count != 0)
                {
                    XmlNode xn;
                    if (CaseSensitive)
                    {
                        xn = node.SelectSingleNode("Add[@name='" + nodeName + "']");
                    }
                    else
                    {
                        xn = node.SelectSingleNode("Add[translate(@name, 'abcdefghijklmnopqrstuvwxyz', 'ABCDEFGHIJKLMNOPQRSTUVWXYZ') = '" + nodeName.ToUpper() + "']");
                    }

                    if (xn != null && xn.Attributes["value"] != null)
                    {
                        value = xn.Attributes["value"].Value;
                    }
                }
            }
            return value;
        }

        #endregion

        /// <summary>
        /// Save the Configurated file
        /// </summary>
        public static void Save()
        {
            // The file name comes from m_lang, so this must run after the language is known. It
            // matches the path that Load used.
            doc.Save(Path.GetDirectoryName(Application.ExecutablePath) + "\\Languages\\emnetman_" + m_lang + ".xml");
        }

        #endregion

        #region OutInfos Mehtods
        /// <summary>
        /// Writes the current texts of the form and its fields into the language file and saves it.
        /// It also applies the skin selected by SkinParameters.SkinOption to each field as it goes.
        /// </summary>
        public static void OutInfos(object form, string formName)
        {
            if (!String.IsNullOrEmpty(formName))
            {
                XmlNode node = GetFromControlsNode(formName);
                if (node != null)
                {
                    //获取成员属性
                    FieldInfo[] fis = form.GetType().GetFields(BindingFlags.Instance |
                                           BindingFlags.Public | BindingFlags.NonPublic);
                    try
                    {
                        Form frm = form as Form;
                        if (frm != null)
                        {
                            // The form caption is stored under the form name itself, the same key
                            // LocaleForm uses to set frm.Text.
                            SetControlNodeValue(formName, frm.Text, node);
                        }

                        //遍历成员属性，判处是否是指定类型的
                        for (int i = 0; i < fis.Length; i++)
                        {
                            Application.DoEvents();

                            if (typeof(Label) == fis[i].FieldType)
                            {
                                OutLable(fis[i], form, node);
                            }
                            else if (typeof(Button) == fis[i].FieldType)
                            {
                                OutBotton(fis[i], form, node);
                            }
                            else if (typeof(ToolStripItem) == fis[i].FieldType)
                            {
                                OutToolStripItem(fis[i], form, node);
                            }
                            else if (typeof(ToolStripMenuItem) == fis[i].FieldType)
                            {
                                OutToolStripMenuItem(fis[i], form, node);
                            }
                            else if (typeof(ToolStripLabel) == fis[i].FieldType)
                            {
                                OutToolStripLabel(fis[i], form, node);
                            }
                            else if (typeof(DevComponents.AdvTree.Node) == fis[i].FieldType)
                            {
                                OutDevNode(fis[i], form, node);
                            }
                            else if (typeof(DevComponents.DotNetBar.ButtonX) == fis[i].FieldType)
                            {
                                OutDevBotton(fis[i], form, node);
                            }
                            else if (typeof(DevComponents.DotNetBar.LabelX) == fis[i].FieldType)
                            {
                                OutDevLabel(fis[i], form, node);
                            }
                            else if (typeof(GroupPanel) == fis[i].FieldType)
                            {
                                OutDevGroupPanel(fis[i], form, node);
                            }
                            else if (typeof(PanelEx) == fis[i].FieldType)
                            {
                                OutDevPanel(fis[i], form, node);
                            }
                            else if (typeof(GridColumn) == fis[i].FieldType)
                            {
                                OutDevXtraGridGridColumn(fis[i], form, node);
                            }
                            else if (typeof(DataGridViewTextBoxColumn) == fis[i].FieldType)
                            {
                                OutDataGridViewTextBoxColumn(fis[i], form, node);
                            }
                            else if (typeof(DataGridViewCheckBoxColumn) == fis[i].FieldType)
                            {
                                OutDataGridViewCheckBoxColumn(fis[i], form, node);
                            }
                            else if (typeof(GridView) == fis[i].FieldType)
                            {
                                OutDataGridViewGroupPanelText(fis[i], form, node);
                            }
                            else if (typeof(ToolStripButton) == fis[i].FieldType)
                            {
                                OutToolStripButton(fis[i], form, node);
                            }
                            else if (typeof(ToolStripDropDownButton) == fis[i].FieldType)
                            {
                                OutToolStripDropDownButton(fis[i], form, node);
                            }
                            else if (typeof(CheckBox) == fis[i].FieldType)
                            {
                                OutCheckBox(fis[i], form, node);
                            }
                            else if (typeof(CheckBoxX) == fis[i].FieldType)
                            {
                                OutCheckBoxX(fis[i], form, node);
                            }
                            else if (typeof(RadioButton) == fis[i].FieldType)
                            {
                                OutRadioButton(fis[i], form, node);
                            }
                            else if (typeof(ColumnHeader) == fis[i].FieldType)
                            {
                                OutColumnHeader(fis[i], form, node);
                            }
                            else if (typeof(GroupBox) == fis[i].FieldType)
                            {
                                OutGroupBox(fis[i], form, node);
                            }
                            else if (typeof(LinkLabel) == fis[i].FieldType)
                            {
                                OutLinkLabel(fis[i], form, node);
                            }
                            else if (typeof(DevComponents.DotNetBar.TabItem) == fis[i].FieldType)
                            {
                                OutTabItem(fis[i], form, node);
                            }
                            else if (typeof(ToolStripStatusLabel) == fis[i].FieldType)
                            {
                                OutToolStripStatusLabel(fis[i], form, node);
                            }
                            else if (typeof(DataGridViewComboBoxColumn) == fis[i].FieldType)
                            {
                                OutDataGridViewComboBoxColumn(fis[i], form, node);
                            }
                            else if (typeof(GridBand) == fis[i].FieldType)
                            {
                                OutDataXtraGridViewsBandedGridGridBand(fis[i], form, node);
                            }
                            else if (typeof(BandedGridColumn) == fis[i].FieldType)
                            {
                                OutDataXtraGridViewsBandedGridBandedGridColumn(fis[i], form, node);
                            }
                            else if (typeof(DevExpress.XtraTab.XtraTabControl) == fis[i].FieldType)
                            {
                                OutXtraTabControlLocalizedString(fis[i], form, node);
                            }
                            else if (typeof(DevExpress.XtraNavBar.NavBarGroup) == fis[i].FieldType)
                            {
                                OutXtraNavBarGroup(fis[i], form, node);
                            }
                            else if (typeof(DevExpress.XtraNavBar.NavBarItem) == fis[i].FieldType)
                            {
                                OutXtraNavBarItem(fis[i], form, node);
                            }
                            else if (typeof(ControlBoxItem) == fis[i].FieldType)
                            {
                                OutControlBoxItem(fis[i], form, node);
                            }
                            else if (typeof(DevExpress.XtraEditors.DateEdit) == fis[i].FieldType)
                            {
                                DevExpress.XtraEditors.DateEdit dt_test = fis[i].GetValue(form) as DevExpress.XtraEditors.DateEdit;
                                if (dt_test != null)
                                {
                                    // This DateEdit setup runs while exporting, not while
                                    // localizing. An empty value is filled with the current time.
                                    dt_test.Properties.ShowClear = false;
                                    dt_test.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
                                    if (dt_test.EditValue == null)
                                    {
                                        dt_test.EditValue = DateTime.Now;
                                    }
                                }
                            }
                            else if (typeof(DevComponents.DotNetBar.Controls.ListViewEx) == fis[i].FieldType)
                            {
                                DevComponents.DotNetBar.Controls.ListViewEx lvList = (DevComponents.DotNetBar.Controls.ListViewEx)fis[i].GetValue(form);
                                if (lvList != null)
                                {
                                    foreach (ColumnHeader ch in lvList.Columns)
                                    {
                                        SetControlNodeValue(ch.Name, ch.Text, node);
                                    }
                                }
                            }
                            else if (typeof(DevExpress.XtraWizard.WizardControl) == fis[i].FieldType)
                            {
                                DevExpress.XtraWizard.WizardControl wizardPage = fis[i].GetValue(form) as DevExpress.XtraWizard.WizardControl;
                                if (wizardPage != null)
                                {
                                    SetControlNodeValue("WizardFinishText", wizardPage.FinishText, node);
                                    SetControlNodeValue("WizardCancelText", wizardPage.CancelText, node);
                                    SetControlNodeValue("WizardNextText", wizardPage.NextText, node);
                                    SetControlNodeValue("WizardPreviousText", wizardPage.PreviousText, node);
                                }
                            }
                            else if (typeof(DevExpress.XtraWizard.WizardPage) == fis[i].FieldType)
                            {
                                DevExpress.XtraWizard.WizardPage wizardPg = fis[i].GetValue(form) as DevExpress.XtraWizard.WizardPage;
                                if (wizardPg != null)
                                {
                                    SetControlNodeValue(String.Format("{0}{1}", wizardPg.Name, "Text"), wizardPg.Text, node);

                                    SetControlNodeValue(String.Format("{0}{1}", wizardPg.Name, "DescriptionText"), wizardPg.DescriptionText, node);
                                }
                            }
                            else if (typeof(DevExpress.XtraWizard.WelcomeWizardPage) == fis[i].FieldType)
                            {
                                DevExpress.XtraWizard.WelcomeWizardPage welcomePg = fis[i].GetValue(form) as DevExpress.XtraWizard.WelcomeWizardPage;
                                if (welcomePg != null)
                                {
                                    SetControlNodeValue(String.Format("{0}{1}", welcomePg.Name, "Text"), welcomePg.Text, node);

                                    SetControlNodeValue(String.Format("{0}{1}", welcomePg.Name, "ProceedText"), welcomePg.ProceedText, node);

                                    SetControlNodeValue(String.Format("{0}{1}", welcomePg.Name, "IntroductionText"), welcomePg.IntroductionText, node);
                                }
                            }
                            else if (typeof(DevExpress.XtraWizard.CompletionWizardPage) == fis[i].FieldType)
                            {
                                DevExpress.XtraWizard.CompletionWizardPage completionPg = fis[i].GetValue(form) as DevExpress.XtraWizard.CompletionWizardPage;
                                if (completionPg != null)
                                {
                                    SetControlNodeValue(String.Format("{0}{1}", completionPg.Name, "Text"), completionPg.Text, node);

                                    SetControlNodeValue(String.Format("{0}{1}", completionPg.Name, "ProceedText"), completionPg.ProceedText, node);

                                    SetControlNodeValue(String.Format("{0}{1}", completionPg.Name, "FinishText"), completionPg.FinishText, node);
                                }
                            }


                            // Skinning runs for every field, including types with no export
                            // branch. Option 1 goes through ChangeSkin, which checks the real type
                            // of the control and not the declared field type.
                            switch (SkinParameters.SkinOption)
                            {
                                case 1:
                                    ChangeSkin(fis[i], form);
                                    break;
                                case 2:
                                    if (typeof(ButtonX) == fis[i].FieldType)
                                    {
                                        SetButtonXImage(fis[i].GetValue(form) as ButtonX);
                                    }
                                    else if (typeof(System.Windows.Forms.LinkLabel) == fis[i].FieldType)
                                    {
                                        (fis[i].GetValue(form) as System.Windows.Forms.LinkLabel).ForeColor = System.Drawing.Color.FromArgb(122, 193, 66);
                                    }
                                    else if (typeof(DevComponents.DotNetBar.ExpandableSplitter) == fis[i].FieldType)
                                    {
                                        DevComponents.DotNetBar.ExpandableSplitter expend = fis[i].GetValue(form) as DevComponents.DotNetBar.ExpandableSplitter;
                                        expend.BackColor = System.Drawing.Color.FromArgb(198, 255, 198);
                                        expend.BackColor2 = System.Drawing.Color.FromArgb(198, 255, 198);
                                        expend.ExpandFillColor = System.Drawing.Color.FromArgb(198, 255, 198);
                                        expend.HotExpandFillColor = System.Drawing.Color.FromArgb(198, 255, 198);
                                        expend.HotBackColor = System.Drawing.Color.FromArgb(198, 255, 198);
                                        expend.HotBackColor2 = System.Drawing.Color.LawnGreen;
                                    }
                                    break;
                                default:
                                    break;
                            }


                        }

                        #region

                        // Form-level skin for option 1 is applied after all fields. The DevControl
                        // type keeps its own background.
                        if (SkinParameters.SkinOption == 1)
                        {
                            //重置背景
                            if (form is UserControl && form.GetType().ToString() != "OBMEVAN.Access.DevControl")
                            {
                                ((UserControl)form).BackColor = SkinParameters.FormBackColor;
                                ((UserControl)form).BackgroundImage = null;
                            }

                            if (form is DevComponents.DotNetBar.Office2007Form)
                            {
                                ((DevComponents.DotNetBar.Office2007Form)form).Office2007ColorTable = DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Silver;
                                ((DevComponents.DotNetBar.Office2007Form)form).EnableCustomStyle = true;
                                ((DevComponents.DotNetBar.Office2007Form)form).BackColor = SkinParameters.FormBackColor;
                            }
                            if (form is System.Windows.Forms.Form)
                            {
                                ((System.Windows.Forms.Form)form).ShowIcon = false;
                                ((System.Windows.Forms.Form)form).BackColor = SkinParameters.FormBackColor;
                                // The background is painted into a bitmap the size of the client
                                // area at this moment. If the form is resized later, the image is
                                // not redrawn.
                                SetFormBackImg(((System.Windows.Forms.Form)form), SkinParameters.FormBackColor);
                            }
                        }

                        #endregion

                        // Saved once per form after all entries, not per control.
                        Save();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.ToString());
                    }
                }
            }
        }
        #endregion

        #region Private OutInfoMehtods

        /// <summary>
        /// ChangeSkin sets foreground colors first for text controls. The early returns then pick
        /// exactly one background rule per control type, in the order written, so a control that
        /// matches an earlier rule never reaches the later ones.
        /// </summary>
        private static void ChangeSkin(FieldInfo fi, object form)
        {
            object objfrmfield = fi.GetValue(form);
            if (objfrmfield == null)
            {
                return;
            }

            Control ctrl = fi.GetValue(form) as Control;
            if (ctrl != null)
            {
                if ((ctrl is Label) || (ctrl is Button) || (ctrl is ToolStrip) || (ctrl is DevComponents.DotNetBar.LabelX) ||
                    (ctrl is CheckBox) || (ctrl is RadioButton) || (ctrl is GroupBox))
                {
                    ctrl.ForeColor = SkinParameters.TextColor;
                }
                else if (ctrl is DevComponents.DotNetBar.ButtonX)
                {
                    DevComponents.DotNetBar.ButtonX btn = objfrmfield as DevComponents.DotNetBar.ButtonX;
                    if (btn != null)
                    {
                        btn.ForeColor = SkinParameters.TextColor;
                    }
                }
                else if (ctrl is DevComponents.DotNetBar.PanelEx)
                {
                    DevComponents.DotNetBar.PanelEx pe = objfrmfield as DevComponents.DotNetBar.PanelEx;
                    if (pe != null)
                    {
                        pe.Style.ForeColor.Color = SkinParameters.TextColor;
                    }

                }

                // Text-only controls get a transparent background so the form color shows through.
                if ((ctrl is Label) || (ctrl is CheckBox) || (ctrl is RadioButton) || (ctrl is CheckBoxX) || (ctrl is DevComponents.DotNetBar.LabelX))
                {
                    ctrl.BackColor = Color.Transparent;
                    return;
                }

                if (ctrl is ComboBoxEx)
                {
                    (ctrl as ComboBoxEx).UseCustomBackColor = true;
                    ctrl.BackColor = SkinParameters.EditBoxBackColor;
                    return;
                }

                if ((ctrl is TextBox) || (ctrl is ComboBox) || (ctrl is NumericUpDown) || (ctrl is TreeView))
                {
                    ctrl.BackColor = SkinParameters.EditBoxBackColor;
                    return;
                }

                if (ctrl is DevComponents.DotNetBar.PanelEx)
                {
                    DevComponents.DotNetBar.PanelEx pe = objfrmfield as DevComponents.DotNetBar.PanelEx;
                    pe.Style.BackColor1.Color = SkinParameters.TitlePanelBackColor1;
                    pe.Style.BackColor2.Color = SkinParameters.TitlePanelBackColor2;
                    return;
                }

                // Only panels and group boxes docked to Fill take the form color; the rest are
                // transparent.
                if ((ctrl is Panel) || (ctrl is GroupBox))
                {
                    if (ctrl.Dock == DockStyle.Fill)
                    {
                        ctrl.BackColor = SkinParameters.FormBackColor;
                    }
                    else
                    {
                        ctrl.BackColor = Color.Transparent;
                    }
                    return;
                }

                if (ctrl is DateTimePicker)
                {
                    (ctrl as DateTimePicker).BackColor = SkinParameters.EditBoxBackColor;
                    (ctrl as DateTimePicker).CalendarMonthBackground = SkinParameters.EditBoxBackColor;
                    (ctrl as DateTimePicker).CalendarTitleBackColor = SkinParameters.EditBoxBackColor;
                    return;
                }


                if (ctrl is DevExpress.XtraEditors.DateEdit)
                {
                    DevExpress.XtraEditors.DateEdit dt = ctrl as DevExpress.XtraEditors.DateEdit;

                    dt.Properties.Appearance.BackColor = SkinParameters.EditBoxBackColor;
                    dt.Properties.AppearanceDropDown.BackColor = SkinParameters.EditBoxBackColor;
                    dt.Properties.AppearanceDropDown.BackColor2 = SkinParameters.EditBoxBackColor;
                    dt.Properties.AppearanceDropDown.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;

                    dt.Properties.ShowClear = false;
                    dt.Properties.ShowToday = false;
                    if (dt.EditValue == null)
                    {
                        dt.EditValue = System.DateTime.Now;
                    }
                }
                else if (ctrl is ToolStrip)
                {
                    ctrl.BackColor = SkinParameters.ToolBarBackColor2;
                }
                else if (ctrl is DevComponents.DotNetBar.ButtonX)
                {
                    DevComponents.DotNetBar.ButtonX oBtn = objfrmfield as DevComponents.DotNetBar.ButtonX;
                    int skin = SkinParameters.SkinOption;
                    // SkinOption is 1 whenever ChangeSkin is reached from OutInfos. The skin 2
                    // branch only matters for other callers.
                    if (skin == 1)
                    {
                        // The caption is drawn into the image and the Text is then cleared, so the
                        // label is not drawn twice. Buttons that already have an image are left as
                        // they are, so running this again does not stack images.
                        if (oBtn.Image == null)
                        {
                            Bitmap bmpDrawImg = KiResizeImage(ResourceIPC.IPCButton, oBtn.Width, oBtn.Height, 0, oBtn.Text);
                            Bitmap bmpSelectImg = KiResizeImage(ResourceIPC.IPCSelectedButton, oBtn.Width, oBtn.Height, 0, oBtn.Text);

                            oBtn.Image = (Image)bmpDrawImg;
                            oBtn.HoverImage = (Image)bmpSelectImg;
                            oBtn.BackColor = Color.Transparent;
                            oBtn.BackgroundImageLayout = ImageLayout.Zoom;
                            oBtn.Text = string.Empty;
                        }
                    }
                    else if (skin == 2)
                    {
                        SetButtonXImage(oBtn);
                    }

                }
                else if (ctrl is DevExpress.XtraTab.XtraTabControl)
                {
                    DevExpress.XtraTab.XtraTabControl tabCtrl = ctrl as DevExpress.XtraTab.XtraTabControl;
                    tabCtrl.LookAndFeel.UseDefaultLookAndFeel = false;
                    tabCtrl.LookAndFeel.UseWindowsXPTheme = false;
                    tabCtrl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
                    tabCtrl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                    tabCtrl.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                    tabCtrl.AppearancePage.Header.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
                    tabCtrl.AppearancePage.Header.BackColor = SkinParameters.FormBackColor;
                    tabCtrl.AppearancePage.Header.BackColor2 = SkinParameters.GridBackColor;
                    tabCtrl.AppearancePage.HeaderActive.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
                    tabCtrl.AppearancePage.HeaderActive.BackColor = SkinParameters.FormBackColor;
                    tabCtrl.AppearancePage.HeaderActive.BackColor2 = SkinParameters.GridBackColor;

                    foreach (DevExpress.XtraTab.XtraTabPage tabPage in tabCtrl.TabPages)
                    {
                        tabPage.Appearance.PageClient.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
                        tabPage.Appearance.PageClient.BackColor2 = SkinParameters.FormBackColor;
                        tabPage.Appearance.PageClient.BackColor = SkinParameters.FormBackColor;

                        tabPage.Appearance.Header.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
                        tabPage.Appearance.Header.BackColor = SkinParameters.FormBackColor;
                        tabPage.Appearance.Header.BackColor2 = SkinParameters.GridBackColor;
                        tabPage.Appearance.Header.ForeColor = SkinParameters.TextColor;



                        tabPage.Appearance.HeaderActive.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
                        tabPage.Appearance.HeaderActive.BackColor = SkinParameters.GridBackColor;
                        tabPage.Appearance.HeaderActive.BackColor2 = SkinParameters.GridBackColor;
                        tabPage.Appearance.HeaderActive.ForeColor = SkinParameters.TextColor;


                    }

                }
                else if (ctrl is DevComponents.DotNetBar.TabControl)
                {
                    DevComponents.DotNetBar.TabControl tabCtrl = ctrl as DevComponents.DotNetBar.TabControl;
                    tabCtrl.ColorScheme.TabBackground = SkinParameters.FormBackColor;
                    tabCtrl.ColorScheme.TabBackground2 = SkinParameters.GridBackColor;
                    tabCtrl.ColorScheme.TabItemBackground = SkinParameters.FormBackColor;
                    tabCtrl.ColorScheme.TabItemBackground2 = SkinParameters.GridBackColor;
                    tabCtrl.ColorScheme.TabItemSelectedBackground = SkinParameters.GridBackColor;
                    tabCtrl.ColorScheme.TabItemSelectedBackground2 = SkinParameters.GridBackColor;
                }

            }
            else
            {
                // Grid bands and views are not Controls, so they are handled through the raw field
                // value.
                if (objfrmfield is DevExpress.XtraGrid.Views.BandedGrid.GridBand)
                {
                    DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBnd = objfrmfield as DevExpress.XtraGrid.Views.BandedGrid.GridBand;

                    gridBnd.AppearanceHeader.BackColor2 = SkinParameters.ToolBarBackColor2;
                    gridBnd.AppearanceHeader.BackColor = SkinParameters.ToolBarBackColor1;
                    gridBnd.AppearanceHeader.ForeColor = SkinParameters.TextColor;
                    gridBnd.AppearanceHeader.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
                    gridBnd.AppearanceHeader.BorderColor = Color.Transparent;
                }
                else if (objfrmfield is GridView)
                {
                    if (objfrmfield is BandedGridView)
                    {
                        BandedGridView BanbeGridView1 = objfrmfield as BandedGridView;
                        BanbeGridView1.Appearance.BandPanel.BackColor = SkinParameters.ToolBarBackColor1;
                        BanbeGridView1.Appearance.BandPanel.BackColor2 = SkinParameters.ToolBarBackColor2;
                        BanbeGridView1.Appearance.BandPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
                        BanbeGridView1.Appearance.BandPanelBackground.BackColor = SkinParameters.ToolBarBackColor1;
                        BanbeGridView1.Appearance.BandPanelBackground.BackColor2 = SkinParameters.ToolBarBackColor2;
                        BanbeGridView1.Appearance.BandPanelBackground.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;


                        BanbeGridView1.Appearance.BandPanel.ForeColor = SkinParameters.TextColor;
                        BanbeGridView1.Appearance.HeaderPanel.ForeColor = SkinParameters.TextColor;
                        BanbeGridView1.Appearance.HeaderPanel.BorderColor = Color.Transparent;
                    }
                    DevExpress.XtraGrid.Views.Grid.GridView gridview = objfrmfield as DevExpress.XtraGrid.Views.Grid.GridView;

                    gridview.PaintStyleName = "UltraFlat";

                    gridview.OptionsSelection.EnableAppearanceFocusedCell = false;
                    gridview.Appearance.Empty.BackColor = SkinParameters.GridBackColor;

                    gridview.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.None;

                    for (int i = 0; i < gridview.Columns.Count; i++)
                    {
                        gridview.Columns[i].AppearanceCell.BackColor = SkinParameters.GridRowBackColor;
                        gridview.Columns[i].AppearanceHeader.ForeColor = SkinParameters.TextColor;
                        gridview.Columns[i].AppearanceHeader.BorderColor = Color.Transparent;
                        gridview.Columns[i].AppearanceHeader.BackColor = SkinParameters.ToolBarBackColor1;
                        gridview.Columns[i].AppearanceHeader.BackColor2 = SkinParameters.ToolBarBackColor2;
                        gridview.Columns[i].AppearanceHeader.Options.UseBackColor = true;
                        gridview.Columns[i].AppearanceHeader.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
                    }

                    gridview.Appearance.Row.BackColor = SkinParameters.GridRowBackColor;
                    gridview.Appearance.HorzLine.BackColor = SkinParameters.GridLineColor;
                    gridview.Appearance.VertLine.BackColor = SkinParameters.GridLineColor;

                    gridview.Appearance.FooterPanel.BackColor = SkinParameters.GridBackColor;

                    gridview.Appearance.HeaderPanel.BackColor = SkinParameters.ToolBarBackColor1;
                    gridview.Appearance.HeaderPanel.BackColor2 = SkinParameters.ToolBarBackColor2;
                    gridview.Appearance.HeaderPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
                    // LayoutChanged makes the view apply the appearance changes made above.
                    gridview.LayoutChanged();
                }
            }
        }

        /// <summary>
        /// Draw Image
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="newW"></param>
        /// <param name="newH"></param>
        /// <param name="Mode"></param>
        /// <returns></returns>
        public static Bitmap KiResizeImage(Bitmap bmp, int newW, int newH, int Mode, string Text)
        {
            try
            {
                Bitmap b = new Bitmap(newW, newH);
                Graphics g = Graphics.FromImage(b);

                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                g.DrawImage(bmp, new Rectangle(0, 0, newW, newH), new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);

                System.Drawing.Font fnt = SysInfos.DefaultFont;
                System.Drawing.SolidBrush bush = new System.Drawing.SolidBrush(SkinParameters.TextColor);
                System.Drawing.PointF pt;

                SizeF sf = g.MeasureString(Text, fnt);

                // The text is centered. Example: a 100x30 button with text measuring 40x14 draws
                // at (30, 8). Whole-number division is applied to the size before halving the text
                // size.
                pt = new PointF((float)(newW / 2) - sf.Width / 2.0f, (float)(newH / 2) - sf.Height / 2.0f);

                g.DrawString(Text, fnt, bush, pt);

                g.Dispose();

                return b;
            }
            catch
            {
                return null;
            }
        }

        public static void SetButtonXImage(DevComponents.DotNetBar.ButtonX btn)
        {
            // Zero-sized buttons are skipped because a Bitmap cannot be 0 pixels wide or high. A
            // button that already has an image is left unchanged.
            if (btn != null && btn.Image == null && btn.Width > 0 && btn.Height > 0)
            {
                // The foreground is set before drawing because both images use btn.ForeColor for
                // the text.
                btn.ForeColor = System.Drawing.Color.White;
                btn.FadeEffect = false;
                Bitmap img;
                System.Drawing.StringFormat format = new System.Drawing.StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                // draw for normal image
                img = new Bitmap(btn.Width, btn.Height);
                Graphics g = Graphics.FromImage(img);
                SolidBrush backBrush = new SolidBrush(Color.FromArgb(122, 193, 67));
                g.FillRectangle(backBrush, new System.Drawing.Rectangle(0, 0, img.Width, img.Height));
                g.DrawString(btn.Text, btn.Font, new System.Drawing.SolidBrush(btn.ForeColor), new System.Drawing.RectangleF(new System.Drawing.PointF(0, 0), btn.Size), format);
                g.Dispose();
                btn.Image = img;

                // draw for hoverand pressed image
                img = new Bitmap(btn.Width, btn.Height);
                g = Graphics.FromImage(img);
                backBrush = new SolidBrush(Color.FromArgb(63, 66, 69));
                g.FillRectangle(backBrush, new System.Drawing.Rectangle(0, 0, img.Width, img.Height));
                g.DrawString(btn.Text, btn.Font, new System.Drawing.SolidBrush(btn.ForeColor), new System.Drawing.RectangleF(new System.Drawing.PointF(0, 0), btn.Size), format);
                g.Dispose();
                btn.HoverImage = img;
                // The hover and pressed states share one bitmap.
                btn.PressedImage = img;

                btn.Text = string.Empty;
            }
        }

        private static void SetFormBackImg(Form frm, Color bgColor)
        {
            Bitmap img;
            SolidBrush backBrush = new SolidBrush(bgColor);
            img = new Bitmap(frm.ClientSize.Width, frm.ClientSize.Height);
            Graphics g = Graphics.FromImage(img);
            g.FillRectangle(backBrush, new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), frm.ClientSize));
            frm.BackgroundImage = img;
            g.Dispose();
        }

        private static void OutXtraTabControlLocalizedString(FieldInfo fieldInfo, object form, XmlNode node)
        {
            DevExpress.XtraTab.XtraTabControl tabCtrl = fieldInfo.GetValue(form) as DevExpress.XtraTab.XtraTabControl;

            if (form == null || node == null || tabCtrl == null)
                return;

            DevExpress.XtraTab.XtraTabPage tabPg = null;
            for (int i = 0; i < tabCtrl.TabPages.Count; i++)
            {
                tabPg = tabCtrl.TabPages[i];
                SetControlNodeValue(tabPg.Name, tabPg.Text, node);
            }
        }

        private static void OutXtraNavBarGroup(FieldInfo fieldInfo, object form, XmlNode node)
        {
            NavBarGroup value = fieldInfo.GetValue(form) as NavBarGroup;

            if (form == null || node == null || value == null)
                return;

            SetControlNodeValue(value.Name, value.Caption, node);
        }

        private static void OutXtraNavBarItem(FieldInfo fieldInfo, object form, XmlNode node)
        {
            NavBarItem value = fieldInfo.GetValue(form) as NavBarItem;

            if (form == null || node == null || value == null)
                return;

            SetControlNodeValue(value.Name, value.Caption, node);
        }

        private static void OutControlBoxItem(FieldInfo fieldInfo, object form, XmlNode node)
        {
            ControlBoxItem value = fieldInfo.GetValue(form) as ControlBoxItem;

            if (form == null || node == null || value == null)
                return;

            SetControlNodeValue(value.Name, value.Caption, node);
        }

        private static void OutDataGridViewComboBoxColumn(FieldInfo fieldInfo, object form, XmlNode node)
        {
            DataGridViewComboBoxColumn grdViewComboBoxColumn = (DataGridViewComboBoxColumn)fieldInfo.GetValue(form);
            if (grdViewComboBoxColumn != null)
            {
                SetControlNodeValue(grdViewComboBoxColumn.Name, grdViewComboBoxColumn.HeaderText, node);
            }
        }

        private static void OutDataXtraGridViewsBandedGridGridBand(FieldInfo fieldInfo, object form, XmlNode node)
        {
            GridBand grdBand = (GridBand)fieldInfo.GetValue(form);
            if (grdBand != null)
            {
                SetControlNodeValue(grdBand.Name, grdBand.Caption, node);
            }
        }

        private static void OutDataXtraGridViewsBandedGridBandedGridColumn(FieldInfo fieldInfo, object form, XmlNode node)
        {
            BandedGridColumn grdColumn = (BandedGridColumn)fieldInfo.GetValue(form);
            if (grdColumn != null)
            {
                SetControlNodeValue(grdColumn.Name, grdColumn.Caption, node);
            }
        }

        private static void OutToolStripStatusLabel(FieldInfo fieldInfo, object form, XmlNode node)
        {
            ToolStripStatusLabel tssLabel = (ToolStripStatusLabel)fieldInfo.GetValue(form);
            if (tssLabel != null)
            {
                SetControlNodeValue(tssLabel.Name, tssLabel.Text, node);
            }
        }

        private static void OutTabItem(FieldInfo fieldInfo, object form, XmlNode node)
        {
            DevComponents.DotNetBar.TabItem tItem = (DevComponents.DotNetBar.TabItem)fieldInfo.GetValue(form);
            if (tItem != null)
            {
                SetControlNodeValue(tItem.Name, tItem.Text, node);
            }
        }

        private static void OutLinkLabel(FieldInfo fieldInfo, object form, XmlNode node)
        {
            System.Windows.Forms.LinkLabel linkLabel = (System.Windows.Forms.LinkLabel)fieldInfo.GetValue(form);
            if (linkLabel != null)
            {
                SetControlNodeValue(linkLabel.Name, linkLabel.Text, node);
            }
        }

        private static void OutGroupBox(FieldInfo fieldInfo, object form, XmlNode node)
        {
            GroupBox grpBox = (GroupBox)fieldInfo.GetValue(form);
            if (grpBox != null)
            {
                SetControlNodeValue(grpBox.Name, grpBox.Text, node);
            }
        }

        private static void OutCheckBoxX(FieldInfo fieldInfo, object form, XmlNode node)
        {
            CheckBoxX checkBoxX = (CheckBoxX)fieldInfo.GetValue(form);
            if (checkBoxX != null)
            {
                SetControlNodeValue(checkBoxX.Name, checkBoxX.Text, node);
            }

        }

        private static void OutColumnHeader(FieldInfo fieldInfo, object form, XmlNode node)
        {
            ColumnHeader tHeader = (ColumnHeader)fieldInfo.GetValue(form);
            if (tHeader != null)
            {
                SetControlNodeValue(tHeader.Name, tHeader.Text, node);
            }
        }

        private static void OutRadioButton(FieldInfo fieldInfo, object form, XmlNode node)
        {
            RadioButton btn = (RadioButton)fieldInfo.GetValue(form);
            if (btn != null)
            {
                SetControlNodeValue(btn.Name, btn.Text, node);
            }
        }

        private static void OutCheckBox(FieldInfo fieldInfo, object form, XmlNode node)
        {
            CheckBox chkBox = (CheckBox)fieldInfo.GetValue(form);
            if (chkBox != null)
            {
                SetControlNodeValue(chkBox.Name, chkBox.Text, node);
            }
        }

        private static void OutToolStripDropDownButton(FieldInfo field, object form, XmlNode node)
        {
            ToolStripDropDownButton btn = (ToolStripDropDownButton)field.GetValue(form);
            if (btn != null)
            {
                SetControlNodeValue(btn.Name, btn.Text, node);
            }
        }

        private static void OutToolStripButton(FieldInfo field, object form, XmlNode node)
        {
            ToolStripButton btn = (ToolStripButton)field.GetValue(form);
            if (btn != null)
            {
                SetControlNodeValue(btn.Name, btn.Text, node);
            }
        }



        /// <summary>
        /// 自动创建窗体结构
        /// </summary>
        /// <param name="frmName"></param>
        /// <returns></returns>
        private static XmlNode GetFromControlsNode(string frmName)
        {
            // Forms are matched on a Name element that must be the first child, with Controls as
            // the second child. The match on InnerText is case-sensitive, unlike the control
            // lookups.
            if (root == null)
            {
                string s = Lang;
            }
            if (root != null)
            {
                XmlNodeList nl = root.ChildNodes;
                if (nl != null && nl.Count != 0)
                {
                    for (int i = 0; i < nl.Count; i++)
                    {
                        if (nl[i].Name.ToLower() == "form")
                        {
                            XmlNodeList xnl = nl[i].ChildNodes;
                            if (xnl != null && xnl.Count > 1)
                            {
                                if (xnl[0].Name.ToLower() == "name")
                                {
                                    if (xnl[0].InnerText == frmName)
                                    {
                                        return xnl[1];
                                    }
                                }
                            }
                        }
                    }
                }

                // A form seen for the first time gets its own Form/Name/Controls block, so
                // ReadResource can find it next time.
                XmlNode nd = doc.CreateNode(XmlNodeType.Element, "Form", "");
                root.AppendChild(nd);

                XmlNode cnode = doc.CreateNode(XmlNodeType.Element, "Name", "");
                // The name is set as InnerXml, so markup characters in a form name would be parsed
                // as XML.
                cnode.InnerXml = frmName;
                nd.AppendChild(cnode);

                cnode = doc.CreateNode(XmlNodeType.Element, "Controls", "");
                nd.AppendChild(cnode);
                return cnode;
            }

            return null;
        }

        /// <summary>
        /// 创建和更新控件节点数据
        /// </summary>
        /// <param name="nodeName"></param>
        /// <param name="nodeValue"></param>
        /// <param name="node"></param>
        private static void SetControlNodeValue(string nodeName, string nodeValue, XmlNode node)
        {

            if (node != null)
            {
                XmlNodeList xnl = node.ChildNodes;
                bool bflag = false;
                if (xnl != null && xnl.Count != 0)
                {
                    // An entry is updated in place only when it has exactly two attributes and its
                    // first attribute matches the name, ignoring case. Otherwise a new Control
                    // element is added with name and text attributes.
                    for (int i = 0; i < xnl.Count; i++)
                    {
                        if (xnl[i].Attributes != null && xnl[i].Attributes.Count == 2)
                        {
                            if (xnl[i].Attributes[0].Value.ToLower() == nodeName.ToLower())
                            {
                                xnl[i].Attributes[1].Value = nodeValue;
                                bflag = true;
                                break;
                            }
                        }
                    }

                }

                if (!bflag)
                {
                    XmlNode nd = doc.CreateNode(XmlNodeType.Element, "Control", "");

                    XmlAttribute att = doc.CreateAttribute("name");
                    att.Value = nodeName;
                    nd.Attributes.Append(att);

                    att = doc.CreateAttribute("text");
                    att.Value = nodeValue;
                    nd.Attributes.Append(att);


                    node.AppendChild(nd);
                }

            }

        }


        /// <summary>
        /// 输出控件
        /// </summary>
        /// <param name="field"></param>
        /// <param name="form"></param>
        private static void OutLable(FieldInfo field, object form, XmlNode node)
        {
            System.Windows.Forms.Label label = (System.Windows.Forms.Label)field.GetValue(form);
            if (label != null)
            {
                SetControlNodeValue(label.Name, label.Text, node);
            }

        }


        /// <summary>
        /// 输出控件
        /// </summary>
        /// <param name="field"></param>
        /// <param name="form"></param>
        private static void OutBotton(FieldInfo field, object form, XmlNode node)
        {
            Button btn = (Button)field.GetValue(form);
            if (btn != null)
            {
                SetControlNodeValue(btn.Name, btn.Text, node);
            }
        }

        private static void OutToolStripItem(FieldInfo field, object form, XmlNode node)
        {
            ToolStripItem item = (ToolStripItem)field.GetValue(form);
            if (item != null)
            {
                SetControlNodeValue(item.Name, item.Text, node);
            }
        }

        private static void OutToolStripLabel(FieldInfo field, object form, XmlNode node)
        {
            ToolStripLabel item = (ToolStripLabel)field.GetValue(form);
            if (item != null)
            {
                SetControlNodeValue(item.Name, item.Text, node);
            }
        }

        private static void OutToolStripMenuItem(FieldInfo field, object form, XmlNode node)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)field.GetValue(form);
            if (item != null)
            {
                SetControlNodeValue(item.Name, item.Text, node);
            }
        }

        private static void OutDevNode(FieldInfo field, object form, XmlNode node)
        {
            DevComponents.AdvTree.Node item = (DevComponents.AdvTree.Node)field.GetValue(form);
            if (item != null)
            {
                SetControlNodeValue(item.Name, item.Text, node);
            }
        }

        private static void OutDevBotton(FieldInfo field, object form, XmlNode node)
        {
            DevComponents.DotNetBar.ButtonX btnCtr = (DevComponents.DotNetBar.ButtonX)field.GetValue(form);
            if (btnCtr != null)
            {
                SetControlNodeValue(btnCtr.Name, btnCtr.Text, node);
            }
        }

        private static void OutDevLabel(FieldInfo field, object form, XmlNode node)
        {
            DevComponents.DotNetBar.LabelX label = (DevComponents.DotNetBar.LabelX)field.GetValue(form);
            if (label != null)
            {
                SetControlNodeValue(label.Name, label.Text, node);
            }
        }

        private static void OutDevPanel(FieldInfo field, object form, XmlNode node)
        {
            DevComponents.DotNetBar.PanelEx panel = (DevComponents.DotNetBar.PanelEx)field.GetValue(form);
            if (panel != null)
            {
                SetControlNodeValue(panel.Name, panel.Text, node);
            }
        }

        private static void OutDevGroupPanel(FieldInfo field, object form, XmlNode node)
        {
            DevComponents.DotNetBar.Controls.GroupPanel gPanel = (DevComponents.DotNetBar.Controls.GroupPanel)field.GetValue(form);
            if (gPanel != null)
            {
                SetControlNodeValue(gPanel.Name, gPanel.Text, node);
            }
        }

        private static void OutDevXtraGridGridColumn(FieldInfo field, object form, XmlNode node)
        {
            GridColumn grdColumn = (GridColumn)field.GetValue(form);
            if (grdColumn != null)
            {
                SetControlNodeValue(grdColumn.Name, grdColumn.Caption, node);
            }
        }

        private static void OutDataGridViewTextBoxColumn(FieldInfo field, object form, XmlNode node)
        {
            System.Windows.Forms.DataGridViewTextBoxColumn textColumn = (System.Windows.Forms.DataGridViewTextBoxColumn)field.GetValue(form);
            if (textColumn != null)
            {
                SetControlNodeValue(textColumn.Name, textColumn.HeaderText, node);
            }
        }

        private static void OutDataGridViewCheckBoxColumn(FieldInfo field, object form, XmlNode node)
        {
            DataGridViewCheckBoxColumn checkColumn = (DataGridViewCheckBoxColumn)field.GetValue(form);
            if (checkColumn != null)
            {
                SetControlNodeValue(checkColumn.Name, checkColumn.HeaderText, node);
            }
        }

        private static void OutDataGridViewGroupPanelText(FieldInfo field, object form, XmlNode node)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = (GridView)field.GetValue(form);
            if (gridView != null)
            {
                SetControlNodeValue(gridView.Name, gridView.GroupPanelText, node);
            }
        }

        #endregion

        /// Additional Methods
        public static void CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            GridView view = sender as GridView;
            if (view != null)
            {
                if (e.Info.IsRowIndicator)
                {
                    if (e.RowHandle >= 0)
                    {
                        // Row handles start at 0, so the first row shows as 1. Negative handles,
                        // for group rows, are left as they are.
                        e.Info.DisplayText = (e.RowHandle + 1).ToString();
                        // Example: row handle 1500 makes the indicator 50 pixels wide, and 20000
                        // makes it 60. Handles exactly 1000 or 10000 match neither range and leave
                        // the width unchanged. The width only grows as rows are drawn; it is never
                        // reduced here.
                        if (e.RowHandle > 1000 && e.RowHandle < 10000)
                        {
                            view.IndicatorWidth = 50;
                        }
                        else if (e.RowHandle > 10000)
                        {
                            view.IndicatorWidth = 60;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ComboBox Autosize
        /// </summary>
        /// <param name="cmb"></param>
        /// <param name="form"></param>
        public static void ComboBoxAutoSize(System.Windows.Forms.ComboBox cmb, System.Windows.Forms.Form form)
        {
            // Sixteen pixels are added for a scrollbar only when the items overflow
            // MaxDropDownItems. The drop-down is never narrower than the combo itself.
            int maxW = 0, ws = 0;

            if (cmb.Items.Count > cmb.MaxDropDownItems)
            {
                ws = 16;   //滚动条大小
            }

            // The Graphics created here is not disposed in this method.
            Graphics equip = form.CreateGraphics();

            //正常的没有换行的实际大小
            for (int i = 0; i < cmb.Items.Count; i++)
            {
                SizeF size = equip.MeasureString(cmb.Items[i].ToString(), cmb.Font);
                if (maxW < (int)size.Width)
                {
                    // maxW already includes ws, so later items are compared against the padded
                    // width. An item must be wider than the widest item plus 16 to replace it.
                    maxW = (int)size.Width + ws;
                }
            }

            cmb.DropDownWidth = cmb.Width;
            if (cmb.DropDownWidth < maxW)
            {
                cmb.DropDownWidth = maxW;
            }
        }

        /// <summary>
        /// ComboBox Autosize
        /// </summary>
        /// <param name="cmb"></param>
        /// <param name="form"></param>
        public static void ComboBoxAutoSize(System.Windows.Forms.ComboBox cmb, System.Windows.Forms.UserControl form)
        {
            int maxW = 0, ws = 0;
            if (cmb.Items.Count > cmb.MaxDropDownItems)
            {
                ws = 16;   //滚动条大小
            }

            Graphics equip = form.CreateGraphics();

            //正常的没有换行的实际大小
            for (int i = 0; i < cmb.Items.Count; i++)
            {
                SizeF size = equip.MeasureString(cmb.Items[i].ToString(), cmb.Font);
                if (maxW < (int)size.Width)
                {
                    maxW = (int)size.Width + ws;
                }
            }

            cmb.DropDownWidth = cmb.Width;
            if (cmb.DropDownWidth < maxW)
            {
                cmb.DropDownWidth = maxW;
            }
        }
#region 生成语言文件
        /// <summary>
        /// GetTypeDefaultValue 无参构造函数的创建
        /// 生成语言文件的帮助函数
        /// </summary>
        /// <returns></returns>
        public static Dictionary<Type, object> GetTypeDefaultValue()
        {
            // Every value here is a harmless non-default value (1, "1", '1'), used only to satisfy
            // constructor parameters during generation. Numeric literals are stored boxed as int,
            // which Activator may not accept for a non-int parameter; that case ends in the
            // swallowed exception.
            Dictionary<Type, object> myList = new Dictionary<Type, object>
            {
                { typeof(bool), false },
                { typeof(byte), 1 },
                { typeof(sbyte),1 },
                { typeof(char), '1' },
                { typeof(decimal),1 },
                { typeof(double), 1 },
                { typeof(float),1 },
                { typeof(short),1 },
                { typeof(ushort), 1 },
                { typeof(int),1 },
                { typeof(uint),1 },
                { typeof(long),1 },
                { typeof(ulong),1 },
                { typeof(string),"1" }
            };
            List<int> list = new List<int>();
            list.Add(1);
            myList.Add(typeof(List<int>), list);
            return myList;
        }
        /// <summary>
        /// 查找当前项目下所有类别下有无参构造函数的类
        /// </summary>
        /// <param name="classes">当前项目的所有类别</param>
        /// <param name="SolutionPath">解决路径</param>
        /// <returns></returns>
        public static void GenerateLanguageFile(Type[] classes, string SolutionPath, out Dictionary<string, System.Reflection.ConstructorInfo> dicFailedType)
        {
            // dicFailedType is set before the try block so the out parameter is assigned even when
            // generation throws.
            dicFailedType = null;
            try
            {
                GenerateControlLang(classes, out dicFailedType);
                // The directory that contains the solution file is scanned recursively for source
                // files.
                DirectoryInfo projectInfo = new DirectoryInfo(System.IO.Path.GetDirectoryName(SolutionPath));
                if (projectInfo != null)
                {
                    GenerateMsgLang(projectInfo);
                }
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// 查找当前项目下所有类别下有无参构造函数的类
        /// </summary>
        /// <param name="classes">当前项目的所有类别</param>
        /// <returns></returns>
        private static void GenerateControlLang(Type[] classes,out  Dictionary<string, System.Reflection.ConstructorInfo> dicFailedType)
        {
            dicFailedType = new Dictionary<string, System.Reflection.ConstructorInfo>();
            if (classes == null) return;
            bool flag;
            System.Reflection.ConstructorInfo[] constructorInfos;
            System.Reflection.ParameterInfo[] parameterInfos;
            object[] objects = null;
            Dictionary<Type, object> defaultParameterType = GetTypeDefaultValue();
            foreach (Type type in classes)
            {
                // Only forms and user controls are created. Building each one runs its
                // constructor, which is expected to call LocaleForm, and that writes its captions
                // into the language file through OutInfos.
                if (type.IsSubclassOf(typeof(System.Windows.Forms.Form)) || type.IsSubclassOf(typeof(System.Windows.Forms.UserControl)))
                {
                    constructorInfos = type.GetConstructors();
                    for (int i = 0; i < constructorInfos.Length; i++)
                    {
                        flag = true;
                        objects = null;
                        parameterInfos = constructorInfos[i].GetParameters();
                        if (parameterInfos != null && parameterInfos.Length != 0)
                        {
                            objects = new object[parameterInfos.Length];
                            foreach (System.Reflection.ParameterInfo temp in parameterInfos)
                            {
                                if (!defaultParameterType.ContainsKey(temp.ParameterType))
                                {
                                    flag = false;
                                    #region 创建失败的类加入到失败队列中
                                    dicFailedType.Add(type.FullName + ":" + i.ToString(), constructorInfos[i]);
                                    break;
                                    #endregion
                                }
                                else
                                {
                                    // Arguments are placed by ParameterInfo.Position, so the array
                                    // matches the constructor's parameter order whatever the
                                    // enumeration order is.
                                    objects[temp.Position] = defaultParameterType[temp.ParameterType];
                                }
                            }
                            if (flag)
                            {
                                try
                                {
                                    // Failures inside a constructor are ignored on purpose. The
                                    // goal is only that creating the instance writes its captions;
                                    // the instance itself is thrown away.
                                    System.Activator.CreateInstance(type, objects);
                                }
                                catch (Exception e)
                                {
                                }
                            }
                        }
                        #region 无参构造
                        else
                        {
                            try
                            {
                                System.Activator.CreateInstance(type);
                            }
                            catch (Exception e)
                            {
                            }
                        }
                        #endregion
                    }
                }
            }
        }
        /// <summary>
        /// 生成帮助语言支持文件（提取ShowMsgInfos.GetInfo）
        /// </summary>
        /// <param name="dirInfo"></param>
        private static void GenerateMsgLang(DirectoryInfo dirInfo)
        {
            if (dirInfo == null) return;
            DirectoryInfo[] directories = dirInfo.GetDirectories();
            FileInfo[] files = dirInfo.GetFiles();
            FileStream fs = null;
            StreamReader sr = null;
            int index, nextIndex;
            string showInfoHead = "ShowMsgInfos.GetInfo(\"";
            string quoteTag = "\"";
            string quoteTag2 = "\"";
            if (files != null && files.Length != 0)
            {
                for (int i = 0; i < files.Length; i++)
                {
                    // Only C# source files are scanned. Subdirectories are handled by the
                    // recursion at the end.
                    if (!files[i].Name.EndsWith(".cs")) continue;
                    try
                    {
                        fs = System.IO.File.Open(files[i].FullName, System.IO.FileMode.Open);
                        sr = new System.IO.StreamReader(fs);
                        // CRLF line breaks are removed before scanning, and the `", "` between
                        // the key and the text becomes `","`. Spaces inside the default text are
                        // kept.
                        string tempStr = sr.ReadToEnd().Replace("\", \"", "\",\"").Replace("\r\n", "");
                        index = tempStr.IndexOf(showInfoHead);
                        // The loop keeps going while index > 0, so a match at position 0 of a file
                        // is never processed. IndexOf returns -1 when nothing is found, which ends
                        // the loop.
                        while (index > 0)
                        {
                            string key, defaultValue;
                            key = defaultValue = string.Empty;
                            // The search for the closing quote starts one character past the
                            // opening quote, so a key is never empty. Example: for
                            // ShowMsgInfos.GetInfo("ab","cd"), the head ends right before 'a', and
                            // the closing quote found is the one after 'b'.
                            nextIndex = tempStr.IndexOf(quoteTag, index + showInfoHead.Length + 1);
                            if (nextIndex > 0)
                            {
                                key = tempStr.Substring(index + showInfoHead.Length, nextIndex - index - showInfoHead.Length);
                                // Skipping three characters steps over the closing quote, the
                                // comma and the opening quote of the second argument. Because
                                // the separator was made compact above, `","` is exactly three
                                // characters.
                                index = nextIndex + 3;
                                nextIndex = tempStr.IndexOf(quoteTag2, index);
                                if (index > 0 && nextIndex > 0)
                                {
                                    defaultValue = tempStr.Substring(index, nextIndex - index);
                                }
                                if (!string.IsNullOrEmpty(key))
                                {
                                    // GetInfo is called here only for its effect of recording the
                                    // key and its default text in the message language data. The
                                    // return value is not used.
                                    ShowMsgInfos.GetInfo(key, defaultValue);
                                }
                            }
                            // The next search starts from the last closing quote found. If no
                            // quote was found, nextIndex is -1, and IndexOf then throws; the catch
                            // below closes the streams and moves on to the next file.
                            index = tempStr.IndexOf(showInfoHead, nextIndex);
                        }
                        sr.Close();
                        fs.Close();
                        sr = null;
                        fs = null;
                    }
                    catch (Exception e)
                    {
                        if (sr != null)
                        {
                            sr.Close();
                            sr = null;
                        }
                        if (fs != null)
                        {
                            fs.Close();
                            fs = null;
                        }
                    }
                }
            }
            if (directories != null && directories.Length != 0)
            {
                foreach (DirectoryInfo tempDir in directories)
                {
                    GenerateMsgLang(tempDir);
                }
            }
        }
#endregion
    }
}
