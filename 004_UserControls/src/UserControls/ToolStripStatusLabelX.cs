using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Adds nothing to ToolStripStatusLabel; it behaves exactly like the base control.
	/// </summary>
	public class ToolStripStatusLabelX : ToolStripStatusLabel
	{
	}
}
