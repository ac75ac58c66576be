using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Adds nothing to LinkLabel; it behaves exactly like the base control.
	/// </summary>
	public class LinkLabelX : LinkLabel
	{
	}
}
