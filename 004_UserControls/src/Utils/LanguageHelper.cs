using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using OBMEVAN.ConfigManager;

namespace Utils
{
    public static class LanguageHelper
    {
        private static XmlDocument doc = new XmlDocument();

        private static XmlNode root;

        private static string m_lang = string.Empty;

        /// <summary>
        /// 语言属性
        /// </summary>
        public static string Lang
        {
            get
            {
                if (string.IsNullOrEmpty(m_lang))
                {
                    m_lang = ConfigurationManager.AppSettings["Language"];

                    // When the setting is missing or empty, the language falls back to "en" and is
                    // written back to the exe config. The indexer returns null when there is no
                    // "Language" entry, so the entry is added in that case.
                    if (string.IsNullOrEmpty(m_lang))
                    {
                        m_lang = "en";
                        Configuration cfa = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                        if (cfa.AppSettings.Settings["Language"] == null)
                            cfa.AppSettings.Settings.Add("Language", m_lang);
                        else
                            cfa.AppSettings.Settings["Language"].Value = m_lang;
                        cfa.Save(ConfigurationSaveMode.Modified);
                        // RefreshSection makes later reads of AppSettings see the saved value
                        // instead of the cached one.
                        ConfigurationManager.RefreshSection("AppSettings");
                    }

                    Load(m_lang);
                }
                return m_lang;
            }
            // Setting the language saves it to the config file and reloads the texts at once.
            // Forms that are already open keep their old texts until LocaleForm runs again.
            set
            {
                m_lang = value;
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                if (config.AppSettings.Settings["Language"] == null)
                    config.AppSettings.Settings.Add("Language", m_lang);
                else
                    config.AppSettings.Settings["Language"].Value = m_lang;
                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("AppSettings");
                Load(m_lang); //加载
            }
        }

        /// <summary>
        /// Selects the XML file for lang under the Languages folder next to the app and loads it
        /// into the shared document. Both folder and file are created when missing, so root is
        /// never null after this runs.
        /// </summary>
        private static void Load(string lang)
        {
            // Four backslashes in the literal make two in the path. Windows path parsing treats
            // the doubled separator as one.
            DirectoryInfo dirInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "\\\\Languages");
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }

