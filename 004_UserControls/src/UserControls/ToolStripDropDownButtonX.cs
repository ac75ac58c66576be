using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Adds nothing to ToolStripDropDownButton; it behaves exactly like the base control.
	/// </summary>
	public class ToolStripDropDownButtonX : ToolStripDropDownButton
	{
	}
}
