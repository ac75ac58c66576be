using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Base of the library's composite controls; it adds nothing to UserControl.
	/// </summary>
	public class UserControlX : UserControl
	{
	}
}
