/*
 * A DataGridView subclass with an empty constructor that adds no behavior of its own.
 */
using System.Windows.Forms;

namespace UserControls
{
	public class DataGridViewX : DataGridView
	{
		public DataGridViewX()
		{

		}

	}
}
