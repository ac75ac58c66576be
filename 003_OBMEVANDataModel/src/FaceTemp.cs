/*
 * Holds one face template record and converts it to and from a tab-separated key=value command
 * string. ToPullCmdString writes a fixed sequence of fields with the template in Base64, and adds
 * FaceType only when the device's DevSDKType is StandaloneSDK. PullCmd2Model reads such a string
 * back, field by field, into a new instance. The Machines overload only converts to ObjDevice and
 * delegates, so both overloads give identical text for the same device. TemplateId and UserId take
 * no part in either direction.
 */
using System;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 表Template的强类型模型。
    /// </summary>
    public class FaceTemp
    {
        /// <summary>
        /// 表Template.TemplateId的索引器
		/// 标识
        /// </summary>
        public long TemplateId { get; set; }

        /// <summary>
        /// 表Template.UserId的索引器
		/// 登记人ID
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// 表Template.Size的索引器
		/// 模版尺寸
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// 表Template.Pin的索引器
		/// 员工ID
        /// </summary>
        public string Pin { get; set; }

        /// <summary>
        /// 表Template.FaceId的索引器
		/// 面部模版的索引号
        /// </summary>
        public int FaceId { get; set; }

        /// <summary>
        /// 表Template.Valid的索引器
		/// 是否有效
        /// </summary>
        public int Valid { get; set; }

        /// <summary>
        /// 表Template.Reserve的索引器
		/// 系统保留
        /// </summary>
        public int Reserve { get; set; }

        /// <summary>
        /// 表Template.ActiveTime的索引器
		/// 激活日期
        /// </summary>
        public int ActiveTime { get; set; }

        /// <summary>
        /// 表Template.VfCount的索引器
		/// 后备值
        /// </summary>
        public int VFCOUNT { get; set; }

        /// <summary>
        /// 表Template.Template的索引器
		/// 脸部模版
        /// </summary>
        public byte[] Template { get; set; }

        /// <summary>
        /// 表Template.FaceType的索引器
		/// 人脸类型
        /// </summary>
        public byte FaceType { get; set; }

        /// <summary>
        /// 返回当前类的副本
        /// </summary>
        /// <returns>当前类的副本</returns>
        public FaceTemp Copy()
        {
            // MemberwiseClone makes a shallow copy: value-type fields are duplicated, but Template
            // still refers to the same byte array, so changing its contents through the copy also
            // changes the original.
            return ((FaceTemp) this.MemberwiseClone());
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


            // Without a template nothing is written, and the method returns an empty string rather
            // than a record with an empty Face value.
            if (this.Template != null)
            {
                sb.Append(string.Format("{0}={1}\t", "Size", this.Size));
                sb.Append(string.Format("{0}={1}\t", "FaceID", this.FaceId));
                sb.Append(string.Format("{0}={1}\t", "Valid", this.Valid));
                sb.Append(string.Format("{0}={1}\t", "Reserved", this.Reserve));
                sb.Append(string.Format("{0}={1}\t", "ActiveTime", this.ActiveTime));
                sb.Append(string.Format("{0}={1}\t", "VfCount", this.VFCOUNT));
                sb.Append(string.Format("{0}={1}\t", "Pin", this.Pin));
                sb.Append(string.Format("{0}={1}\t", "Face", (this.Template == null ? "" : Convert.ToBase64String(this.Template))));
                // FaceType is appended last, so for other SDK types the record simply has one
                // field fewer.
                if (dev.DevSDKType == SDKType.StandaloneSDK)
                {
                    sb.Append(string.Format("{0}={1}\t", "FaceType", this.FaceType));
                }

            }
            // Every field ends with a tab, so the final tab is dropped; for example
            // "...\tFace=AAAA\t" ends as "...\tFace=AAAA".
            if (sb != null && sb.Length > 0 && sb[sb.Length - 1] == '\t')
            {
                sb.Remove(sb.Length - 1, 1);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 将命令ASCII字符串转换为对象
        /// </summary>
        public static bool PullCmd2Model(string CmdString, out FaceTemp model)
        {
            // model is always assigned, even when false is returned, and may then hold only the
            // fields parsed before the failure.
            model = new FaceTemp();
            int iPara;
            bool boRet = false;
            if (string.IsNullOrEmpty(CmdString)) return boRet;
            string[] paras;
            string para;
            string[] strTmps = CmdString.Split("\t\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (strTmps.Length == 0) return boRet;
            for (int i = 0; i < strTmps.Length; i++)
            {
                para = strTmps[i];
                // Splitting on '=' with empty entries removed means a field with no value, such as
                // "Pin=", yields one part and is skipped without changing boRet.
                paras = para.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (paras.Length >= 2)
                {
                    // Keys match case-insensitively; a failed integer parse sets boRet to false,
                    // and the check after the switch then ends the loop so false is returned.
                    switch (paras[0].ToLower())
                    {
                        case "size":
                            boRet = int.TryParse(paras[1], out iPara);
                            if (!boRet) break;
                            model.Size = iPara;
                            break;
                        case "faceid":
                            boRet = int.TryParse(paras[1], out iPara);
                            if (!boRet) break;
                            model.FaceId = iPara;
                            break;
                        case "valid":
                            boRet = int.TryParse(paras[1], out iPara);
                            if (!boRet) break;
                            model.Valid = iPara;
                            break;
                        case "reserved":
                            boRet = int.TryParse(paras[1], out iPara);
                            if (!boRet) break;
                            model.Reserve = iPara;
                            break;
                        case "activetime":
                            boRet = int.TryParse(paras[1], out iPara);
                            if (!boRet) break;
                            model.ActiveTime = iPara;
                            break;
                        case "vfcount":
                            boRet = int.TryParse(paras[1], out iPara);
                            if (!boRet) break;
                            model.VFCOUNT = iPara;
                            break;
                        case "pin":
                            // Only the text up to any second '=' is kept: "Pin=a=b" splits into
                            // three parts and Pin becomes "a".
                            model.Pin = paras[1];
                            boRet = true;
                            break;
                        case "face":
                            // The value is cut from the whole field after the first '=' instead of
                            // taken from the split parts, because Base64 padding ends in '='
                            // characters that the split would discard. An invalid Base64 value
                            // makes FromBase64String throw a FormatException rather than return
                            // false.
                            iPara = para.IndexOf('=') + 1;
                            model.Template = Convert.FromBase64String(para.Substring(iPara, para.Length - iPara));
                            boRet = true;
                            break;
                        case "facetype":
                            boRet = int.TryParse(paras[1], out iPara);
                            if (boRet)
                                model.FaceType = (byte)iPara;
                            break;
                        default:
                            // An unknown key leaves boRet as it was: as the first field it stays
                            // false and stops the loop, while after a recognised field parsing
                            // just continues.
                            break;
                    }
                    if (!boRet) break;
                }
            }
            return boRet;
        }
    }
}