            FileInfo fileInfo = new FileInfo(dirInfo.FullName + "\\language_" + lang + ".xml");
            if (fileInfo.Exists)           
            {
                doc.Load(fileInfo.FullName);
                root = doc.DocumentElement;
            }
            else
            {
                // When there is no file, a starter file holding an empty MainForm entry is written
                // out, then the same text is parsed so that memory and disk match.
                StreamWriter write = new StreamWriter(fileInfo.FullName);
                write.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?><Resource LanType = 'English-EN'><VerXml><data value = \"1.2.0.0\"/></VerXml><Form><Name>MainForm</Name><Controls></Controls></Form></Resource>");
                write.Flush();
                write.Close();
                doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><Resource LanType = 'English-EN'><VerXml><data value = \"1.2.0.0\"/></VerXml><Form><Name>MainForm</Name><Controls></Controls></Form></Resource>");
                root = doc.DocumentElement;
            }
        }

        /// <summary>
        /// Returns the texts for one form, keyed by lower-cased control name. Only Control elements
        /// with exactly two attributes, the first named "name", are used. The second attribute is
        /// taken as the text, whatever it is called.
        /// </summary>
        public static Hashtable ReadResource(string frmName)
        {
            Hashtable hash = new Hashtable();

            // Reading Lang is done only for its side effect: it loads the language file when none
            // has been loaded yet.
            if (root == null)
            {
                string tmp = Lang;
            }

            if (root != null)
            {
                try
                {
                    // frmName is placed straight into the XPath. A name containing a quote makes
                    // the query invalid, and the catch below then returns an empty table.
                    XmlNodeList nodes = root.SelectNodes("Form[Name='" + frmName + "']/Controls/Control");
                    if (nodes != null && nodes.Count > 0)
                    {
                        foreach (XmlNode n in nodes)
                        {
                            // Pumps the message queue on every node so the UI stays responsive
                            // during long loads. Other UI events may run between entries because
                            // of this.
                            Application.DoEvents();
                            try
                            {
                                if (n.Attributes != null && n.Attributes.Count == 2 && n.Attributes[0].Name.ToLower() == "name")
                                {
                                    // Hashtable.Add throws ArgumentException on a duplicate name.
                                    // That is not a FormatException, so it leaves the loop and is
                                    // swallowed by the outer catch. Entries after the duplicate
                                    // are then dropped.
                                    hash.Add(n.Attributes[0].Value.ToLower(), n.Attributes[1].Value);
                                }
                            }
                            catch (FormatException ex)
                            {
                                Console.WriteLine(ex.ToString());
                            }
                        }
                    }
                }
                catch
                {
                }

            }
            return hash;
        }
        /// <summary>
        /// 处理窗体文字
        /// </summary>
        /// <param name="form">窗体</param>
        /// <param name="frmName">窗体名称</param>
        public static void LocaleForm(dynamic form, string frmName)
        {
            Hashtable langtable = null;
            if (form != null && (!string.IsNullOrEmpty(frmName)))
            {
                langtable = ReadResource(frmName);
                if (langtable == null)
                {
                    langtable = new Hashtable();
                }

                try
                {
                    //处理标题
                    Form frm = form as Form;
                    if (frm != null)
                    {
                        // A form's own title is stored under its form name, the same key OutInfos
                        // writes through SetControlNodeValue.
                        if (langtable.Contains(frmName.ToLower()))
                        {
                            string text = (string)langtable[frmName.ToLower()];
                            if (!string.IsNullOrEmpty(text))
                            {
                                frm.Text = text;
                            }
                        }
                    }

                    //处理控件
                    FillSubControls(form.Controls, langtable);

                    FillProps(form, langtable);
                }
                catch (Exception)
                {
                }

                // The write-back runs even when applying failed, so the file still gets entries
                // for this form.
                OutInfos(form, frmName);
            }
        }

        /// <summary>
        /// 填充控件文字数据
        /// </summary>
        public static void FillSubControls(Control.ControlCollection controls, Hashtable langtable)
        {
            foreach (Control control in controls)
            {
                if (langtable.Contains(control.Name.ToLower()))
                {
                    BaseControl(control, langtable);
                }

                if (control.Controls.Count > 0)
                {
                    FillSubControls(control.Controls, langtable);
                }
            }
        }

        private static void BaseControl(Control control, Hashtable langtable)
        {
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string text = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(text))
                {
                    control.Text = text;
                }
            }
        }
        /// <summary>
        /// 处理窗体字段字符串
        /// </summary>
        /// <param name="form">窗体</param>
        public static void FillProps(object form, Hashtable langtable)
        {
            FieldInfo[] fis = form.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                for (int i = 0; i < fis.Length; i++)
                {
                    Application.DoEvents();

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
                    else if (typeof(ToolStripMenuItem) == fis[i].FieldType)
                    {
                        SetToolStripMenuItem(fis[i], form, langtable);
                    }
                    else if (typeof(DataGridViewTextBoxColumn) == fis[i].FieldType)
                    {
                        SetDataGridViewTextBoxColumn(fis[i], form, langtable);
                    }
                    else if (typeof(DataGridViewCheckBoxColumn) == fis[i].FieldType)
                    {
                        SetDataGridViewCheckBoxColumn(fis[i], form, langtable);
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
                    else if (typeof(ToolStripStatusLabel) == fis[i].FieldType)
                    {
                        SetToolStripStatusLabel(fis[i], form, langtable);
                    }
                    else if (typeof(ComboBox) == fis[i].FieldType)
                    {
                    }
                    else if (typeof(DataGridViewComboBoxColumn) == fis[i].FieldType)
                    {
                        SetDataGridViewComboBoxColumn(fis[i], form, langtable);
                    } 
                    else if (typeof(TextBox) == fis[i].FieldType)
                    {
                        LocalizeWinFormTextBox(fis[i], form, langtable);
                    }

                    //自定义控件
                    if (typeof(UserControls.LabelX) == fis[i].FieldType)
                    {
                        SetControlTextByName(fis[i].GetValue(form), langtable);
                    }
                    else if (typeof(UserControls.ButtonX) == fis[i].FieldType)
                    {
                        SetControlTextByName(fis[i].GetValue(form), langtable);
                    }
                    else if (typeof(UserControls.ToolStripItemX) == fis[i].FieldType)
                    {
                        SetControlTextByName(fis[i].GetValue(form), langtable);
                    }
                    else if (typeof(UserControls.ToolStripMenuItemX) == fis[i].FieldType)
                    {
                        SetControlTextByName(fis[i].GetValue(form), langtable);
                    }
                    else if (typeof(UserControls.ToolStripButtonX) == fis[i].FieldType)
                    {
                        SetControlTextByName(fis[i].GetValue(form), langtable);
                    }
                    else if (typeof(UserControls.ToolStripDropDownButtonX) == fis[i].FieldType)
                    {
                        SetControlTextByName(fis[i].GetValue(form), langtable);
                    }
                    else if (typeof(UserControls.CheckBoxX) == fis[i].FieldType)
                    {
                        SetControlTextByName(fis[i].GetValue(form), langtable);
                    }
                    else if (typeof(UserControls.RadioButtonX) == fis[i].FieldType)
                    {
                        SetControlTextByName(fis[i].GetValue(form), langtable);
                    }
                    else if (typeof(UserControls.GroupBoxX) == fis[i].FieldType)
                    {
                        SetControlTextByName(fis[i].GetValue(form), langtable);
                    }
                    else if (typeof(UserControls.TabPageX) == fis[i].FieldType)
                    {
                        SetControlTextByName(fis[i].GetValue(form), langtable);
                    }
                    else if (typeof(UserControls.TreeViewX) == fis[i].FieldType)
                    {
                        SetControlTextByName(fis[i].GetValue(form), langtable);
                    }
                    else if (typeof(UserControls.LinkLabelX) == fis[i].FieldType)
                    {
                        SetControlTextByName(fis[i].GetValue(form), langtable);
                    }
                    else if (typeof(UserControls.ToolStripStatusLabelX) == fis[i].FieldType)
                    {
                        SetControlTextByName(fis[i].GetValue(form), langtable);
                    }
                    else if (typeof(UserControls.ComboBoxX) == fis[i].FieldType)
                    {
                    }
                    else if (typeof(UserControls.TextBoxX) == fis[i].FieldType)
                    {
                        SetControlTextByName(fis[i].GetValue(form), langtable);
                    }
                    else if (typeof(UserControls.DateTimePickerX2) == fis[i].FieldType)
                    {
                        UserControls.DateTimePickerX2 dtp = (UserControls.DateTimePickerX2)fis[i].GetValue(form);
                        // Pickers get the shared calendar mode rather than a text.
                        dtp.CalendarMode = GlobalVaribles.CalendarMode;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// 处理Label控件
        /// </summary>
        /// <param name="fieldInfo">FieldInfo元素</param>
        /// <param name="form">窗体</param>
        private static void SetLable(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            Label labTemp = (Label)fieldInfo.GetValue(form);
            if (labTemp != null && langtable.ContainsKey(labTemp.Name.ToLower()))
            {
                BaseControl(labTemp, langtable);
            }
        }

        private static void SetBotton(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            Button btnTemp = (Button)fieldInfo.GetValue(form);
            if (btnTemp != null && langtable.ContainsKey(btnTemp.Name.ToLower()))
            {
                BaseControl(btnTemp, langtable);
            }
        }

        private static void SetToolStripItem(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            ToolStripItem tstp = (ToolStripItem)fieldInfo.GetValue(form);
            if (tstp != null && langtable.ContainsKey(tstp.Name.ToLower()))
            {
                string text = (string)langtable[tstp.Name.ToLower()];
                if (!string.IsNullOrEmpty(text))
                {
                    tstp.Text = text;
                }
            }
        }

        private static void SetToolStripMenuItem(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            ToolStripMenuItem tstp = (ToolStripMenuItem)fieldInfo.GetValue(form);
            if (tstp != null && langtable.ContainsKey(tstp.Name.ToLower()))
            {
                string text = (string)langtable[tstp.Name.ToLower()];
                if (!string.IsNullOrEmpty(text))
                {
                    tstp.Text = text;
                }
            }
        }

        private static void SetDataGridViewTextBoxColumn(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            DataGridViewTextBoxColumn dvtbc = (DataGridViewTextBoxColumn)fieldInfo.GetValue(form);
            if (dvtbc != null && langtable.ContainsKey(dvtbc.Name.ToLower()))
            {
                string text = (string)langtable[dvtbc.Name.ToLower()];
                if (!string.IsNullOrEmpty(text))
                {
                    dvtbc.HeaderText = text;
                }
            }
        }

        private static void SetDataGridViewCheckBoxColumn(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            DataGridViewCheckBoxColumn dvcbc = (DataGridViewCheckBoxColumn)fieldInfo.GetValue(form);
            if (dvcbc != null && langtable.ContainsKey(dvcbc.Name.ToLower()))
            {
                string text = (string)langtable[dvcbc.Name.ToLower()];
                if (!string.IsNullOrEmpty(text))
                {
                    dvcbc.HeaderText = text;
                }
            }
        }

        private static void SetToolStripButton(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            ToolStripButton tsbtn = (ToolStripButton)fieldInfo.GetValue(form);
            if (tsbtn != null && langtable.ContainsKey(tsbtn.Name.ToLower()))
            {
                string text = (string)langtable[tsbtn.Name.ToLower()];
                if (!string.IsNullOrEmpty(text))
                {
                    tsbtn.Text = text;
                }
            }
        }

        private static void SetToolStripDropDownButton(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            ToolStripDropDownButton tstp = (ToolStripDropDownButton)fieldInfo.GetValue(form);
            if (tstp != null && langtable.ContainsKey(tstp.Name.ToLower()))
            {
                string text = (string)langtable[tstp.Name.ToLower()];
                if (!string.IsNullOrEmpty(text))
                {
                    tstp.Text = text;
                }
            }
        }

        private static void SetCheckBox(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            CheckBox cbx = (CheckBox)fieldInfo.GetValue(form);
            if (cbx != null && langtable.ContainsKey(cbx.Name.ToLower()))
            {
                string text = (string)langtable[cbx.Name.ToLower()];
                if (!string.IsNullOrEmpty(text))
                {
                    cbx.Text = text;
                }
            }
        }

        private static void SetRadioButton(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            RadioButton rdb = (RadioButton)fieldInfo.GetValue(form);
            if (rdb != null && langtable.ContainsKey(rdb.Name.ToLower()))
            {
                string text = (string)langtable[rdb.Name.ToLower()];
                if (!string.IsNullOrEmpty(text))
                {
                    rdb.Text = text;
                }
            }
        }

        private static void SetColumnHeader(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            ColumnHeader colhdr = (ColumnHeader)fieldInfo.GetValue(form);
            if (colhdr != null && langtable.ContainsKey(colhdr.Name.ToLower()))
            {
                string text = (string)langtable[colhdr.Name.ToLower()];
                if (!string.IsNullOrEmpty(text))
                {
                    colhdr.Text = text;
                }
            }
        }

        private static void SetGroupBox(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            GroupBox gpbx = (GroupBox)fieldInfo.GetValue(form);
            if (gpbx != null && langtable.ContainsKey(gpbx.Name.ToLower()))
            {
                string text = (string)langtable[gpbx.Name.ToLower()];
                if (!string.IsNullOrEmpty(text))
                {
                    gpbx.Text = text;
                }
            }
        }

        private static void SetTabPage(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            TabPage tabp = (TabPage)fieldInfo.GetValue(form);
            if (tabp != null && langtable.ContainsKey(tabp.Name.ToLower()))
            {
                string text = (string)langtable[tabp.Name.ToLower()];
                if (!string.IsNullOrEmpty(text))
                {
                    tabp.Text = text;
                }
            }
        }

        /// <summary>
        /// Only root nodes and their direct children are translated; deeper levels are left
        /// unchanged. A node with no entry gives null and keeps its text.
        /// </summary>
        private static void SetTreeView(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            TreeView tvw = (TreeView)fieldInfo.GetValue(form);
            if (tvw != null)
            {
                foreach (TreeNode tn in tvw.Nodes)
                {
                    string text = (string)langtable[tn.Name.ToLower()];
                    if (!string.IsNullOrEmpty(text))
                    {
                        tn.Text = (string)langtable[tn.Name.ToLower()];
                    }

                    foreach (TreeNode childtn in tn.Nodes)
                    {
                        text = (string)langtable[childtn.Name.ToLower()];
                        if (!string.IsNullOrEmpty(text))
                        {
                            childtn.Text = text;
                        }
                    }
                }
            }
        }

        private static void SetLinkLabel(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            LinkLabel linklbl = (LinkLabel)fieldInfo.GetValue(form);
            if (linklbl != null && langtable.ContainsKey(linklbl.Name.ToLower()))
            {
                string text = (string)langtable[linklbl.Name.ToLower()];
                if (!string.IsNullOrEmpty(text))
                {
                    linklbl.Text = text;
                }
            }
        }

        private static void SetToolStripStatusLabel(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            ToolStripStatusLabel tssl = (ToolStripStatusLabel)fieldInfo.GetValue(form);
            if (tssl != null && langtable.ContainsKey(tssl.Name.ToLower()))
            {
                string text = (string)langtable[tssl.Name.ToLower()];
                if (!string.IsNullOrEmpty(text))
                {
                    tssl.Text = text;
                }
            }
        }

        private static void SetDataGridViewComboBoxColumn(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            DataGridViewComboBoxColumn dvcbc = (DataGridViewComboBoxColumn)fieldInfo.GetValue(form);
            if (dvcbc != null && langtable.ContainsKey(dvcbc.Name.ToLower()))
            {
                string text = (string)langtable[dvcbc.Name.ToLower()];
                if (!string.IsNullOrEmpty(text))
                {
                    dvcbc.HeaderText = text;
                }
            }
        }

        private static void LocalizeWinFormTextBox(FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            TextBox tb = fieldInfo.GetValue(form) as TextBox;
            if (form != null && langtable != null)
            {
            }
        }

        /// <summary>
        /// 处理自定义控件
        /// </summary>
        private static void SetControlTextByName(dynamic control, Hashtable langtable)
        {
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string text = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(text))
                {
                    control.Text = text;
                }
            }
        }

        /// <summary>
        /// Writes the form title and the current text of each matched field into the form's
        /// Controls node, then saves the whole document to disk.
        /// </summary>
        public static void OutInfos(object form, string formName)
        {
            if (!string.IsNullOrEmpty(formName))
            {
                XmlNode node = GetFromControlsNode(formName);
                if (node != null)
                {
                    FieldInfo[] fis = form.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    try
                    {
                        Form frm = form as Form;
                        if (frm != null)
                        {
                            SetControlNodeValue(formName, frm.Text, node);
                        }

                        // Unlike FillProps, table layout panels are handled here, and their direct
                        // children are written through OutInfo.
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
                            else if (typeof(DataGridViewTextBoxColumn) == fis[i].FieldType)
                            {
                                OutDataGridViewTextBoxColumn(fis[i], form, node);
                            }
                            else if (typeof(DataGridViewCheckBoxColumn) == fis[i].FieldType)
                            {
                                OutDataGridViewCheckBoxColumn(fis[i], form, node);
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
                            else if (typeof(TabPage) == fis[i].FieldType)
                            {
                                OutTabPage(fis[i], form, node);
                            }
                            else if (typeof(TreeView) == fis[i].FieldType)
                            {
                                OutTreeView(fis[i], form, node);
                            }
                            else if (typeof(LinkLabel) == fis[i].FieldType)
                            {
                                OutLinkLabel(fis[i], form, node);
                            }
                            else if (typeof(ToolStripStatusLabel) == fis[i].FieldType)
                            {
                                OutToolStripStatusLabel(fis[i], form, node);
                            }
                            else if (typeof(DataGridViewComboBoxColumn) == fis[i].FieldType)
                            {
                                OutDataGridViewComboBoxColumn(fis[i], form, node);
                            }
                            else if (typeof(TableLayoutPanel) == fis[i].FieldType)
                            {
                                OutTableLayoutPanel(fis[i], form, node, formName);
                            }
                            else if (typeof(UserControls.LabelX) == fis[i].FieldType)
                            {
                                OutLableX(fis[i], form, node);
                            }
                            else if (typeof(UserControls.ButtonX) == fis[i].FieldType)
                            {
                                OutBottonX(fis[i], form, node);
                            }
                            else if (typeof(UserControls.ToolStripItemX) == fis[i].FieldType)
                            {
                                OutToolStripItemX(fis[i], form, node);
                            }
                            else if (typeof(UserControls.ToolStripMenuItemX) == fis[i].FieldType)
                            {
                                OutToolStripMenuItemX(fis[i], form, node);
                            }
                            else if (typeof(UserControls.ToolStripButtonX) == fis[i].FieldType)
                            {
                                OutToolStripButtonX(fis[i], form, node);
                            }
                            else if (typeof(UserControls.ToolStripDropDownButtonX) == fis[i].FieldType)
                            {
                                OutToolStripDropDownButtonX(fis[i], form, node);
                            }
                            else if (typeof(UserControls.CheckBoxX) == fis[i].FieldType)
                            {
                                OutCheckBoxX(fis[i], form, node);
                            }
                            else if (typeof(UserControls.RadioButtonX) == fis[i].FieldType)
                            {
                                OutRadioButtonX(fis[i], form, node);
                            }
                            else if (typeof(UserControls.GroupBoxX) == fis[i].FieldType)
                            {
                                OutGroupBoxX(fis[i], form, node);
                            }
                            else if (typeof(UserControls.TabPageX) == fis[i].FieldType)
                            {
                                OutTabPageX(fis[i], form, node);
                            }
                            else if (typeof(UserControls.LinkLabelX) == fis[i].FieldType)
                            {
                                OutLinkLabelX(fis[i], form, node);
                            }
                            else if (typeof(UserControls.ToolStripStatusLabelX) == fis[i].FieldType)
                            {
                                OutToolStripStatusLabelX(fis[i], form, node);
                            }
                            else if (typeof(UserControls.TreeViewX) == fis[i].FieldType)
                            {
                                OutTreeViewX(fis[i], form, node);
                            }
                            else if (typeof(UserControls.TableLayoutPanelX) == fis[i].FieldType)
                            {
                                OutTableLayoutPanelX(fis[i], form, node, formName);
                            }
                        }

                        Save();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Writes the direct children of one container, matched by exact runtime type, and saves.
        /// Nested containers inside it are not followed.
        /// </summary>
        public static void OutInfo(object form, string formName, Control control)
        {
            if (!string.IsNullOrEmpty(formName))
            {
                XmlNode node = GetFromControlsNode(formName);
                if (node != null)
                {
                    Control.ControlCollection controls = control.Controls;
                    try
                    {
                        Form frm = form as Form;
                        if (frm != null)
                        {
                            SetControlNodeValue(formName, frm.Text, node);
                        }

                        for (int i = 0; i < controls.Count; i++)
                        {
                            Application.DoEvents();

                            if (typeof(Label) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(Button) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(ToolStripItem) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(ToolStripMenuItem) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(DataGridViewTextBoxColumn) == controls[i].GetType())
                            {
                                OutControlNameHeaderHext(controls[i], node);
                            }
                            else if (typeof(DataGridViewCheckBoxColumn) == controls[i].GetType())
                            {
                                OutControlNameHeaderHext(controls[i], node);
                            }
                            else if (typeof(ToolStripButton) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(ToolStripDropDownButton) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(CheckBox) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(RadioButton) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(ColumnHeader) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(GroupBox) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(TabPage) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(TreeView) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(LinkLabel) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(ToolStripStatusLabel) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(DataGridViewComboBoxColumn) == controls[i].GetType())
                            {
                                OutControlNameHeaderHext(controls[i], node);
                            }
                            else if (typeof(TableLayoutPanel) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(UserControls.LabelX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(UserControls.ButtonX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(UserControls.ToolStripItemX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(UserControls.ToolStripMenuItemX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(UserControls.ToolStripButtonX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(UserControls.ToolStripDropDownButtonX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(UserControls.CheckBoxX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(UserControls.RadioButtonX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(UserControls.GroupBoxX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(UserControls.TabPageX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(UserControls.LinkLabelX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(UserControls.ToolStripStatusLabelX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                        }

                        Save();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Finds the Controls element of the named form. A matching Form needs Name as its first
        /// child, and the second child is returned. When none matches, a new Form/Name/Controls set
        /// is added, so this only returns null when no document is loaded.
        /// </summary>
        private static XmlNode GetFromControlsNode(string frmName)
        {
            if (root == null)
            {
                string tmp = Lang;
            }

            if (root != null)
            {
                XmlNodeList nodes = root.ChildNodes;
                if (nodes != null && nodes.Count > 0)
                {
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        if (nodes[i].Name.ToLower() == "form")
                        {
                            XmlNodeList childnodes = nodes[i].ChildNodes;
                            if (childnodes != null && childnodes.Count > 1 && childnodes[0].Name.ToLower() == "name")
                            {
                                // The form name is matched case sensitively here, unlike the
                                // control names inside.
                                if (childnodes[0].InnerText == frmName)
                                {
                                    return childnodes[1];
                                }
                            }
                        }
                    }
                }

                XmlNode frmnode = doc.CreateNode(XmlNodeType.Element, "Form", "");
                root.AppendChild(frmnode);
                XmlNode nResource = doc.CreateNode(XmlNodeType.Element, "Name", "");
                // The name is set through InnerXml, so the form name is parsed as markup.
                nResource.InnerXml = frmName;
                frmnode.AppendChild(nResource);
                nResource = doc.CreateNode(XmlNodeType.Element, "Controls", "");
                frmnode.AppendChild(nResource);
                return nResource;
            }
            return null;
        }

        /// <summary>
        /// Inserts or updates a Control entry. The match is on the first attribute's value,
        /// ignoring case, and the second attribute takes the new text. Only elements with exactly
        /// two attributes are looked at.
        /// </summary>
        private static void SetControlNodeValue(string nodeName, string nodeValue, XmlNode node)
        {
            if (node != null)
            {
                XmlNodeList childnodes = node.ChildNodes;
                bool bIsExit = false;
                if (childnodes != null && childnodes.Count > 0)
                {
                    for (int i = 0; i < childnodes.Count; i++)
                    {
                        if ((childnodes[i].Attributes != null && childnodes[i].Attributes.Count == 2)
                             && (childnodes[i].Attributes[0].Value.ToLower() == nodeName.ToLower()))
                        {
                            childnodes[i].Attributes[1].Value = nodeValue;
                            bIsExit = true;
                            break;
                        }
                    }
                }

                if (!bIsExit)
                {
                    XmlNode inode = doc.CreateNode(XmlNodeType.Element, "Control", "");
                    XmlAttribute attribute = doc.CreateAttribute("name");
                    attribute.Value = nodeName;
                    inode.Attributes.Append(attribute);
                    attribute = doc.CreateAttribute("text");
                    attribute.Value = nodeValue;
                    inode.Attributes.Append(attribute);
                    node.AppendChild(inode);
                }
            }
        }

        public static void OutControlNameText(dynamic control, XmlNode node)
        {
            if (control != null)
            {
                SetControlNodeValue(control.Name, control.Text, node);
            }
        }

        public static void OutControlNameHeaderHext(dynamic control, XmlNode node)
        {
            if (control != null)
            {
                SetControlNodeValue(control.Name, control.HeaderText, node);
            }
        }

        private static void OutLable(FieldInfo fieldInfo, object form, XmlNode node)
        {
            Label lbl = (Label)fieldInfo.GetValue(form);
            OutControlNameText(lbl, node);
        }

        private static void OutBotton(FieldInfo fieldInfo, object form, XmlNode node)
        {
            Button btn = (Button)fieldInfo.GetValue(form);
            OutControlNameText(btn, node);
        }

        private static void OutToolStripItem(FieldInfo fieldInfo, object form, XmlNode node)
        {
            ToolStripItem tspd = (ToolStripItem)fieldInfo.GetValue(form);
            OutControlNameText(tspd, node);
        }

        private static void OutToolStripMenuItem(FieldInfo fieldInfo, object form, XmlNode node)
        {
            ToolStripMenuItem tst = (ToolStripMenuItem)fieldInfo.GetValue(form);
            OutControlNameText(tst, node);
        }

        private static void OutDataGridViewTextBoxColumn(FieldInfo fieldInfo, object form, XmlNode node)
        {
            DataGridViewTextBoxColumn dvcb = (DataGridViewTextBoxColumn)fieldInfo.GetValue(form);
            OutControlNameHeaderHext(dvcb, node);
        }

        private static void OutDataGridViewCheckBoxColumn(FieldInfo fieldInfo, object form, XmlNode node)
        {
            DataGridViewCheckBoxColumn dvcb = (DataGridViewCheckBoxColumn)fieldInfo.GetValue(form);
            OutControlNameHeaderHext(dvcb, node);
        }

        private static void OutToolStripButton(FieldInfo fieldInfo, object form, XmlNode node)
        {
            ToolStripButton tsbtn = (ToolStripButton)fieldInfo.GetValue(form);
            OutControlNameText(tsbtn, node);
        }

        private static void OutToolStripDropDownButton(FieldInfo fieldInfo, object form, XmlNode node)
        {
            ToolStripDropDownButton tslb = (ToolStripDropDownButton)fieldInfo.GetValue(form);
            OutControlNameText(tslb, node);
        }

        private static void OutCheckBox(FieldInfo fieldInfo, object form, XmlNode node)
        {
            CheckBox cbx = (CheckBox)fieldInfo.GetValue(form);
            OutControlNameText(cbx, node);
        }

        private static void OutRadioButton(FieldInfo fieldInfo, object form, XmlNode node)
        {
            RadioButton rbtn = (RadioButton)fieldInfo.GetValue(form);
            OutControlNameText(rbtn, node);
        }

        private static void OutColumnHeader(FieldInfo fieldInfo, object form, XmlNode node)
        {
            ColumnHeader colhdr = (ColumnHeader)fieldInfo.GetValue(form);
            OutControlNameText(colhdr, node);
        }

        private static void OutGroupBox(FieldInfo fieldInfo, object form, XmlNode node)
        {
            GroupBox gpbx = (GroupBox)fieldInfo.GetValue(form);
            OutControlNameText(gpbx, node);
        }

        private static void OutTabPage(FieldInfo fieldInfo, object form, XmlNode node)
        {
            TabPage tbp = (TabPage)fieldInfo.GetValue(form);
            OutControlNameText(tbp, node);
        }

        private static void OutTreeView(FieldInfo fieldInfo, object form, XmlNode node)
        {
        }

        private static void OutLinkLabel(FieldInfo fieldInfo, object form, XmlNode node)
        {
            LinkLabel linklbl = (LinkLabel)fieldInfo.GetValue(form);
            OutControlNameText(linklbl, node);
        }

        private static void OutToolStripStatusLabel(FieldInfo fieldInfo, object form, XmlNode node)
        {
            ToolStripStatusLabel tssl = (ToolStripStatusLabel)fieldInfo.GetValue(form);
            OutControlNameText(tssl, node);
        }

        private static void OutDataGridViewComboBoxColumn(FieldInfo fieldInfo, object form, XmlNode node)
        {
            DataGridViewComboBoxColumn dvccbc = (DataGridViewComboBoxColumn)fieldInfo.GetValue(form);
            OutControlNameHeaderHext(dvccbc, node);
        }

        private static void OutTableLayoutPanel(FieldInfo fieldInfo, object form, XmlNode node, string formName)
        {
            TableLayoutPanel tlp = (TableLayoutPanel)fieldInfo.GetValue(form);
            if (tlp != null)
            {
                OutInfo(form, formName, tlp);
            }
        }

        private static void OutTableLayoutPanelX(FieldInfo fieldInfo, object form, XmlNode node, string formName)
        {
            UserControls.TableLayoutPanelX tlp = (UserControls.TableLayoutPanelX)fieldInfo.GetValue(form);
            if (tlp != null)
            {
                OutInfo(form, formName, tlp);
            }
        }


        private static void OutLableX(FieldInfo fieldInfo, object form, XmlNode node)
        {
            UserControls.LabelX lbl = (UserControls.LabelX)fieldInfo.GetValue(form);
            OutControlNameText(lbl, node);
        }

        private static void OutCheckBoxX(FieldInfo fieldInfo, object form, XmlNode node)
        {
            UserControls.CheckBoxX cbx = (UserControls.CheckBoxX)fieldInfo.GetValue(form);
            OutControlNameText(cbx, node);
        }

        private static void OutToolStripDropDownButtonX(FieldInfo fieldInfo, object form, XmlNode node)
        {
            UserControls.ToolStripDropDownButtonX tslb = (UserControls.ToolStripDropDownButtonX)fieldInfo.GetValue(form);
            OutControlNameText(tslb, node);
        }

        private static void OutToolStripStatusLabelX(FieldInfo fieldInfo, object form, XmlNode node)
        {
            UserControls.ToolStripStatusLabelX tssl = (UserControls.ToolStripStatusLabelX)fieldInfo.GetValue(form);
            OutControlNameText(tssl, node);
        }

        private static void OutToolStripButtonX(FieldInfo fieldInfo, object form, XmlNode node)
        {
            UserControls.ToolStripButtonX tsbtn = (UserControls.ToolStripButtonX)fieldInfo.GetValue(form);
            OutControlNameText(tsbtn, node);
        }

        private static void OutToolStripMenuItemX(FieldInfo fieldInfo, object form, XmlNode node)
        {
            UserControls.ToolStripMenuItemX tst = (UserControls.ToolStripMenuItemX)fieldInfo.GetValue(form);
            OutControlNameText(tst, node);
        }
        private static void OutBottonX(FieldInfo fieldInfo, object form, XmlNode node)
        {
            UserControls.ButtonX btn = (UserControls.ButtonX)fieldInfo.GetValue(form);
            OutControlNameText(btn, node);
        }

        private static void OutToolStripItemX(FieldInfo fieldInfo, object form, XmlNode node)
        {
            UserControls.ToolStripItemX tspd = (UserControls.ToolStripItemX)fieldInfo.GetValue(form);
            OutControlNameText(tspd, node);
        }

        private static void OutLinkLabelX(FieldInfo fieldInfo, object form, XmlNode node)
        {
            UserControls.LinkLabelX linklbl = (UserControls.LinkLabelX)fieldInfo.GetValue(form);
            OutControlNameText(linklbl, node);
        }

        private static void OutTabPageX(FieldInfo fieldInfo, object form, XmlNode node)
        {
            UserControls.TabPageX tbp = (UserControls.TabPageX)fieldInfo.GetValue(form);
            OutControlNameText(tbp, node);
        }

        private static void OutGroupBoxX(FieldInfo fieldInfo, object form, XmlNode node)
        {
            UserControls.GroupBoxX gpbx = (UserControls.GroupBoxX)fieldInfo.GetValue(form);
            OutControlNameText(gpbx, node);
        }

        private static void OutRadioButtonX(FieldInfo fieldInfo, object form, XmlNode node)
        {
            UserControls.RadioButtonX rbtn = (UserControls.RadioButtonX)fieldInfo.GetValue(form);
            OutControlNameText(rbtn, node);
        }

        private static void OutTreeViewX(FieldInfo fieldInfo, object form, XmlNode node)
        {
        }



        /// <summary>
        /// 自动生成语言文件
        /// </summary>
        /// <param name="classes">程序集</param>
        /// <param name="SolutionPath">解决方案路径</param>
        public static void GenerateLanguageFile(Type[] classes, string SolutionPath, out Dictionary<string, ConstructorInfo> dicFailedType)
        {
            // An out parameter must be set before the try, because the catch may leave the method
            // before GenerateControlLang assigns it.
            dicFailedType = null;

            try
            {
                //处理控件语言文件
                GenerateControlLang(classes, out dicFailedType);

                DirectoryInfo solutionDirInfo = new DirectoryInfo(Path.GetDirectoryName(SolutionPath));
                if (solutionDirInfo != null)
                {
                    GenerateMsgLang(solutionDirInfo);
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// 生成文本文件
        /// </summary>
        static void GenerateControlLang(Type[] classes, out Dictionary<string, ConstructorInfo> dicFailedType)
        {
            bool isCreateInstance;
            object[] invoke_params;
            ParameterInfo[] parameters;
            ConstructorInfo[] constructors;
            Dictionary<Type, object> dicDefaultValue;

            invoke_params = null;
            dicDefaultValue = GetTypeDefaultValue();
            dicFailedType = new Dictionary<string, ConstructorInfo>();

            if (classes == null)
                return;

            foreach (Type t in classes)
            {
                if (t.IsSubclassOf(typeof(Form)) || t.IsSubclassOf(typeof(UserControl)))
                {
                    constructors = t.GetConstructors();

                    for (int i = 0; i < constructors.Length; i++)
                    {
                        isCreateInstance = true;
                        invoke_params = null;
                        parameters = constructors[i].GetParameters();

                        if (parameters != null && parameters.Length > 0)
                        {
                            invoke_params = new object[parameters.Length];
                            foreach (ParameterInfo pi in parameters)
                            {
                                // A constructor with even one parameter type missing from the
                                // default table is never called. It is recorded under
                                // "FullName:index" instead, where index is its position in
                                // GetConstructors.
                                if (!dicDefaultValue.ContainsKey(pi.ParameterType))
                                {
                                    isCreateInstance = false;
                                    dicFailedType.Add(t.FullName + ":" + i.ToString(), constructors[i]);
                                    break;
                                }
                                // Filled by Position rather than loop order, so the argument array
                                // always matches the constructor's parameter order.
                                invoke_params[pi.Position] = dicDefaultValue[pi.ParameterType];
                            }

                            if (isCreateInstance)
                            {
                                try
                                {
                                    // Exceptions from a constructor are swallowed so that one
                                    // failing form does not stop the rest of the list.
                                    Activator.CreateInstance(t, invoke_params);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        else
                        {
                            try
                            {
                                Activator.CreateInstance(t);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 生成消息语言文件
        /// </summary>
        static void GenerateMsgLang(DirectoryInfo dirInfo)
        {
            const string STR_SEARCH_PATTERN_CONTROL = "ShowMsgInfos.GetInfo(\"";
            const string STR_SEARCH_PATTERN_END_FLAG_CONTROL = "\"";//字符分隔符

            const string STR_SEARCH_PATTERN_END_FLAG_MSG = "\"";//字符分隔符

            int index;
            int next_index;
            FileInfo[] fileInfos;
            DirectoryInfo[] dirInfos;
            FileStream ofs = null;
            StreamReader sr_Source = null;

            if (dirInfo == null)
                return;

            fileInfos = dirInfo.GetFiles();
            if (fileInfos != null && fileInfos.Length > 0)
            {
                for (int i = 0; i < fileInfos.Length; i++)
                {
                    // EndsWith is case sensitive here, so a file ending in ".CS" is skipped.
                    if (fileInfos[i].Name.EndsWith(".cs"))
                    {
                        try
                        {
                            ofs = File.Open(fileInfos[i].FullName, FileMode.Open);
                            sr_Source = new StreamReader(ofs);

                            string stKey;
                            string stValue;
                            // CRLF pairs are stripped and the `", "` between the key and the text
                            // becomes `","`, so that the fixed offsets below line up. Spaces inside
                            // the default texts are kept.
                            string strextract = sr_Source.ReadToEnd().Replace("\", \"", "\",\"").Replace("\r\n", "");

                            index = strextract.IndexOf(STR_SEARCH_PATTERN_CONTROL);
                            // The test is greater than zero, not zero or more, so a match at the
                            // very start of the stripped file is never picked up.
                            while (index > 0)
                            {
                                //数据初始化
                                stKey = stValue = string.Empty;

                                // The search for the closing quote starts one character after the
                                // opening quote, so a key must be at least one character long. An
                                // empty key would make the next quote its end.
                                next_index = strextract.IndexOf(STR_SEARCH_PATTERN_END_FLAG_CONTROL, index + STR_SEARCH_PATTERN_CONTROL.Length + 1);
                                if (next_index > 0)
                                {
                                    stKey = strextract.Substring(index + STR_SEARCH_PATTERN_CONTROL.Length, next_index - index - STR_SEARCH_PATTERN_CONTROL.Length);

                                    // Lands three characters past the closing quote of the key,
                                    // which skips the quote, the comma and the opening quote of a
                                    // second string argument.
                                    // The two Length terms cancel out.
                                    index = next_index + STR_SEARCH_PATTERN_CONTROL.Length - STR_SEARCH_PATTERN_CONTROL.Length + 3;

                                    next_index = strextract.IndexOf(STR_SEARCH_PATTERN_END_FLAG_MSG, index);
                                    if (index > 0 && next_index > 0)
                                    {
                                        stValue = strextract.Substring(index, next_index - index);
                                    }

                                    if (!string.IsNullOrEmpty(stKey))
                                    {
                                        // Each key found is passed on with its text from the
                                        // source as the second argument. What GetInfo does with
                                        // the pair is decided in ShowMsgInfos.
                                        ShowMsgInfos.GetInfo(stKey, stValue);
                                    }
                                }

                                // If no closing quote was found, next_index is -1 here and IndexOf
                                // throws. The catch below then closes the file and moves on to the
                                // next one.
                                index = strextract.IndexOf(STR_SEARCH_PATTERN_CONTROL, next_index);
                            }

                            sr_Source.Close();
                            ofs.Close();

                            sr_Source = null;
                            ofs = null;
                        }
                        catch (Exception)
                        {
                            // Streams are closed by hand on both paths, because a read or parse
                            // failure on one file must not stop the scan or leave the file open.
                            if (sr_Source != null)
                            {
                                sr_Source.Close();
                                sr_Source = null;
                            }

                            if (ofs != null)
                            {
                                ofs.Close();
                                ofs = null;
                            }
                        }
                    }
                }
            }

            dirInfos = dirInfo.GetDirectories();
            if (dirInfos != null && dirInfos.Length > 0)
            {
                foreach (DirectoryInfo dir in dirInfos)
                {
                    GenerateMsgLang(dir);
                }
            }
        }

        public static Dictionary<Type, object> GetTypeDefaultValue()
        {
            Dictionary<Type, object> dicDefaultValue = new Dictionary<Type, object>()
            {
              {typeof(bool),false},
              {typeof(byte),         (byte)1},
              {typeof(sbyte),        (sbyte)1},
              {typeof(char),        '1'},
              {typeof(decimal),      1},
              {typeof(double),       1},
              {typeof(float),        1},
              {typeof(short),        (short)1},
              {typeof(ushort),       (ushort)1},
              {typeof(int),          1},
              {typeof(uint),         (uint)1},
              {typeof(long),         1},
              {typeof(ulong),        (ulong)1},
              {typeof(string),       "1"},
            };

            List<int> lstParam = new List<int>();
            lstParam.Add(1);
            dicDefaultValue.Add(typeof(List<int>), lstParam);

            return dicDefaultValue;
        }


        /// <summary>
        /// 保存文件
        /// </summary>
        public static void Save()
        {
            doc.Save(Path.GetDirectoryName(Application.ExecutablePath) + "\\Languages\\language_" + m_lang + ".xml");
        }

        /// <summary>
        /// Returns the first root child with this name, adding an empty one when it is missing.
        /// This changes the document in memory but does not save it.
        /// </summary>
        public static XmlNode GetRootNode(string nodeName)
        {
            if (root == null)
            {
                string tmp = Lang;
            }

            if (root != null)
            {
                XmlNode node = root.SelectSingleNode(nodeName);
                if (node == null)
                {
                    node = doc.CreateNode(XmlNodeType.Element, nodeName, "");
                    root.AppendChild(node);
                }

                return node;
            }
            return null;
        }

        /// <summary>
        /// Inserts or updates an Add element under the node. By default the names are compared
        /// after upper-casing only the letters a to z. The nodeName is placed in the XPath as is,
        /// so a quote in it breaks the query.
        /// </summary>
        public static void SetAddNodeValue(string nodeName, string nodeValue, XmlNode node, bool CaseSensitive = false)
        {
            if (node != null)
            {
                XmlNodeList childnodes = node.ChildNodes;
                bool bIsExit = false;
                if (childnodes != null && childnodes.Count > 0)
                {
                    XmlNode childnode;
                    if (CaseSensitive)
                    {
                        childnode = node.SelectSingleNode("Add[@name='" + nodeName + "']");
                    }
                    else
                    {
                        childnode = node.SelectSingleNode("Add[translate(@name, 'abcdefghijklmnopqrstuvwxyz', 'ABCDEFGHIJKLMNOPQRSTUVWXYZ') = '" + nodeName.ToUpper() + "']");
                    }

                    if (childnode != null)
                    {
                        bIsExit = true;
                        // This assumes the matched element has a "value" attribute. Without one,
                        // the indexer returns null and this line throws.
                        childnode.Attributes["value"].Value = nodeValue;
                    }
                }

                if (!bIsExit)
                {
                    XmlNode inode = doc.CreateNode(XmlNodeType.Element, "Add", "");
                    XmlAttribute attribute = doc.CreateAttribute("name");
                    attribute.Value = nodeName;
                    inode.Attributes.Append(attribute);
                    attribute = doc.CreateAttribute("value");
                    attribute.Value = nodeValue;
                    inode.Attributes.Append(attribute);
                    node.AppendChild(inode);
                }
            }
        }

        public static string GetAddNodeValueByName(string nodeName, XmlNode node, bool CaseSensitive = false)
        {
            string value = string.Empty;
            if (node != null)
            {
                XmlNodeList childnodes = node.ChildNodes;
                if (childnodes != null && childnodes.Count > 0)
                {
                    XmlNode childnode;
                    if (CaseSensitive)
                    {
                        childnode = node.SelectSingleNode("Add[@name='" + nodeName + "']");
                    }
                    else
                    {
                        childnode = node.SelectSingleNode("Add[translate(@name, 'abcdefghijklmnopqrstuvwxyz', 'ABCDEFGHIJKLMNOPQRSTUVWXYZ') = '" + nodeName.ToUpper() + "']");
                    }

                    if (childnode != null)
                    {
                        value = childnode.Attributes["value"].Value;
                    }
                }
            }
            return value;
        }

        private static void SetFormBackImg(Form frm, System.Drawing.Color bgColor)
        {
            System.Drawing.Bitmap bp;
            System.Drawing.SolidBrush slbsh = new System.Drawing.SolidBrush(bgColor);
            bp = new System.Drawing.Bitmap(frm.ClientSize.Width, frm.ClientSize.Height);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bp);
            g.FillRectangle(slbsh, new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), frm.ClientSize));
            frm.BackgroundImage = bp;
            g.Dispose();
        }


        /// <summary>
        /// Widens the drop-down to fit the longest item. When the list scrolls, 16 is added for the
        /// scroll bar. For example, a 90-wide box whose widest item measures 120 with scrolling
        /// gets a drop-down 136 wide. The list is never made narrower than the box.
        /// </summary>
        public static void ComboBoxAutoSize(ComboBox cmb, System.Windows.Forms.UserControl form)
        {
            int maxWidth = 0;
            int VERTICAL_SCROLL_BAR_WIDTH = 0;
            if (cmb.Items.Count > cmb.MaxDropDownItems)
            {
                VERTICAL_SCROLL_BAR_WIDTH = 16;
            }

            System.Drawing.Graphics g = form.CreateGraphics();
            for (int i = 0; i < cmb.Items.Count; i++)
            {
                System.Drawing.SizeF size = g.MeasureString(cmb.Items[i].ToString(), cmb.Font);
                if (maxWidth < (int)size.Width)
                {
                    maxWidth = (int)size.Width + VERTICAL_SCROLL_BAR_WIDTH;
                }
            }

            cmb.DropDownWidth = cmb.Width;

            if (cmb.DropDownWidth < maxWidth)
            {
                cmb.DropDownWidth = maxWidth;
            }
        }

        public static void ComboBoxAutoSize(ComboBox cmb, System.Windows.Forms.Form form)
        {
            int maxWidth = 0;

            int VERTICAL_SCROLL_BAR_WIDTH = 0;
            if (cmb.Items.Count > cmb.MaxDropDownItems)
            {
                VERTICAL_SCROLL_BAR_WIDTH = 16;
            }

            System.Drawing.Graphics g = form.CreateGraphics();
            for (int i = 0; i < cmb.Items.Count; i++)
            {
                System.Drawing.SizeF size = g.MeasureString(cmb.Items[i].ToString(), cmb.Font);
                if (maxWidth < (int)size.Width)
                {
                    maxWidth = (int)size.Width + VERTICAL_SCROLL_BAR_WIDTH;
                }
            }

            cmb.DropDownWidth = cmb.Width;

            if (cmb.DropDownWidth < maxWidth)
            {
                cmb.DropDownWidth = maxWidth;
            }
        }

        /// <summary>
        /// Finds the ComboBox element whose first attribute matches nodeName, ignoring case, and
        /// adds one when missing.
        /// </summary>
        public static XmlNode GetComboxNode(XmlNode node, string nodeName)
        {
            XmlNodeList childnodes = node.ChildNodes;
            if (childnodes != null && childnodes.Count > 0)
            {
                for (int i = 0; i < childnodes.Count; i++)
                {
                    if (childnodes[i].Name.ToLower() == "combobox")
                    {
                        if (childnodes[i].Attributes != null && childnodes[i].Attributes.Count > 0 && childnodes[i].Attributes[0].Value.ToLower() == nodeName.ToLower())
                        {
                            return childnodes[i];
                        }
                    }
                }
            }

            XmlNode cbxnode = doc.CreateNode(XmlNodeType.Element, "ComboBox", "");
            node.AppendChild(cbxnode);
            XmlAttribute attribute = doc.CreateAttribute("name");
            attribute.Value = nodeName;
            cbxnode.Attributes.Append(attribute);

            return cbxnode;
        }

        public static XmlNode GetComboxTypeNode(XmlNode node, string nodeName)
        {
            XmlNodeList childnodes = node.ChildNodes;
            if (childnodes != null && childnodes.Count > 0)
            {
                for (int i = 0; i < childnodes.Count; i++)
                {
                    if (childnodes[i].Name.ToLower() == "type")
                    {
                        if (childnodes[i].Attributes != null && childnodes[i].Attributes.Count > 0 && childnodes[i].Attributes[0].Value.ToLower() == nodeName.ToLower())
                        {
                            return childnodes[i];
                        }
                    }
                }
            }

            XmlNode tpnode = doc.CreateNode(XmlNodeType.Element, "Type", "");
            node.AppendChild(tpnode);
            XmlAttribute attribute = doc.CreateAttribute("name");
            attribute.Value = nodeName;
            tpnode.Attributes.Append(attribute);

            return tpnode;
        }

        /// <summary>
        /// Reads name-to-text tables grouped by Type for one combo box. Keys are lower-cased, and
        /// with duplicates the first one wins. A missing ComboBoxs root or combo box entry is
        /// created empty along the way.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> GetComboxInfo(string nodeName)
        {
            Dictionary<string, Dictionary<string, string>> mlist = new Dictionary<string, Dictionary<string, string>>();
            XmlNode cbxsnode = GetRootNode("ComboBoxs");
            if (cbxsnode != null)
            {
                XmlNode cbxNode = GetComboxNode(cbxsnode, nodeName);
                if (cbxNode != null)
                {
                    XmlNodeList childnodes = cbxNode.ChildNodes;
                    if (childnodes != null && childnodes.Count > 0)
                    {
                        for (int i = 0; i < childnodes.Count; i++)
                        {
                            if (childnodes[i].Name.ToLower() == "type")
                            {
                                if (childnodes[i].Attributes != null && childnodes[i].Attributes.Count > 0)
                                {
                                    if (!mlist.ContainsKey(childnodes[i].Attributes[0].Value.ToLower()))
                                    {
                                        Dictionary<string, string> dirInfo = new Dictionary<string, string>();
                                        mlist.Add(childnodes[i].Attributes[0].Value.ToLower(), dirInfo);

                                        XmlNodeList dirChildList = childnodes[i].ChildNodes;
                                        if (dirChildList != null && dirChildList.Count > 0)
                                        {
                                            for (int j = 0; j < dirChildList.Count; j++)
                                            {
                                                if (dirChildList[j].Attributes != null && dirChildList[j].Attributes.Count >= 2)
                                                {
                                                    if (!dirInfo.ContainsKey(dirChildList[j].Attributes[0].Value.ToLower()))
                                                    {
                                                        dirInfo.Add(dirChildList[j].Attributes[0].Value.ToLower(), dirChildList[j].Attributes[1].Value);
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
            }
            return mlist;
        }

        /// <summary>
        /// Merges the tables into the document in memory, one Type element per key. Save is not
        /// called here.
        /// </summary>
        public static void SetComboxInfo(string nodeName, Dictionary<string, Dictionary<string, string>> mlist)
        {
            XmlNode cbxsnode = GetRootNode("ComboBoxs");
            if (cbxsnode != null && mlist != null)
            {
                XmlNode cbxnode = GetComboxNode(cbxsnode, nodeName);
                if (cbxnode != null)
                {
                    foreach (var item in mlist)
                    {
                        XmlNode tpnode = GetComboxTypeNode(cbxnode, item.Key);
                        if (tpnode != null)
                        {
                            foreach (var subItem in item.Value)
                            {
                                SetAddNodeValue(subItem.Key, subItem.Value, tpnode);
                            }
                        }
                    }
                }
            }
        }
    }
}
