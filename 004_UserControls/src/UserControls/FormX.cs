/*
 * Base form that loads its icon from its class resources, has a 284 by 261 client area and opens
 * centered.
 */
using System;
using System.Windows.Forms;

namespace UserControls
{
	public class FormX : Form
	{
		#region construct

		public FormX()
		{
			InitializeComponent();
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormX));
			this.SuspendLayout();
			this.ClientSize = new System.Drawing.Size(284, 261);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}

		#endregion construct

		#region Events

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		#endregion
	}
}
