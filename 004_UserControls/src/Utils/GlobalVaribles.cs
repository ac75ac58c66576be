/*
 * Holds the process-wide calendar mode in a static field that starts as Type_IR and that any code
 * can reassign.
 */
using System.Windows.Forms;

namespace Utils
{
    /// <summary>
    /// 提供全局变量
    /// </summary>
    public class GlobalVaribles
    {
        public static UserControls.CalendarType CalendarMode = UserControls.CalendarType.Type_IR;
        public GlobalVaribles()
        {
            
        }
    }
}
