/*
 * Shows a modal list of DialogChoice tiles and reports which one the user clicked. Show resets any
 * earlier state, builds one ChoiceControl per choice, sets whether the cancel button is visible
 * and blocks in ShowDialog. A tile click stores its ChoiceId and sets DialogResult to OK, which
 * closes the modal form. The caller reads SelectedChoice and IsSameAction after Show returns.
 * Because Show clears old tiles and the old selection, one instance can be shown repeatedly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using OBMEVAN.ConfigManager;

namespace OBMEVAN.Utils.Dialogs
{
    /// <summary>
    /// 允许用户做出多个选择的对话框
    /// </summary>
    public partial class MultiChoiceDialog : Office2007Form
    {
        #region 构造函数
        public MultiChoiceDialog()
        {
            InitializeComponent();
             initLang.LocaleForm(this, this.Name);
        }
        #endregion

        #region 属性

        private int? _SelectedChoice;
        /// <summary>
        /// 获取用户选择的选项
        /// </summary>
        public int? SelectedChoice
        {
            get { return _SelectedChoice; }
        }

        /// <summary>
        /// 获取用户是否勾选了执行同类操作项
        /// </summary>
        public bool IsSameAction
        {
            get { return ckbSameAction.Checked; }
        }

        #endregion


        public DialogResult Show(string Title, string Description, DialogChoice[] Choices, MultiChoiceDialogButtons btns = MultiChoiceDialogButtons.Cancel, Form owner = null)
        {
            DialogResult rt = DialogResult.None;

            //检测是否跨线程访问
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { rt = Show(Title, Description, Choices, btns, owner); }));
                return rt;
            }

            // This resets the form for reuse: tiles, the checkbox and the selection left from a
            // previous Show are cleared before the new choices are built.
            pnlChoices.Controls.Clear();
            ckbSameAction.Checked = false;
            _SelectedChoice = null;

            DialogResult = DialogResult.None;
            Text = Title;
            lblDescription.Text = Description;

            if (Choices != null)
            {
                Dictionary<int, DialogChoice> choice = new Dictionary<int, DialogChoice>();
                // Each tile is docked Top, and the last control added is docked first, at the very
                // top. Looping backwards therefore keeps array order on screen: for [A,B,C], C is
                // added first and A last, so A shows on top.
                for (int i= Choices.Length-1; i>=0 ; i--)
                {
                    if (!choice.ContainsKey(Choices[i].ChoiceId))
                    {
                        choice.Add(Choices[i].ChoiceId,Choices[i]);
                        ChoiceControl choiceCtrl = new ChoiceControl(Choices[i]);
                        pnlChoices.Controls.Add(choiceCtrl);
                        choiceCtrl.Dock = DockStyle.Top;
                        choiceCtrl.ChoiceClicked += new ChoiceControl.ChoiceClickedEventHandler(ctrChoice_ChoiceClicked);
                    }
                    else
                    {
                        // A repeated ChoiceId throws. Tiles added before the throw stay in the
                        // panel until the next Show clears it.
                        throw new Exception(ShowMsgInfos.GetInfo("SameChoiceExists", "不能添加相同标识的选项"));
                    }
                }
            }
            int btnsType = (int)btns;
            // btns is read as bit flags: the Cancel bit, value 1, shows the cancel button, and
            // None hides it.
            btnCancel.Visible =(btnsType & 1) > 0;
            pnlChoices.AutoScroll = true;
            Owner = owner;
            if (owner != null && owner.InvokeRequired)
            {
                owner.Invoke(new MethodInvoker(() => { rt = this.ShowDialog(); }));
            }
            else
            {
                rt = this.ShowDialog();
            }
           
            return rt;
        }

        /// <summary>
        /// sender is the ChoiceControl itself, because the tile raises the event with itself as
        /// sender. Setting DialogResult closes the modal form, and the result is OK even when the
        /// tile has no choice, leaving SelectedChoice null.
        /// </summary>
        private void ctrChoice_ChoiceClicked(object sender, EventArgs e)
        {
            ChoiceControl ctrl = sender as ChoiceControl;
            if (ctrl != null&&ctrl.Choice!=null)
            {
                _SelectedChoice = ctrl.Choice.ChoiceId;
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 按钮枚举
        /// </summary>
        public enum MultiChoiceDialogButtons
        {
            /// <summary>
            /// 不显示右上角按钮
            /// </summary>
            None = 0,
            /// <summary>
            /// 显示取消按钮
            /// </summary>
            Cancel = 1
           
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancelling leaves SelectedChoice null, since Show cleared it.
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnSkip_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Ignore;
        }
    }
}
