using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Adds nothing to MaskedTextBox; it behaves exactly like the base control.
	/// </summary>
	public class MaskedTextBoxX : MaskedTextBox
	{
	}
}
