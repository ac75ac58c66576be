/*
 * Holds the anti-passback setting of one device and converts its AntibackType to and from a single
 * AntiPassback=value parameter string. ToPullCmdString writes the value and PullCmd2Model reads it
 * back into a new instance, so the two must agree on the key name. The audit fields, device_id and
 * the nine mode flags are kept on the object but take no part in either string.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 接口表
    /// </summary>
    [Serializable]
    public class AccAntiback
    {
        /// <summary>
        /// Audit columns: the operators and nullable times of creation, change and deletion, plus
        /// status. ToPullCmdString does not write any of them.
        /// </summary>
        private int _id;
        private string _change_operator;
        private DateTime? _change_time;
        private string _create_operator;
        private DateTime? _create_time;
        private string _delete_operator;
        private DateTime? _delete_time;
        private int _status;
        private int _device_id;
        private bool _one_mode;
        private bool _two_mode;
        private bool _three_mode;
        private bool _four_mode;
        private bool _five_mode;
        private bool _six_mode;
        private bool _seven_mode;
        private bool _eight_mode;
        private bool _nine_mode;
        private int _antibackType;

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public AccAntiback()
        {
        }

        /// <summary>
        /// 反潜类型
        /// </summary>
        public int AntibackType
        {
            get { return _antibackType; }
            set { _antibackType = value; }
        }
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string change_operator
        {
            set { _change_operator = value; }
            get { return _change_operator; }
        }
        public DateTime? change_time
        {
            set { _change_time = value; }
            get { return _change_time; }
        }
        public string create_operator
        {
            set { _create_operator = value; }
            get { return _create_operator; }
        }
        public DateTime? create_time
        {
            set { _create_time = value; }
            get { return _create_time; }
        }
        public string delete_operator
        {
            set { _delete_operator = value; }
            get { return _delete_operator; }
        }
        public DateTime? delete_time
        {
            set { _delete_time = value; }
            get { return _delete_time; }
        }
        public int status
        {
            set { _status = value; }
            get { return _status; }
        }
        public int device_id
        {
            set { _device_id = value; }
            get { return _device_id; }
        }
        public bool one_mode
        {
            set { _one_mode = value; }
            get { return _one_mode; }
        }
        public bool two_mode
        {
            set { _two_mode = value; }
            get { return _two_mode; }
        }
        public bool three_mode
        {
            set { _three_mode = value; }
            get { return _three_mode; }
        }
        public bool four_mode
        {
            set { _four_mode = value; }
            get { return _four_mode; }
        }
        public bool five_mode
        {
            set { _five_mode = value; }
            get { return _five_mode; }
        }
        public bool six_mode
        {
            set { _six_mode = value; }
            get { return _six_mode; }
        }
        public bool seven_mode
        {
            set { _seven_mode = value; }
            get { return _seven_mode; }
        }
        public bool eight_mode
        {
            set { _eight_mode = value; }
            get { return _eight_mode; }
        }
        public bool nine_mode
        {
            set { _nine_mode = value; }
            get { return _nine_mode; }
        }
        /// <summary>
        /// 获取对象的复制
        /// </summary>
        public AccAntiback Copy()
        {
            // MemberwiseClone makes a shallow copy. Every field is a value type or an immutable
            // string, so editing the copy leaves the original unchanged.
            return (AccAntiback)this.MemberwiseClone();
        }
        /// <summary>
        /// 获得从考勤机获得时的返回的串
        /// </summary>
        /// <returns></returns>
        public string ToPullCmdString(Machines machine)
        {
            StringBuilder builder = new StringBuilder();

            // With AntibackType 2 this appends "AntiPassback=2\t", and the step below strips the
            // trailing tab, so the result is "AntiPassback=2".
            builder.Append(string.Format("{0}={1}\t", "AntiPassback", this.AntibackType));

            if (builder != null && builder.Length > 0 && builder[builder.Length - 1] == '\t')
            {
                builder.Remove(builder.Length - 1, 1);
            }
            return builder.ToString();
        }

        /// <summary>
        /// 从获得 Cmd的字符串转为实际Model
        /// </summary>
        /// <param name="CmdString"></param>
        /// <returns></returns>
        public static bool PullCmd2Model(string CmdString, out AccAntiback model)
        {
            model = null;

            int tnint;
            bool isBoolean = false;
            // model is replaced by a new instance before any parsing. Callers therefore get a
            // non-null object even when false is returned, with AntibackType left at 0.
            model = new AccAntiback();
            if (!string.IsNullOrEmpty(CmdString))
            {
                // Splitting on '=', tab, CR and LF with empty entries removed turns
                // "AntiPassback=2\r\n" into ["AntiPassback", "2"]. Only the first two parts are
                // looked at.
                string[] strs = CmdString.Split("=\t\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                // Both sides are lower-cased before the compare, so "antipassback=1" is accepted
                // too. Any other first key leaves the result false.
                if (strs.Length > 1 && strs[0].ToLower() == "AntiPassback".ToLower())
                {
                    // A non-integer value such as "AntiPassback=x" makes TryParse fail, so the
                    // method returns false and AntibackType stays 0.
                    isBoolean = int.TryParse(strs[1], out tnint);
                    if (isBoolean) model._antibackType = tnint;
                }
            }
            // Returns true only when the key matched and its value parsed. Null or empty input
            // returns false.
            return isBoolean;
        }
    }
}
