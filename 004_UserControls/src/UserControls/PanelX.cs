using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Adds nothing to Panel; it behaves exactly like the base control.
	/// </summary>
	public class PanelX : Panel
	{
	}
}
