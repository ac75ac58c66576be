using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Adds nothing to GroupBox; it behaves exactly like the base control.
	/// </summary>
	public class GroupBoxX : GroupBox
	{
	}
}
