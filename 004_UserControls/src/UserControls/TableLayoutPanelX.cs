using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Adds nothing to TableLayoutPanel; it behaves exactly like the base control.
	/// </summary>
	public class TableLayoutPanelX : TableLayoutPanel
	{
	}
}
