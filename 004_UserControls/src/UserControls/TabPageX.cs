using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Adds nothing to TabPage; it behaves exactly like the base control.
	/// </summary>
	public class TabPageX : TabPage
	{
	}
}
