/*
 * Holds one finger vein template and converts it to and from a tab-separated key=value command
 * string. ToPullCmdString writes a fixed set of fields with the template in Base64, and adds
 * Fv_ID_Index unless the device type is 102. PullCmd2Model parses such a string into a new
 * instance and stops at the first value that fails to parse. FVID, UserID and the constant Valid,
 * MayorVer, MinorVer and Format values are not carried in either direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 表fingervein的强类型模型。
    /// </summary>
    [Serializable]
    public class FingerVein
    {
        private int _fvid;

        /// <summary>
        /// 获取/设置表fingervein.FVID的强类型属性。
        /// </summary>
        public int FVID
        {
            get { return _fvid; }
            set { _fvid = value; }
        }

        private int _userid;

        /// <summary>
        /// 获取/设置表fingervein.UserID的强类型属性。
        /// </summary>
        public int UserID
        {
            get { return _userid; }
            set { _userid = value; }
        }

        private int _fingerid;

        /// <summary>
        /// 获取/设置表fingervein.FingerID的强类型属性。
        /// </summary>
        public int FingerID
        {
            get { return _fingerid; }
            set { _fingerid = value; }
        }

        private byte[] _template;

        /// <summary>
        /// 获取/设置表fingervein.Template的强类型属性。
        /// </summary>
        public byte[] Template
        {
            get { return _template; }
            set { _template = value; }
        }

        private int _size;

        /// <summary>
        /// 获取/设置表fingervein.Size的强类型属性。
        /// </summary>
        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        private int _duressflag;

        /// <summary>
        /// 获取/设置表fingervein.DuressFlag的强类型属性。
        /// </summary>
        public int DuressFlag
        {
            get { return _duressflag; }
            set { _duressflag = value; }
        }

        private string _usercode;

        /// <summary>
        /// 获取/设置表fingervein.UserCode的强类型属性。
        /// </summary>
        public string UserCode
        {
            get { return _usercode; }
            set { _usercode = value; }
        }

        /// <summary>
        /// 用户生物特征的 PIN （工号,字符串类型，后退兼容之用）
        /// </summary>
        public string Pin { get; set; }

        /// <summary>
        /// 指静脉索引值
        /// </summary>
        public int Fv_ID_Index { get; set; }

        /// <summary>
        /// 模板是否有效（0：无效；1：有效）
        /// </summary>
        public int Valid
        {
            get
            {
                // Always 1 and read-only, so every instance reports itself valid; neither
                // conversion method reads or writes it.
                return 1;
            }
        }

        /// <summary>
        /// 指静脉算法版本
        /// </summary>
        public int MayorVer
        {
            get
            {
                // Fixed at 3 with no setter, so no instance can report a different version.
                return 3;
            }
        }

        /// <summary>
        /// Always 0, paired with MayorVer; it has no setter either.
        /// </summary>
        public int MinorVer
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// 模板格式
        /// </summary>
        public int Format
        {
            get
            {
                // Always 0; like the other constant properties it has no backing field, so it is
                // not stored when the class is serialized.
                return 0;
            }
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public FingerVein()
        {
        }

        /// <summary>
        /// 返回当前类的副本
        /// </summary>
        /// <returns>当前类的副本</returns>
        public FingerVein Copy()
        {
            // Shallow copy: the int and string fields are independent afterwards, but Template
            // still refers to the same byte array as the original.
            return ((FingerVein)this.MemberwiseClone());
        }

        /// <summary>
        /// 将对象转换为命令ASCII字符串
        /// </summary>
        public string ToPullCmdString(Machines machine)
        {
            return this.ToPullCmdString(machine.ToDeviceModel());
        }

        /// <summary>
        /// 将对象转换为命令ASCII字符串
        /// </summary>
        public string ToPullCmdString(ObjDevice dev)
        {
            StringBuilder sb = new StringBuilder();


            // Without a template nothing is written and an empty string is returned.
            if (this.Template != null)
            {
                sb.Append(string.Format("{0}={1}\t", "Size", this.Size));
                // The PIN is sent under the key PIN2, which PullCmd2Model reads back into Pin.
                sb.Append(string.Format("{0}={1}\t", "PIN2", this.Pin));
                sb.Append(string.Format("{0}={1}\t", "FingerID", this.FingerID));
                sb.Append(string.Format("{0}={1}\t", "Duress", this.DuressFlag));
                sb.Append(string.Format("{0}={1}\t", "UserCode", this.UserCode));
                sb.Append(string.Format("{0}={1}\t", "Fv", Convert.ToBase64String(this.Template)));
                // Fv_ID_Index is the last field, so leaving it out for device type 102 only
                // shortens the record by one field.
                if (dev.DeviceType != 102)//微型机不需要Fv_ID_Index字段
                {
                    sb.Append(string.Format("{0}={1}\t", "Fv_ID_Index", this.Fv_ID_Index));
                }
            }
            // Each field ends with a tab, so the final one is removed; "...\tFv_ID_Index=2\t" ends
            // as "...\tFv_ID_Index=2".
            if (sb != null && sb.Length > 0 && sb[sb.Length - 1] == '\t')
            {
                sb.Remove(sb.Length - 1, 1);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 将命令ASCII字符串转换为对象
        /// </summary>
        public static bool PullCmd2Model(string CmdString, out FingerVein model)
        {
            // model is always assigned, even on a false return, and may then hold only the fields
            // parsed before parsing stopped.
            model = new FingerVein();
            int iPara;
            bool boRet = false;
            if (string.IsNullOrEmpty(CmdString)) return boRet;
            string[] paras;
            string para;
            // Tabs, carriage returns and line feeds all separate fields, and empty pieces are
            // dropped, so blank lines between fields are harmless.
            string[] strTmps = CmdString.Split("\t\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (strTmps.Length == 0) return boRet;
            for (int i = 0; i < strTmps.Length; i++)
            {
                para = strTmps[i];
                // A field with no value, such as "Duress=", splits into a single part and is
                // skipped without changing boRet.
                paras = para.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (paras.Length >= 2)
                {
                    // The split cuts the value at every '=', so paras[1] is rebuilt from
                    // everything after the key's '='. For "Fv=abc=" the split gives "Fv" and
                    // "abc", and this line restores "abc=", keeping Base64 padding and any '='
                    // inside UserCode or PIN2.
                    paras[1] = para.Substring(paras[0].Length + 1);
                    // Keys match case-insensitively; a failed integer parse sets boRet to false,
                    // and the check after the switch ends the loop so false is returned.
                    switch (paras[0].ToLower())
                    {
                        case "size":
                            boRet = int.TryParse(paras[1], out iPara);
                            if (!boRet) break;
                            model.Size = iPara;
                            break;
                        case "fingerid":
                            boRet = int.TryParse(paras[1], out iPara);
                            if (!boRet) break;
                            model.FingerID = iPara;
                            break;
                        case "duress":
                            boRet = int.TryParse(paras[1], out iPara);
                            if (!boRet) break;
                            model.DuressFlag = iPara;
                            break;
                        case "usercode":
                            model.UserCode = paras[1];
                            boRet = true;
                            break;
                        case "pin2":
                            model.Pin = paras[1];
                            boRet = true;
                            break;
                        case "fv":
                            // An invalid Base64 value makes FromBase64String throw a
                            // FormatException rather than return false.
                            model.Template = Convert.FromBase64String(paras[1]);
                            boRet = true;
                            break;
                        case "fv_id_index":
                            boRet = int.TryParse(paras[1], out iPara);
                            if (boRet)
                                model.Fv_ID_Index = iPara;
                            break;
                        default:
                            // An unknown key leaves boRet unchanged: as the first field it stays
                            // false and stops parsing, while after a recognised field the loop
                            // continues.
                            break;
                    }
                    if (!boRet) break;
                }
            }
            return boRet;
        }
    }
}
