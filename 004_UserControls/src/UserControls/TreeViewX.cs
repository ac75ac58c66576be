using System.Windows.Forms;

namespace UserControls
{
	/// <summary>
	/// Adds nothing to TreeView; it behaves exactly like the base control.
	/// </summary>
	public class TreeViewX : TreeView
	{
	}
}
