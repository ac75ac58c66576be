using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Adds nothing to Label; it behaves exactly like the base control.
	/// </summary>
	public class LabelX : Label
	{
	}
}
