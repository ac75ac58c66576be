/*
 * Builds a borderless demo window from the library's controls. A checkbox switches the date picker
 * between the Type_IR and Type_EN calendar modes, and a button opens a two-choice dialog whose
 * outcome is shown in a label. The constructor fills and adds the controls and attaches the
 * handlers. It then localises the form under its Name, and only after that syncs the checkbox to
 * the picker's current calendar mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorriNo;
using OBMEVAN.ConfigManager;
using OBMEVAN.Utils.Dialogs;
using UserControls;

namespace ControlsExample
{
    /// <summary>
    /// Example of the controls library: a FormBase holding the library's controls, localised with
    /// initLang, with a button that opens MultiChoiceDialog.
    /// </summary>
    public class DemoForm : FormBase
    {
        private ControlBoxItem cbiTitle = new ControlBoxItem { Name = "cbiTitle", Caption = "OBMEVAN controls", Dock = DockStyle.Top, Height = 28 };
        private DateTimePickerX2 dtpDate = new DateTimePickerX2 { Name = "dtpDate", Location = new Point(12, 40) };
        private CheckBoxX chkPersian = new CheckBoxX { Name = "chkPersian", Text = "Persian calendar", Location = new Point(130, 40), Width = 150 };
        private ComboBoxX cmbChoice = new ComboBoxX { Name = "cmbChoice", Location = new Point(12, 72), Width = 200 };
        private DataGridViewX dgvItems = new DataGridViewX { Name = "dgvItems", Location = new Point(12, 104), Size = new Size(360, 120) };
        private ButtonEX btnChoose = new ButtonEX { Name = "btnChoose", Text = "Choose...", Location = new Point(12, 236), Width = 100 };
        private Label lblResult = new Label { Name = "lblResult", Location = new Point(124, 240), Width = 250 };

        public DemoForm()
        {
            // initLang.LocaleForm below is passed this value as the form's name, so it must be set
            // before that call.
            Name = "MainForm";
            Text = "OBMEVAN controls";
            ClientSize = new Size(384, 272);
            FormBorderStyle = FormBorderStyle.None;
            ShowCustomSizeBorder = true;
            cmbChoice.Items.AddRange(new object[] { "Door 1", "Door 2" });
            cmbChoice.SelectedIndex = 0;
            dgvItems.Columns.Add("colName", "Name");
            dgvItems.Rows.Add("Door 1");
            Controls.AddRange(new Control[] { dtpDate, chkPersian, cmbChoice, dgvItems, btnChoose, lblResult, cbiTitle });
            BindTitleAreaEventHandler(cbiTitle);
            chkPersian.CheckedChanged += (s, e) =>
                dtpDate.CalendarMode = chkPersian.Checked ? CalendarType.Type_IR : CalendarType.Type_EN;
            btnChoose.Click += (s, e) => Choose();
            initLang.LocaleForm(this, Name);
            // This runs after both the handler attachment and LocaleForm. If the picker is already
            // in Type_IR, Checked turns true and the handler writes Type_IR back. Otherwise
            // Checked stays false, no event fires, and the mode is left as it was.
            chkPersian.Checked = dtpDate.CalendarMode == CalendarType.Type_IR;
        }

        private void Choose()
        {
            using (MultiChoiceDialog dlg = new MultiChoiceDialog())
            {
                DialogResult rt = dlg.Show("Conflict", "A user with this number exists.", new[]
                {
                    new DialogChoice(1, "Replace", "Overwrite the existing user."),
                    new DialogChoice(2, "Keep", "Keep the existing user.")
                }, MultiChoiceDialog.MultiChoiceDialogButtons.Cancel, this);
                // SelectedChoice is read inside the using block, before the dialog is disposed.
                lblResult.Text = rt + ": " + dlg.SelectedChoice;
            }
        }

        /// <summary>
        /// Windows Forms needs the UI thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new DemoForm());
        }
    }
}
