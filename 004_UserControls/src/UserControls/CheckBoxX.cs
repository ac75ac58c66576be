/*
 * A check box whose AutoSize is switched off once base layout initialization has run; Text simply
 * passes through to the base.
 */
using System.Windows.Forms;

namespace UserControls
{
	public class CheckBoxX : CheckBox
	{
		public CheckBoxX()
		{
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		protected override void InitLayout()
		{
			base.InitLayout();
			this.AutoSize = false;
		}
	}
}
