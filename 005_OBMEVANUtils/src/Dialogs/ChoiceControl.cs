/*
 * Shows one DialogChoice as a clickable tile, with the title docked on top, the description
 * filling the rest and an image label docked left. Hovering anywhere on it tints the tile, and a
 * click on any child label raises ChoiceClicked with the tile as sender. InitializeComponent must
 * run before the handler loop, because the loop wires up the labels it creates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OBMEVAN.Utils.Dialogs
{
    partial class ChoiceControl : UserControl
    {
        private DialogChoice _Choice;

        public ChoiceControl(DialogChoice choice)
        {
            InitializeComponent();
            _Choice = choice;
            // The child labels cover the tile, so hover and click are wired on each label. Without
            // this, a pointer over the text would never reach the tile's own handlers.
            foreach (Control ctrl in Controls)
            {
                ctrl.Click += new EventHandler(ctrl_Click);
                ctrl.MouseEnter += new EventHandler(ChoiceControl_MouseEnter);
                ctrl.MouseLeave += new EventHandler(ChoiceControl_MouseLeave);
            }
            BindControl();
        }

        private void ctrl_Click(object sender, EventArgs e)
        {
            // The tile replaces the clicked label as sender, so subscribers can read Choice from
            // it.
            if (ChoiceClicked != null)
            {
                ChoiceClicked(this, e);
            }
        }

        public DialogChoice Choice
        {
            get { return _Choice; }
        }

        /// <summary>
        /// 当选择被选择时
        /// </summary>
        public event ChoiceClickedEventHandler ChoiceClicked;

        public delegate void ChoiceClickedEventHandler(object sender, EventArgs e);

        private void BindControl()
        {
            // A null choice blanks both labels instead of leaving the designer placeholder text.
            if (_Choice != null)
            {
                lblTitle.Text = _Choice.ChoiceTitle;
                lblDescription.Text = _Choice.ChoiceDescription;
            }
            else
            {
                lblTitle.Text = "";
                lblDescription.Text = "";
            }
        }
        private void ChoiceControl_MouseEnter(object sender, EventArgs e)
        {
            this.BackColor = Color.LemonChiffon;
        }

        private void ChoiceControl_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = Color.Transparent;
        }
    }
}
