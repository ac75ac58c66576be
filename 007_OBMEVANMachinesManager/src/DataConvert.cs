/*
 * Converts raw device buffers and text rows into model objects through reflection. GetDataBuffer
 * trims the byte buffer the device filled. The two InitModel overloads parse one row, either as
 * positional values against a header or as Key=Value pairs, and match keys to property names
 * case-insensitively. SetKValue converts one string to the target property's type. Per-value
 * failures are swallowed, so a bad value leaves a property unset or at a fallback instead of
 * stopping the row.
 */
using System;
using System.Reflection;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.MachinesManager
{
    public class DataConvert
    {
        /// <summary>
        /// 获取byte[]中的有效字节数组---去掉后面的0
        /// </summary>
        /// <param name="buffer">指定转换的字节数组</param>
        /// <param name="Reverse">是否反向进行截取起始的特殊字符</param>
        /// <param name="splitChar">切割符</param>
        /// <returns>返回新的字节数组</returns>
        public static byte[] GetDataBuffer(byte[] buffer, bool Reverse = false, string splitChar = "\r\n")
        {
            // Null or empty input is returned as is, and when no cut point is found the same array
            // comes back unchanged.
            if (buffer != null && buffer.Length > 0)
            {
                int num = 0;
                // Forward mode cuts at the start of the first run of six zero bytes. For example,
                // with data in bytes 0 to 9 and zeros from 10, num reaches 6 at i = 15, so len =
                // 15 + 1 - 6 = 10. Runs of five or fewer zeros are kept as data.
                if (!Reverse)
                {
                    for (int i = 0; i < buffer.Length; i++)
                    {
                        if (buffer[i] == 0)
                        {
                            num++;
                            if (num > 5)
                            {
                                int len = i + 1 - num;
                                var tmpBuffer = new byte[len];
                                Array.Copy(buffer, 0, tmpBuffer, 0, len);
                                buffer = null;
                                return tmpBuffer;
                            }
                        }
                        else
                            num = 0;
                    }
                }
                else
                {
                    bool find = false;
                    char[] chArrSplitChar;
                    // A null or empty splitChar falls back to a single '\0', so the cut then
                    // follows the last zero byte.
                    if (splitChar != null && splitChar.Length > 0)
                    {
                        chArrSplitChar = splitChar.ToCharArray();
                    }
                    else
                    {
                        chArrSplitChar = new char[1];
                    }
                    // Reverse mode scans from the end for any byte equal to one of the split
                    // characters and keeps everything up to and including it. With "\r\n" that is
                    // the last CR or LF.
                    for (int i = buffer.Length - 1; i >= 0; i--)
                    {
                        for (int j = 0; j < chArrSplitChar.Length; j++)
                        {
                            if (buffer[i] == chArrSplitChar[j])
                            {
                                byte[] bufferTemp = new byte[i + 1];
                                Array.Copy(buffer, bufferTemp, bufferTemp.Length);
                                buffer = bufferTemp;
                                find = true;
                                break;
                            }
                        }
                        if (find)
                            break;
                    }
                }

            }
            return buffer;
        }

        /// <summary>
        /// 设置K字段
        /// </summary>
        /// <param name="info"></param>
        /// <param name="pvalue"></param>
        /// <param name="pi"></param>
        public static void SetKValue(object info, string pvalue, PropertyInfo pi)
        {
            // The conversion is chosen by exact property type, and types not listed here, such as
            // long, bool or nullable types, are left untouched. A failed int or DateTime parse
            // leaves the property unchanged. A string is assigned as given, even when empty.
            if (pi.PropertyType == typeof(int))
            {
                try
                {
                    int value = int.Parse(pvalue);
                    pi.SetValue(info, value, null);
                }
                catch
                { }
            }
            else if (pi.PropertyType == typeof(string))
            {
                pi.SetValue(info, pvalue, null);
            }
            else if (pi.PropertyType == typeof(DateTime))
            {
                try
                {
                    DateTime d = DateTime.Parse(pvalue);
                    pi.SetValue(info, d, null);
                }
                catch
                { }
            }
            else if (pi.PropertyType == typeof(EventType))
            {
                try
                {
                    // Enum.Parse accepts case-sensitive member names or numeric strings. On
                    // failure, EventType, FingerType and VerifiedType fall back to 0, and the
                    // other enums to 1.
                    EventType pp = (EventType)Enum.Parse(typeof(EventType), pvalue);
                    pi.SetValue(info, pp, null);
                }
                catch
                {
                    pi.SetValue(info, (EventType)0, null);
                }
            }
            else if (pi.PropertyType == typeof(FingerType))
            {
                try
                {
                    FingerType pp = (FingerType)Enum.Parse(typeof(FingerType), pvalue);
                    pi.SetValue(info, pp, null);
                }
                catch
                {
                    pi.SetValue(info, (FingerType)0, null);
                }
            }
            else if (pi.PropertyType == typeof(HolidayType))
            {
                try
                {
                    HolidayType pp = (HolidayType)Enum.Parse(typeof(HolidayType), pvalue);
                    pi.SetValue(info, pp, null);
                }
                catch
                {
                    pi.SetValue(info, (HolidayType)1, null);
                }
            }
            else if (pi.PropertyType == typeof(InAddrType))
            {
                try
                {
                    InAddrType pp = (InAddrType)Enum.Parse(typeof(InAddrType), pvalue);
                    pi.SetValue(info, pp, null);
                }
                catch
                {
                    pi.SetValue(info, (InAddrType)1, null);
                }
            }
            else if (pi.PropertyType == typeof(LoopType))
            {
                try
                {
                    LoopType pp = (LoopType)Enum.Parse(typeof(LoopType), pvalue);
                    pi.SetValue(info, pp, null);
                }
                catch
                {
                    pi.SetValue(info, (LoopType)1, null);
                }
            }
            else if (pi.PropertyType == typeof(OutAddrType))
            {
                try
                {
                    OutAddrType pp = (OutAddrType)Enum.Parse(typeof(OutAddrType), pvalue);
                    pi.SetValue(info, pp, null);
                }
                catch
                {
                    pi.SetValue(info, (OutAddrType)1, null);
                }
            }
            else if (pi.PropertyType == typeof(OutType))
            {
                try
                {
                    OutType pp = (OutType)Enum.Parse(typeof(OutType), pvalue);
                    pi.SetValue(info, pp, null);
                }
                catch
                {
                    pi.SetValue(info, (OutType)1, null);
                }
            }
            else if (pi.PropertyType == typeof(ValidType))
            {
                try
                {
                    ValidType pp = (ValidType)Enum.Parse(typeof(ValidType), pvalue);
                    pi.SetValue(info, pp, null);
                }
                catch
                {
                    pi.SetValue(info, (ValidType)1, null);
                }
            }
            else if (pi.PropertyType == typeof(VerifiedType))
            {
                try
                {
                    VerifiedType pp = (VerifiedType)Enum.Parse(typeof(VerifiedType), pvalue);
                    pi.SetValue(info, pp, null);
                }
                catch
                {
                    pi.SetValue(info, (VerifiedType)0, null);
                }
            }
        }

        /// <summary>
        /// 初始化，列、值均知道的
        /// </summary>
        /// <param name="model"></param>
        /// <param name="columns"></param>
        /// <param name="data"></param>
        public static void InitModel(object model, string columns, string data)
        {
            // Values line up with header columns by position. For example, on a model with int
            // UserID and string Name, columns "UserID,Name" and data "12,Ann" set UserID to 12 and
            // Name to "Ann".
            if (model == null)
            {
                return;
            }
            var props = model.GetType().GetProperties();
            if (props == null || props.Length == 0)
            {
                return;
            }
            string[] vals = data.Split(new char[] { ',' });
            string[] colums = columns.Split(new char[] { ',' });
            // Both strings keep their empty entries, so one extra or missing comma makes the
            // counts differ and discards the whole row.
            if (vals == null || vals.Length == 0 || colums == null || colums.Length != vals.Length)
                return;

            for (int i = 0; i < colums.Length; i++)
            {
                // An empty value skips its column, leaving that property at the model's default.
                if (string.IsNullOrEmpty(vals[i]))
                {
                    continue;
                }
                foreach (PropertyInfo prop in props)
                {
                    if (prop.Name.ToLower() == colums[i].ToLower())
                    {
                        try
                        {
                            string val = vals[i];
                            if (!string.IsNullOrEmpty(val))
                            {
                                SetKValue(model, val, prop);
                            }
                        }
                        catch
                        {
                        }
                        // Matching stops at the first property with that name. An exception from
                        // conversion or SetValue, such as one on a property without a setter, is
                        // swallowed, and later columns are still processed.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 初始化，K=V格式
        /// </summary>
        /// <param name="model"></param>
        /// <param name="data"></param>
        public static void InitModel(object model, string data)
        {
            // Pairs are separated by commas or tabs. For example, on a model with int UserID and
            // string Name, "~UserID=12,Name=null" sets UserID to 12 and Name to an empty string.
            if (model == null)
            {
                return;
            }
            var props = model.GetType().GetProperties();
            if (props == null || props.Length == 0)
            {
                return;
            }
            string[] fields = data.Split(",\t".ToCharArray());
            if (fields == null || fields.Length == 0)
            {
                return;
            }
            for (int i = 0; i < fields.Length; i++)
            {
                string[] field = fields[i].Split(new char[] { '=' });
                // Parts that do not split into exactly two pieces are skipped, so a value
                // containing '=' or a part without '=' is ignored.
                if (field == null || field.Length != 2)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(field[1]))
                {
                    continue;
                }
                // Every '~' is removed from the key before matching.
                field[0] = field[0].Replace("~", "");
                foreach (PropertyInfo prop in props)
                {
                    if (prop.Name.ToLower() == field[0].ToLower())
                    {
                        try
                        {
                            string val = field[1];
                            // Whitespace-only values and the text null in any case become empty.
                            // That leaves an int or DateTime property unchanged and gives the
                            // enums their fallback value.
                            if (string.IsNullOrWhiteSpace(val) || val.Trim().ToLower() == "null".ToLower())
                            {
                                val = string.Empty;
                            }
                            SetKValue(model, val, prop);
                        }
                        catch
                        {
                        }
                        break;
                    }
                }
            }
        }
    }
}
