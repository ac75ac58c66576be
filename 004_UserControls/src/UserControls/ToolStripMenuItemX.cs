using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Adds nothing to ToolStripMenuItem; it behaves exactly like the base control.
	/// </summary>
	public class ToolStripMenuItemX : ToolStripMenuItem
	{
	}
}
