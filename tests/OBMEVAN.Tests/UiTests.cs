using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using LorriNo;
using OBMEVAN.ConfigManager;
using OBMEVAN.Data.Model;
using OBMEVAN.Utils.Dialogs;
using OBMEVAN.Utils.ITables;
using UserControls;
using Utils;
using Xunit;

namespace OBMEVAN.Tests
{
    public class UiTests
    {
        static string ExeDir => Path.GetDirectoryName(Application.ExecutablePath);

        static string LanguageFile => Path.Combine(ExeDir, "Languages", "emnetman_" + initLang.Lang + ".xml");

        static void Click(Control c) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });

        [Fact]
        public void AppSite_KeepsValuesDataTypeAndFont_AcrossSaveAndReload()
        {
            string file = Path.Combine(ExeDir, "AppSite.Xml");
            File.Delete(file);
            var site = new AppSite();
            Assert.Equal("", site.GetNodeValueByName("missing"));
            Assert.Equal(DataType.Access, site.DataType);
            site.SetNodeValue("systemName", "Gate");
            site.DataType = DataType.SqlServer;
            site.SetFont(new Font("Arial", 12, FontStyle.Bold));
            site.Save();

            var reloaded = new AppSite();
            Assert.Same(reloaded, AppSite.Instance);
            Assert.Equal("Gate", reloaded.GetNodeValueByName("SYSTEMNAME"));
            Assert.Equal(DataType.SqlServer, reloaded.DataType);
            Font font = reloaded.GetFont();
            Assert.Equal(12, font.Size);
            Assert.Equal(FontStyle.Bold, font.Style);
            reloaded.SetNodeValue("FontSize", "x");
            Assert.Equal(9, reloaded.GetFont().Size);
            File.Delete(file);
            new AppSite();
        }

        class LocalisedForm : Form
        {
            public Label lblName = new Label { Name = "lblName", Text = "Name" };
            public Button btnOk = new Button { Name = "btnOk", Text = "OK" };
            public DevExpress.XtraGrid.Views.Grid.GridView gvRows = new DevExpress.XtraGrid.Views.Grid.GridView { Name = "gvRows", GridControl = new DevExpress.XtraGrid.GridControl(), RowCount = 2000 };

            public LocalisedForm()
            {
                Name = "LocalisedForm";
                Text = "Person";
                Controls.Add(lblName);
                Controls.Add(btnOk);
            }
        }

        [Fact]
        public void LocaleForm_HarvestsCaptions_ThenAppliesTheLanguageFile()
        {
            File.Delete(LanguageFile);
            initLang.Lang = initLang.Lang;
            using (var first = new LocalisedForm())
            {
                initLang.LocaleForm(first, first.Name);
                Assert.Equal(FormBorderStyle.FixedSingle, first.FormBorderStyle);
                Assert.False(first.MaximizeBox);
                Assert.False(first.gvRows.OptionsBehavior.Editable);
                Assert.Equal(0, first.gvRows.SelectedRow);
                Assert.Equal(50, first.gvRows.IndicatorWidth);
            }
            var doc = new XmlDocument();
            doc.Load(LanguageFile);
            var label = (XmlElement)doc.SelectSingleNode("//Form[Name='LocalisedForm']/Controls/Control[@name='lblName']");
            Assert.Equal("Name", label.GetAttribute("text"));
            label.SetAttribute("text", "Nom");
            ((XmlElement)doc.SelectSingleNode("//Form[Name='LocalisedForm']/Controls/Control[@name='LocalisedForm']")).SetAttribute("text", "Personne");
            doc.Save(LanguageFile);
            initLang.Lang = initLang.Lang;

            using (var second = new LocalisedForm())
            {
                initLang.LocaleForm(second, second.Name);
                Assert.Equal("Nom", second.lblName.Text);
                Assert.Equal("OK", second.btnOk.Text);
                Assert.Equal("Personne", second.Text);
            }
        }

        [Fact]
        public void MissedMessageLookup_WritesItsDefaultToTheLanguageFile()
        {
            string key = "TestKey" + Guid.NewGuid().ToString("N");
            Assert.Equal("Default text", ShowMsgInfos.GetInfo(key, "Default text"));
            Assert.Equal("Default text", ShowMsgInfos.GetInfo(key, "Other"));
            initLang.Lang = initLang.Lang;
            Assert.Equal("Default text", initLang.GetAddNodeValueByName(key, initLang.GetRootNode("ShowMsgInfos")));

            string source = Path.Combine(Path.GetTempPath(), "obmevan-msgs");
            Directory.CreateDirectory(source);
            string fromInitLang = "TestKey" + Guid.NewGuid().ToString("N"), fromHelper = "TestKey" + Guid.NewGuid().ToString("N");
            File.WriteAllText(Path.Combine(source, "Form.cs"), "class A { string a = ShowMsgInfos.GetInfo(\"" + fromInitLang + "\", \"Two words\"); }");
            initLang.GenerateLanguageFile(new Type[0], Path.Combine(source, "x.sln"), out _);
            Assert.Equal("Two words", ShowMsgInfos.GetInfo(fromInitLang, "Other"));
            File.WriteAllText(Path.Combine(source, "Form.cs"), "class A { string b = ShowMsgInfos.GetInfo(\"" + fromHelper + "\", \"Three more words\"); }");
            global::Utils.LanguageHelper.GenerateLanguageFile(new Type[0], Path.Combine(source, "x.sln"), out _);
            Assert.Equal("Three more words", ShowMsgInfos.GetInfo(fromHelper, "Other"));
            Directory.Delete(source, true);
        }

        [Fact]
        public void Permissions_ComeFromOneDigitPerModule()
        {
            Assert.Equal(7, SysInfos.PermissionList.Count);
            SysInfos.SysUserInfo.username = "operator";
            SysInfos.UserPermission = "3210000";
            try
            {
                Assert.Equal(3, SysInfos.GetPermission(SysInfos.Personnel));
                Assert.Equal(1, SysInfos.GetPermission(SysInfos.AccessLevel));
                Assert.True(SysInfos.IsOwerControlPermission(SysInfos.Device));
                Assert.False(SysInfos.IsOwerControlPermission(SysInfos.AccessLevel));
                Assert.True(SysInfos.IsOwerShowPermission(SysInfos.AccessLevel));
                Assert.False(SysInfos.IsOwerShowPermission(SysInfos.Report));
                Assert.Equal(0, SysInfos.GetPermission("unknown"));
                SysInfos.UserPermission = "";
                Assert.Equal(3, SysInfos.GetPermission(SysInfos.Report));
                SysInfos.UserPermission = "0";
                SysInfos.SysUserInfo.username = "admin";
                Assert.Equal(3, SysInfos.GetPermission(SysInfos.Report));
            }
            finally
            {
                SysInfos.SysUserInfo.username = null;
                SysInfos.UserPermission = null;
            }
        }

        [Fact]
        public void CalendarTrans_ConvertsPersianBothWays_AndGregorianToIslamic()
        {
            CalendarTrans.ChristianToHejri(2024, 3, 20, out int y, out int m, out int d);
            Assert.Equal((1403, 1, 1), (y, m, d));
            Assert.True(CalendarTrans.HejriToChristian("1402-12-29", out DateTime back));
            Assert.Equal(new DateTime(2024, 3, 19), back);
            Assert.False(CalendarTrans.HejriToChristian("", out _));
            Assert.False(CalendarTrans.HejriToChristian("1402-13-01", out _));

            CalendarTrans.ChristianToIslamic(2024, 1, 1, out y, out m, out d);
            Assert.Equal((1445, 6, 19), (y, m, d));
            Assert.Equal("1403-01-01", CalendarTrans.GetDateStr(CalendarType.Type_IR, new DateTime(2024, 3, 20)));
            Assert.Equal("2024-03-20", CalendarTrans.GetDateStr(CalendarType.Type_EN, new DateTime(2024, 3, 20)));
            Assert.True(CalendarTrans.ParseDate(CalendarType.Type_EN, "2024-03-20", out back));
            Assert.Equal(new DateTime(2024, 3, 20), back);
        }

        [Fact]
        public void DateTimePickerX2_KeepsItsValueInBothCalendarModes()
        {
            using (var dtp = new DateTimePickerX2())
            {
                dtp.CalendarMode = CalendarType.Type_EN;
                dtp.Value = new DateTime(2024, 3, 20, 8, 15, 0);
                Assert.Equal(new DateTime(2024, 3, 20, 8, 15, 0), dtp.Value);

                dtp.CalendarMode = CalendarType.Type_IR;
                Assert.Equal(new DateTime(2024, 3, 20, 8, 15, 0), dtp.Value);

                dtp.MaxDate = new DateTime(2024, 1, 1);
                Assert.Equal(new DateTime(2024, 1, 1), dtp.Value);
            }
        }

        [Fact]
        public void CSerializeHelper_RoundTripsASerializableModel()
        {
            var door = new AccDoor { door_no = 3, force_pwd = "99" };
            var back = (AccDoor)CSerializeHelper.DeserializeFromBytes(CSerializeHelper.SerializeToBytes(door));
            Assert.Equal(3, back.door_no);
            Assert.Equal("99", back.force_pwd);
            Assert.ThrowsAny<Exception>(() => CSerializeHelper.SerializeToBytes(new AccReader()));
        }

        static ITable Table()
        {
            var table = new ITable { CellHeight = 20, CellBackColor = Color.White };
            table.Columns.Add(new ITableColumn { Name = "A", CellHeight = 25 });
            table.Columns.Add(new ITableColumn { Name = "B", CellHeight = 25 });
            return table;
        }

        [Fact]
        public void TableRows_AddRemoveAndSelect()
        {
            var rows = new ITableRowCollection(Table());
            Assert.Equal(0, rows.Add());
            rows.Add();
            rows.Add();
            Assert.Equal(65, rows[2].Y);
            Assert.Equal("B", rows[2][1].ColumnName);

            ITableRow selected = null;
            rows.SelectIndexChanged += (t, r) => selected = r;
            rows.SelectIndex = 1;
            Assert.Same(rows[1], selected);
            Assert.Equal(Color.Blue, rows[1][0].BackColor);
            rows.SelectIndex = 2;
            Assert.Equal(Color.White, rows[1][0].BackColor);
            rows.SelectIndex = 9;
            Assert.Null(selected);
            Assert.Equal(-1, rows.SelectIndex);

            rows.Remove(0);
            Assert.Equal(2, rows.Count);
            Assert.Equal(0, rows[0].RowIndex);
            Assert.Equal(25, rows[0].Y);
            Assert.Null(rows[5]);

            rows.SelectIndex = 1;
            rows.Remove(0);
            Assert.Equal(0, rows.SelectIndex);
            rows.Remove(0);
            rows.Add();
            rows.SelectIndex = 0;
            Assert.Same(rows[0], selected);
        }

        [Fact]
        public void TableRows_RefreshMergesSpannedCells()
        {
            var rows = new ITableRowCollection(Table());
            rows.Add();
            rows.Add();
            rows[0][0].Width = 10;
            rows[0][1].Width = 15;
            rows[0][0].CellSpan = 2;
            rows[0][0].RowSpan = 2;
            rows.Refresh();
            Assert.Equal(25, rows[0][0].Width);
            Assert.Equal(40, rows[0][0].Height);
            Assert.False(rows[0][1].Visible);
            Assert.False(rows[1][1].Visible);
        }

        [Fact]
        public void MultiChoiceDialog_ReturnsTheClickedChoice_AndRejectsDuplicateIds()
        {
            using (var dlg = new MultiChoiceDialog())
            {
                dlg.Shown += (s, e) =>
                {
                    var title = AllControls(dlg).First(c => c.Text == "Keep");
                    Click(title);
                };
                var rt = dlg.Show("Conflict", "Pick one", new[] { new DialogChoice(1, "Replace", ""), new DialogChoice(2, "Keep", "") });
                Assert.Equal(DialogResult.OK, rt);
                Assert.Equal(2, dlg.SelectedChoice);
                Assert.False(dlg.IsSameAction);

                Assert.ThrowsAny<Exception>(() => dlg.Show("Conflict", "", new[] { new DialogChoice(1, "A", ""), new DialogChoice(1, "B", "") }));
            }
            using (var owner = new Form())
            using (var dlg = new MultiChoiceDialog())
            {
                Form shownWith = null;
                dlg.Shown += (s, e) =>
                {
                    shownWith = dlg.Owner;
                    Click(AllControls(dlg).First(c => c.Text == "Keep"));
                };
                Assert.NotEqual(IntPtr.Zero, dlg.Handle);
                var worker = new Thread(() => dlg.Show("Conflict", "", new[] { new DialogChoice(2, "Keep", "") }, MultiChoiceDialog.MultiChoiceDialogButtons.Cancel, owner));
                worker.Start();
                while (worker.IsAlive)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.Same(owner, shownWith);
            }
        }

        static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        [Fact]
        public void ControlBoxItem_SwitchesBetweenNormalHoverAndSelected()
        {
            Image normal = new Bitmap(4, 4), hover = new Bitmap(4, 4), selected = new Bitmap(4, 4);
            var item = new ControlBoxItem
            {
                NormalImage = normal, MouseHoverImage = hover, SelectedImage = selected,
                NormalBackColor = Color.White, MouseHoverBackColor = Color.Yellow, SelectedBackColor = Color.Green
            };
            int changes = 0;
            item.SelectionChanged += (s, e) => changes++;
            typeof(Control).GetMethod("OnMouseEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, new object[] { EventArgs.Empty });
            Assert.Same(hover, item.BackgroundImage);
            Assert.Equal(Color.Yellow, item.BackColor);
            typeof(Control).GetMethod("OnMouseLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, new object[] { EventArgs.Empty });
            Assert.Same(normal, item.BackgroundImage);

            item.PerformClick();
            Assert.True(item.IsSelected);
            Assert.Same(selected, item.BackgroundImage);
            Assert.Equal(1, changes);
            item.PerformClick();
            Assert.Equal(1, changes);

            item.IsSelected = false;
            item.CanBeSelected = false;
            item.PerformClick();
            Assert.False(item.IsSelected);
        }

        class TitleForm : FormBase
        {
            public TitleForm()
            {
                var title = new Panel { Dock = DockStyle.Top, Height = 30 };
                Controls.Add(title);
                BindTitleAreaEventHandler(title);
            }
        }

        [Fact]
        public void TitleBarDrag_MovesTheFormWithThePointer()
        {
            using (var form = new TitleForm { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Location = new Point(100, 100) })
            {
                form.Show();
                Application.DoEvents();
                var drag = Process.Start(new ProcessStartInfo("xdotool", "mousemove 130 110 mousedown 1 sleep 0.3 mousemove 140 120 sleep 0.3 mousemove 190 170 sleep 0.3 mouseup 1") { UseShellExecute = false });
                for (int settle = 20; settle > 0; settle -= drag.HasExited ? 1 : 0)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.Equal(new Point(150, 150), form.Location);
            }
        }

        [Fact]
        public void FormBases_OpenMaximiseAndRestore()
        {
            Exception thrown = null;
            ThreadExceptionEventHandler handler = (s, e) => thrown = e.Exception;
            Application.ThreadException += handler;
            try
            {
                using (var form = new TitleForm { FormBorderStyle = FormBorderStyle.None, ShowCustomSizeBorder = true })
                {
                    form.Show();
                    Application.DoEvents();
                    form.WindowState = FormWindowState.Maximized;
                    Assert.Equal(Screen.PrimaryScreen.WorkingArea.Size, form.Size);
                    form.WindowState = FormWindowState.Normal;
                    Assert.NotEqual(Screen.PrimaryScreen.WorkingArea.Size, form.Size);
                }
                using (var skin = new FormSkinBase { Text = "Skin", BorderColor = Color.Red })
                {
                    skin.Show();
                    Application.DoEvents();
                    skin.CaptionForeColor = Color.Blue;
                }
                using (var edit = new FormEditBase())
                {
                    edit.Show();
                }
            }
            finally
            {
                Application.ThreadException -= handler;
            }
            Assert.Null(thrown);
        }
    }
}
