using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Adds nothing to ToolStripButton; it behaves exactly like the base control.
	/// </summary>
	public class ToolStripButtonX : ToolStripButton
	{
	}
}
