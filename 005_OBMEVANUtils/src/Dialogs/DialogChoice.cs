/*
 * Holds one option for MultiChoiceDialog: a title and description that ChoiceControl displays, and
 * an integer id. MultiChoiceDialog requires the id to be unique within one Show call and returns
 * it as the selection.
 */
namespace OBMEVAN.Utils.Dialogs
{
    /// <summary>
    /// 对话框选项
    /// </summary>
    public class DialogChoice
    {
        /// <summary>
        /// 获取或设置选项ID
        /// </summary>
        public int ChoiceId { get; set; }
        /// <summary>
        /// 获取或设置选项的标题
        /// </summary>
        public string ChoiceTitle { get; set; }
        /// <summary>
        /// 获取或设置选项的描述
        /// </summary>
        public string ChoiceDescription { get; set; }
        public DialogChoice()
        { 
             

        }
        public DialogChoice(int id,string title,string description)
        {
            ChoiceId = id;
            ChoiceTitle = title;
            ChoiceDescription = description;
        }
    }
}
