/*
 * Holds a user group record (audit fields, name, memo, door count and four standard group
 * settings) and converts it to and from the tab-separated Key=Value text used in pull commands.
 * ToPullCmdString writes seven of the fields in a fixed order. PullCmd2Model splits such text back
 * into pairs, matches keys case-insensitively and fills a fresh model. The two are not full
 * inverses: audit fields, status and StdValidOnHoliday are neither written nor read, and an empty
 * value written as "Memo=" is skipped on reading, leaving that property null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class AccMorecardempGroup
    {
        //NOTE Model Member
        private int _id;
        /// <summary>
        /// ID
        /// </summary>
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _change_operator;
        public string change_operator
        {
            get { return _change_operator; }
            set { _change_operator = value; }
        }

        private DateTime? _change_time;
        public DateTime? change_time
        {
            get { return _change_time; }
            set { _change_time = value; }
        }

        private string _create_operator;
        public string create_operator
        {
            get { return _create_operator; }
            set { _create_operator = value; }
        }

        private DateTime? _create_time;
        public DateTime? create_time
        {
            get { return _create_time; }
            set { _create_time = value; }
        }

        private string _delete_operator;
        public string delete_operator
        {
            get { return _delete_operator; }
            set { _delete_operator = value; }
        }

        private DateTime? _delete_time;
        public DateTime? delete_time
        {
            get { return _delete_time; }
            set { _delete_time = value; }
        }

        private int _status;
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private string _group_name;
        /// <summary>
        /// 用户组名
        /// </summary>
        public string group_name
        {
            get { return _group_name; }
            set { _group_name = value; }
        }

        private string _memo;
        /// <summary>
        /// 备注，说明性文字
        /// </summary>
        public string memo
        {
            get { return _memo; }
            set { _memo = value; }
        }


        /// <summary>
        /// 门数
        /// </summary>
        public int Acount 
        { 
            get; set; 
        }

        /// <summary>
        /// 标准的用户组号，0~3，4=无组，通讯命令使用
        /// </summary>
        public int StdGroupNo
        {
            get;
            set;
        }
        /// <summary>
        ///  标准的用户组时区，1~6，0=无时区
        /// </summary>
        public int StdGroupTz
        {
            get;
            set;
        }
        /// <summary>
        ///  标准的用户组验证方式，0~15
        /// </summary>
        public int StdGroupVT
        {
            get;
            set;
        }

        /// <summary>
        /// 标准的用户组是否有效对假日处理，1=有效，0=无效
        /// </summary>
        public bool StdValidOnHoliday
        {
            get;
            set;
        }

        #region Copy and Paste
        /// <summary>
        /// 复制一个新的对象
        /// </summary>
        public AccMorecardempGroup Copy()
        {
            return (AccMorecardempGroup)MemberwiseClone();
        }   
        #endregion

        #region Transfer
        /// <summary>
        /// 转换成设备的字符串参数
        /// </summary>
        /// <param name="machine">设备</param>
        /// <returns>转换后的字符串</returns>
        public string ToPullCmdString(Machines machine)
        {
            // Each Append writes one pair ending in a tab, so the result always has a trailing tab
            // that the check below removes; a null group_name or memo is formatted as empty text.
            var sbstr = new StringBuilder();
            sbstr.Append(string.Format("{0}={1}\t", "Id", this.id));
            sbstr.Append(string.Format("{0}={1}\t", "GroupName", this.group_name));
            sbstr.Append(string.Format("{0}={1}\t", "Memo", this.memo));
            sbstr.Append(string.Format("{0}={1}\t", "Acount", this.Acount));
            sbstr.Append(string.Format("{0}={1}\t", "StdGroupNo", this.StdGroupNo));
            sbstr.Append(string.Format("{0}={1}\t", "StdGroupTz", this.StdGroupTz));
            sbstr.Append(string.Format("{0}={1}\t", "StdGroupVT", this.StdGroupVT));

            // Example: id 5, group_name "A", memo null and the rest 0 give
            // "Id=5\tGroupName=A\tMemo=\tAcount=0\tStdGroupNo=0\tStdGroupTz=0\tStdGroupVT=0" once
            // the final tab is dropped.
            if (sbstr != null && sbstr.Length > 0
                && sbstr[sbstr.Length - 1] == '\t')
            {
                sbstr.Remove(sbstr.Length - 1, 1);///移除行末的'\t'
            }
            return sbstr.ToString();
        }

        /// <summary>
        /// 执行Pull调阅的Cmd命令返回值，返回模型对象
        /// </summary>
        /// <param name="CmdString">Cmd命令返回值</param>
        /// <param name="model">返回的模型</param>
        /// <returns>命令执行结果，成功返回true</returns>
        public static bool PullCmd2Model(string CmdString, out AccMorecardempGroup model)
        {
            // The out model is created before any check, so callers always receive a non-null
            // object, even when the method returns false.
            model = new AccMorecardempGroup();
            int outintval;///暂存值
            bool actionResult = false;
            if (string.IsNullOrEmpty(CmdString))
            {
                return actionResult;
            }

            // Tabs, carriage returns and line feeds all separate pairs, so multi-line replies are
            // read as one flat list; a key that appears twice is overwritten by its later value.
            string[] Lines = CmdString.Split("\t\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (Lines.Length == 0)
            {
                return actionResult;
            }
            foreach (string Line in Lines)
            {
                // RemoveEmptyEntries drops a pair with an empty value or no '=' at all, and a
                // value that contains '=' keeps only the text up to its next '='.
                string[] items = Line.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (items.Length < 2)
                {
                    continue;
                }
                // ToLower makes key matching case-insensitive, so "ID=3" and "id=3" both set id.
                switch (items[0].ToLower())
                {
                    case "id":
                        // A value that is not a valid int sets actionResult false and leaves the
                        // property at its earlier value; the check after the switch then stops the
                        // loop.
                        actionResult = int.TryParse(items[1], out outintval);
                        if (!actionResult) { break; }
                        model.id = outintval;
                        break;
                    case "groupname":
                        model.group_name = items[1];
                        actionResult = true;
                        break;
                    case "memo":
                        model.memo = items[1];
                        actionResult = true;
                        break;
                    case "acount":
                        actionResult = int.TryParse(items[1], out outintval);
                        if (!actionResult) { break; }
                        model.Acount = outintval;
                        break;
                    case "stdgroupno":
                        actionResult = int.TryParse(items[1], out outintval);
                        if (!actionResult) { break; }
                        model.StdGroupNo = outintval;
                        break;
                    case "stdgrouptz":
                        actionResult = int.TryParse(items[1], out outintval);
                        if (!actionResult) { break; }
                        model.StdGroupTz = outintval;
                        break;
                    case "stdgroupvt":
                        actionResult = int.TryParse(items[1], out outintval);
                        if (!actionResult) { break; }
                        model.StdGroupVT = outintval;
                        break;
                    default:
                        // Unknown keys continue the foreach directly, skipping the result check
                        // below, so they neither fail the parse nor count as success.
                        continue;
                }
                // Stops at the first integer that fails to parse, returning false with the fields
                // read so far already set on the model.
                if (!actionResult)
                {
                    break;
                }
            }
            // True only if at least one known key was read and none failed; text holding only
            // unknown keys returns false.
            return actionResult;
        } 
        #endregion
    }
}
