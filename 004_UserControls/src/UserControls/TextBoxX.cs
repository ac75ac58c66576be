using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Adds nothing to TextBox; it behaves exactly like the base control.
	/// </summary>
	public class TextBoxX : TextBox
	{
	}
}
