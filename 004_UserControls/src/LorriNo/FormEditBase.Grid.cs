/*
 * Gives a grid a WhiteSmoke background; a null grid is ignored, and derived forms may override it.
 */
using System.Drawing;

namespace LorriNo
{
    public partial class FormEditBase
    {
        protected virtual void ChangeGridControlSkin(DevExpress.XtraGrid.GridControl gridControl)
        {
            if (gridControl == null)
            {
                return;
            }
            gridControl.BackColor = Color.WhiteSmoke;
        }
    }
}
