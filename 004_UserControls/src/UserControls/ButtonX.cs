using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Adds nothing to Button; it behaves exactly like the base control.
	/// </summary>
	public class ButtonX : Button
	{
	}
}
