using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Adds nothing to ToolStripLabel; it behaves exactly like the base control.
	/// </summary>
	public class ToolStripItemX : ToolStripLabel
	{
	}
}
