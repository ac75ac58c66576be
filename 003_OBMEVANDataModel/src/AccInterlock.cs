/*
 * Holds a per-device interlock setting: audit fields, four mode booleans and an integer interlock
 * type. InterlockType is the only value that goes to or comes from the device parameter string.
 * ToPullCmdString writes it as "InterLock=n", and PullCmd2Model reads the same key back into a
 * fresh model.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OBMEVAN.Data.Model
{
    ///<summary>
    ///AccInterlock 互锁设置表
    ///</summary>
    [System.Serializable]
    public class AccInterlock
    {
        #region Model
        private int _id;
        private string _change_operator;
        /// <summary>
        /// Unlike create_time and delete_time, this field is an int, not a nullable DateTime.
        /// </summary>
        private int _change_time;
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
        /// <summary>
        /// Starts at -1, so a model that PullCmd2Model never assigns reports -1 rather than 0.
        /// </summary>
        private int _interlockType = -1;

        public int InterlockType
        {
            set 
            {
                _interlockType = value;
            }
            get
            {
                return _interlockType;
            }
        }

        public int id
        {
            set{ _id=value;}
            get{return _id;}
        }
        public string change_operator
        {
            set{ _change_operator=value;}
            get{return _change_operator;}
        }
        public int change_time
        {
            set{ _change_time=value;}
            get{return _change_time;}
        }
        public string create_operator
        {
            set{ _create_operator=value;}
            get{return _create_operator;}
        }
        public DateTime? create_time
        {
            set{ _create_time=value;}
            get{return _create_time;}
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

        /// <summary>
        /// Every field is an int, bool, string or nullable DateTime, so the MemberwiseClone copy
        /// can be changed without affecting the original.
        /// </summary>
        public AccInterlock Copy()
        {
            return (AccInterlock)this.MemberwiseClone();
        }

        #region pullsdk相关

        /// <param name="machine">设备</param>
        /// <returns>要下发的参数字符串</returns>
        public string ToPullCmdString(Machines machine)
        {
            // The machine argument is not read. The output depends only on InterlockType, for
            // example "InterLock=2" when InterlockType is 2.
            StringBuilder strCmd = new StringBuilder();
            strCmd.Append(string.Format("InterLock={0}", InterlockType));

            string tmp = strCmd.ToString();
            if (tmp.EndsWith(","))
            {
                tmp = tmp.Remove(tmp.LastIndexOf(","));
            }

            return tmp;
        }

        /// <summary>
        /// 最终的model
        /// </summary>
        /// <param name="CmdString">数据源</param>
        /// <param name="model">最终model</param>
        /// <returns>是否成功</returns>
        public static bool PullCmd2Model(string CmdString, out AccInterlock model)
        {
            // The model is always created first, so callers get a non-null object whose
            // InterlockType stays -1 unless an InterLock token parses.
            model = new AccInterlock();
            bool flag = false;

            if (string.IsNullOrEmpty(CmdString))
            {
                return flag;
            }

            // Tab, CR and LF all act as separators with empty pieces dropped, so the key may
            // appear anywhere in a multi-field or multi-line string.
            string[] strArr = CmdString.Split("\t\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (strArr.Length == 0)
            {
                return flag;
            }

            foreach (string s in strArr)
            {
                // A token without a non-empty value after '=' yields fewer than two pieces and is
                // skipped.
                string[] arr = s.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // 单机
                if (arr.Length >= 2)
                {
                    // The key match ignores case; any other key leaves flag unchanged. Because
                    // flag starts false, an unrelated key seen before InterLock ends the loop with
                    // false.
                    if (arr[0].ToLower() == "interlock")
                    {
                        int tmp;
                        flag = int.TryParse(arr[1], out tmp);
                        if (flag)
                        {
                            model.InterlockType = tmp;
                        }
                    }                   
                    // Parsing stops at the first token that leaves flag false, so a later
                    // InterLock token is not reached.
                    if (!flag)
                    {
                        break;
                    }
                }
            }
            
            // True only when the last InterLock token processed parsed as an int; empty or
            // separator-only input returns false.
            return flag;
        }   

        #endregion
        #endregion Model

    }
}
