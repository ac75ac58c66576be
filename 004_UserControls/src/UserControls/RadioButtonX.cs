using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Adds nothing to RadioButton; it behaves exactly like the base control.
	/// </summary>
	public class RadioButtonX : RadioButton
	{
	}
}
