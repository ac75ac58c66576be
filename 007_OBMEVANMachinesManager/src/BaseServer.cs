/*
 * Reads a whole table from the device through the shared IDeviceServer and turns its text rows
 * into model objects. The constructor reuses the application's registered device service, or
 * creates and registers one, so servers built on one application share it. GetList fills an 80 MiB
 * buffer and trims it with DataConvert.GetDataBuffer. It then decodes the buffer in chunks cut at
 * line breaks and treats the first line as the column header. Subclasses override GetModelEvent to
 * supply one fresh model per row, and AnalyzeModelBuffer maps header columns to that model's
 * properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Reflection;
using System.Text;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Framework;
using Utils;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// 服务端基类。 定义了与机器连接操作的方法
    /// </summary>
    public class BaseServer
    {
        protected IDeviceServer m_devServer;
        protected IApplication m_application;
        public virtual IApplication Application { get { return m_application; } set { m_application = value; } }
        /// <summary>
        /// With a null application both fields stay null, so a later GetList throws inside its try
        /// before ret is assigned and returns null.
        /// </summary>
        public BaseServer(IApplication ia)
        {
            this.m_application = ia;
            if (m_application != null)
            {
                object obj = this.m_application.GetService(typeof(IDeviceServer));
                if (obj != null)
                {
                    this.m_devServer = obj as IDeviceServer;
                }
                else
                {
                    // Registering the new instance lets later servers on the same application find
                    // it through GetService instead of creating another.
                    DevServer devServer = new DevServer();
                    Application.AddService(typeof(IDeviceServer), devServer);
                    this.m_devServer = devServer;
                }
            }
        }

        /// <summary>
        /// 根据设备中的表名获取表中的所有信息列表
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns>表 tableName 中的所有信息列表</returns>
        public List<object> GetList(string filter, string options, string tableName, ref int ret)
        {
            // A negative ret from the device makes GetList return null. Any caught exception also
            // returns null, such as one from a null tableName when the buffer is trimmed.
            byte[] buffer = null;
            try
            {
                // UTF-8 is used only when CompatOldFirmware is "0", language is "86" and the table
                // is user in any case; everything else uses Encoding.Default.
                var Encoding = m_devServer.DevInfo.CompatOldFirmware == "0" && m_devServer.DevInfo.language == "86" && tableName != null && tableName.ToLower() == "user" ? System.Text.Encoding.UTF8 : System.Text.Encoding.Default;
                ret = 0;
                List<object> lst = new List<object>();
                int size = 1024 * 1024 * 80;
                buffer = new byte[size];
                //注意：zkemkeeper发送的buffer的格式是"\r\n"表示行分隔符
                var fields = "*";
                // Passing buffer[0] by ref hands the call the start of this array to write into,
                // with size as its limit.
                ret = this.m_devServer.GetDeviceData(ref buffer[0], size, tableName, fields, filter, options);
                if (ret >= 0)
                {
                    //去掉后面的0，只取实际数据
                    buffer = DataConvert.GetDataBuffer(buffer, tableName.ToLower() == "ssrface7");
                    int index = 0;
                    //第一行是列名
                    bool isFirstLine = true;
                    string columnNames = null;
                    Dictionary<PropertyInfo, int> indexByColumn = new Dictionary<PropertyInfo, int>();
                    // continue jumps straight to the while test, so an empty chunk also skips the
                    // isFirstLine reset below.
                    do
                    {
                        int nextIdx = -1;
                        string oneLine = "";
                        int Length = 100000;
                        // A long remainder ends at the first CR or LF at or after index + 100000,
                        // so no row is split. For example, with a break at byte 100,040, bytes 0
                        // to 100,039 are decoded first. The next chunk starts on that break, which
                        // the split below drops.
                        if (buffer.Length - index > Length)
                        {
                            //以换行符（\r\n）划分
                            for (var i = index + Length; i < buffer.Length; i++)
                            {
                                if (buffer[i] == 10 || buffer[i] == 13)
                                {
                                    nextIdx = i;
                                    oneLine = Encoding.GetString(buffer, index, nextIdx - index);
                                    index = nextIdx;
                                    break;
                                }
                            }

                            if (nextIdx < 0)
                            {
                                oneLine = Encoding.GetString(buffer, index, buffer.Length - index);
                                index = buffer.Length;
                            }
                        }
                        else
                        {
                            oneLine = Encoding.GetString(buffer, index, buffer.Length - index);
                            index = buffer.Length;
                        }
                        if (string.IsNullOrEmpty(oneLine))
                            continue;
                        //每行数据 以逗号（,）分隔
                        //UserName=test,UserID=123,  //分行
                        //UserID,UserName            //分列
                        int colunmtIndex = 0;
                        // Splitting on either \r or \n with RemoveEmptyEntries treats CRLF as one
                        // separator and drops blank rows.
                        string[] strArrLine = oneLine.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Only the first non-empty chunk carries the header; its mapping and
                        // columnNames serve every later chunk.
                        if (isFirstLine)
                        {
                            columnNames = strArrLine[0];
                            AnalyzeModelBuffer(GetModelEvent(), columnNames, out indexByColumn);
                            colunmtIndex = 1;
                        }
                        if (strArrLine != null && strArrLine.Length > colunmtIndex)
                        {
                            // Each row is split on commas keeping empties, and only mapped
                            // properties are set from their positions. A row shorter than a mapped
                            // position throws, and the outer catch then returns null for the whole
                            // call.
                            if (indexByColumn != null && indexByColumn.Count > 0)
                            {
                                for (; colunmtIndex < strArrLine.Length; colunmtIndex++)
                                {
                                    var enventModel = GetModelEvent();
                                    if (enventModel != null)
                                    {
                                        string[] vs = strArrLine[colunmtIndex].Split(new char[] { ',' });
                                        if (vs != null && vs.Length > 0)
                                        {
                                            foreach (var item in indexByColumn)
                                            {
                                                DataConvert.SetKValue(enventModel, vs[item.Value], item.Key);
                                            }
                                            lst.Add(enventModel);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // This path is used when no property matched the header or the
                                // model was null. It relies on InitModel, which sets nothing
                                // unless the row has as many fields as the header.
                                while (colunmtIndex < strArrLine.Length)
                                {
                                    var enventModel = GetModelEvent();
                                    if (enventModel != null)
                                    {
                                        DataConvert.InitModel(enventModel, columnNames, strArrLine[colunmtIndex]);
                                        lst.Add(enventModel);
                                    }
                                    colunmtIndex++;

                                }
                            }
                        }
                        isFirstLine = false;
                    }
                    while (index < buffer.Length);
                    return lst;
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                buffer = null;
            }
            return null;
        }

        /// <summary>
        /// 分析表的字段格式
        /// </summary>
        /// <param name="model"></param>
        /// <param name="ColumNames"></param>
        /// <param name="list"></param>
        private void AnalyzeModelBuffer(object model, string ColumNames, out Dictionary<PropertyInfo, int> list)
        {
            // The out dictionary is always created, even when the model has no properties. Names
            // match case-insensitively, and positions count only non-empty header names because
            // RemoveEmptyEntries drops blanks. A property is added once, at the first column that
            // names it.
            list = new Dictionary<PropertyInfo, int>();
            if (model == null)
            {
                return;
            }
            var props = model.GetType().GetProperties();
            if (props == null || props.Length == 0)
            {
                return;
            }
            string[] strArrColumName = ColumNames.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (strArrColumName == null || strArrColumName.Length == 0)
            {
                return;
            }
            for (int i = 0; i < strArrColumName.Length; i++)
            {
                if (!string.IsNullOrWhiteSpace(strArrColumName[i]))
                {
                    foreach (PropertyInfo prop in props)
                    {
                        if (prop.Name.ToLower() == strArrColumName[i].ToLower() && !list.ContainsKey(prop))
                        {
                            list.Add(prop, i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 创建一条数据对应的模型对象
        /// </summary>
        /// <returns></returns>
        public virtual object GetModelEvent()
        {
            // Returning null makes a plain BaseServer give an empty list on success. An override
            // must return a new object on each call, since each call becomes one list entry.
            return null;
        }
    }
}
