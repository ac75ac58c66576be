/*
 * Finds removable drives and the per-machine folders named like prefix_udata at their roots, then
 * moves table data between the files in those folders and DataTable objects. Each folder's
 * tabledesc.u is read into a map keyed by the lower-cased text before '=' on each line, and both
 * GetData and ExportData look up the row description for the requested DiskDataType there. Reading
 * runs the raw file through the native BufferToProtocolData, parses the comma-separated text that
 * comes back, and lets TransportRow copy matching columns into the caller's table. Writing builds
 * a table from the description, copies matching columns in, turns the rows into tab-separated
 * name=value text and passes it to the native ProtocolDataToBuffer before writing the bytes.
 * ExportData throws when no description is found, and GetMachineDirectory is the method here that
 * writes tabledesc.u from a machine record.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data;
using OBMEVAN.ConfigManager;
using OBMEVAN.Utils;


namespace OBMEVAN.MachinesManager.UDisk
{
    /// <summary>
    /// U盘中的数据管理
    /// </summary>
    public class RemovableDiskDataManager
    {
        /// <summary>
        /// 数据格式类型
        /// </summary>
        public enum DiskDataType
        {
            /// <summary>人员</summary>
            User = 0,
            /// <summary>指纹</summary>
            Template = 1,
            /// <summary>指静脉</summary>
            FingerVein = 2,
            /// <summary>时间段</summary>
            TimeZone = 3,
            /// <summary>用户权限</summary>
            UserAuthorize = 4,
            /// <summary>脸部</summary>
            FaceTemplate = 5,
            /// <summary>假日</summary>
            Holiday = 6,
            /// <summary>首卡常开</summary>
            FirstCard = 7,
            /// <summary>多卡开门</summary>
            MultimCard = 8,
            /// <summary>内外按钮是否关门功能</summary>
            InOutFun = 9,
            /// <summary>挂失卡</summary>
            LossCard = 10,
            /// <summary>51内核指纹模板</summary>
            BioTemplate = 11,
            /// <summary>标准版指静脉</summary>
            FingerVein_Std = 12
        }
        /// <summary>接口 BufferToProtocolData</summary>
        /// <param name="ProStruct">协议结构体字符串。例如："BIOTEMPLATE_P#CHR:Pin	;NUM:Index,MajorVer,MinorVer	;CHR:Template	;NUM:Valid"。其中Index 索引号;MajorVer 生物识别算法主版本号;MinorVer 算法副版本号; Template 模板数据; Valid 模板是否有效</param>
        /// <param name="Buffer">生物特征模板</param>
        /// <param name="Datalen">生物特征模板长度</param>
        /// <returns></returns>
        [DllImport("plcommpro.dll", EntryPoint = "BufferToProtocolData")]
        public static extern int BufferToProtocolData(string ProStruct, ref byte Buffer, int Datalen);
        /// <summary>接口  ProtocolDataToBuffer </summary>
        /// <param name="Buffer">生物特征模板存放目标数据接收对象</param>
        /// <param name="Datas">要转换的数据内容</param>
        /// <param name="ProStruct">协议结构体字符串 数据格式-如:"BIOTEMPLATE_P#CHR:Pin	;NUM:Index,MajorVer,MinorVer	;CHR:Template	;NUM:Valid"</param>
        /// <param name="TableName">表名称</param>
        /// <returns></returns>
        [DllImport("plcommpro.dll", EntryPoint = "ProtocolDataToBuffer")]
        public static extern int ProtocolDataToBuffer(ref byte Buffer, string Datas, string ProStruct, string TableName);



        /// <summary>
        /// 获取可移动（U盘）设备列表
        /// </summary>
        /// <returns></returns>
        public static List<DriveInfo> GetRemovableDiskList()
        {
            // Builds a fresh list on each call, so it shows the drives present at that moment.
            List<DriveInfo> diskList = new List<DriveInfo>();
            DriveInfo[] diArr = System.IO.DriveInfo.GetDrives();
            foreach (DriveInfo d in diArr)
            {
                // The first character of a drive name such as "A:\" is compared case-sensitively
                // with "A", so a removable drive mounted as A: is left out and every other
                // removable drive is kept.
                if (d.DriveType == DriveType.Removable && !d.Name.Substring(0, 1).Equals("A"))
                {
                    diskList.Add(d);
                }
            }
            return diskList;
        }
        /// <summary>
        /// 可移动盘数量
        /// </summary>
        public static int RemovableDriveCount
        {
            // Each read scans all drives again through GetRemovableDiskList, so the count is
            // current but not cached.
            get { return RemovableDiskDataManager.GetRemovableDiskList().Count; }
        }
        /// <summary>
        /// 获取名称为 **_udata的 目录（支持的机器设备）
        /// </summary>
        /// <returns></returns>
        public static List<DirectoryInfo> GetUDataDirectoryList(DriveInfo di)
        {
            // Only the top level of the drive is searched. Any exception while listing, for
            // example from a drive that is not ready, is caught and the folders collected up to
            // that point are returned, often none.
            List<DirectoryInfo> dirs = new List<DirectoryInfo>();
            DirectoryInfo driverInfo, udataInfo;
            try
            {
                driverInfo = new DirectoryInfo(di.Name);
                if (driverInfo == null || !driverInfo.Exists)
                {
                    return dirs;
                }
                DirectoryInfo[] childDirs = driverInfo.GetDirectories();
                if (childDirs == null || childDirs.Length == 0)
                {
                    return dirs;
                }
                foreach (DirectoryInfo info in childDirs)
                {
                    udataInfo = info;
                    // The name must split on '_' into exactly two parts, the second being "udata"
                    // in any case. For example, "5_udata" and "5_UDATA" match, but "a_b_udata"
                    // (three parts) and "udata" (one part) do not.
                    string[] vv = udataInfo.Name.Split('_');
                    if (vv.Length == 2 && vv[1].ToLower() == "udata")
                    {
                        dirs.Add(udataInfo);
                    }
                }
            }
            catch (Exception)
            {
                return dirs;
            }

            return dirs;
        }
        /// <summary>获取名称为 **_udata 的目录字典</summary>
        /// <param name="di"></param>
        /// <returns>KEY：目录名称,Value：目录对象</returns>
        public static Dictionary<string, DirectoryInfo> GetUdataDirDictionary(DriveInfo di)
        {
            // Keys keep each folder name's case as found on disk, so a lookup must use that exact
            // spelling: "5_udata" and "5_UDATA" are different keys.
            Dictionary<string, DirectoryInfo> dirDic = new Dictionary<string, DirectoryInfo>();
            List<DirectoryInfo> UDataDirList = GetUDataDirectoryList(di);
            for (int i = 0; i < UDataDirList.Count; i++)
            {
                dirDic.Add(UDataDirList[i].Name, UDataDirList[i]);
            }
            return dirDic;
        }
        /// <summary>根据目录获取文件</summary>
        /// <param name="FileName"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static FileInfo GetFileInDir(string FileName, DirectoryInfo dir)
        {
            // Matches names case-insensitively in this folder only, without subfolders, and
            // returns the first match. It returns null when the folder is null or nothing matches.
            // The extension must be part of the name, so "user.u" finds User.U but "user" does
            // not.
            FileInfo fi = null;
            if (dir == null)
            {
                return fi;
            }
            foreach (var file in dir.GetFiles())
            {
                if (file.Name.ToUpper() == FileName.ToUpper())
                {
                    fi = file;
                    break;
                }
            }
            return fi;

        }
        /// <summary>获取U盘中tabledesc.u文件获取行数据格式描述</summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetTableDescDictionary(DirectoryInfo dir)
        {
            // A folder without tabledesc.u gives an empty map, and callers treat that as having no
            // descriptions rather than as an error.
            string descFileName = "tabledesc.u";
            Dictionary<string, string> descDic = new Dictionary<string, string>();
            FileInfo fi = GetFileInDir(descFileName, dir);
            if (fi == null)
            {
                return descDic;
            }
            // StreamReader over a stream decodes UTF-8 unless a byte-order mark says otherwise.
            // FileMode.Open requires the file to still exist at this point.
            FileStream file = new FileStream(fi.FullName, FileMode.Open);
            StreamReader reader = new StreamReader(file);
            descDic = ConstructTableDescDic(reader.ReadToEnd());
            reader.Close();
            file.Close();
            return descDic;
        }
        /// <summary>
        /// Returns the whole text of tabledesc.u without splitting it, or an empty string when the
        /// folder has no such file.
        /// </summary>
        public static string GetTableDescriptionFileContent(DirectoryInfo dir)
        {
            string descFileName = "tabledesc.u";
            Dictionary<string, string> descDic = new Dictionary<string, string>();
            FileInfo fi = GetFileInDir(descFileName, dir);
            string fileContent;
            if (fi == null)
            {
                return "";
            }
            FileStream file = new FileStream(fi.FullName, FileMode.Open);
            StreamReader reader = new StreamReader(file);
            fileContent = reader.ReadToEnd();
            reader.Close();
            file.Close();
            return fileContent;
        }

        /// <summary>拼接tabledesc.u文件中的描述内容</summary>
        /// <param name="Description"></param>
        /// <returns></returns>
        public static Dictionary<string, string> ConstructTableDescDic(string Description)
        {
            Dictionary<string, string> descDic = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(Description))
            {
                return descDic;
            }
            // The split uses both '\r' and '\n' as separators and drops empty entries, so CRLF,
            // bare LF and blank lines all yield just the non-empty lines.
            string[] vv = Description.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in vv)
            {
                // The key is the lower-cased text before the first '=', and the value is the
                // entire line, key included; a line "User=..." is stored under "user". When two
                // lines share a key, only the first is kept.
                string key = s.Substring(0, s.IndexOf('=')).ToLower();
                if (!descDic.ContainsKey(key))
                {
                    descDic.Add(key, s);
                }
            }
            return descDic;
        }

        /// <summary>取得options.u各项</summary>
        /// <param name="di"></param>
        /// <returns>KEY：机器SN,Value：文件对象</returns>
        public static Dictionary<string, FileInfo> GetOptionDic(DriveInfo di)
        {
            // For every udata folder on the drive, reads options.u and maps the upper-cased value
            // of its SN line to that file. A line "SN=abc" gives the key "ABC". Folders without
            // options.u are skipped.
            string optionFileName = "options.u";
            Dictionary<string, FileInfo> optionDic = new Dictionary<string, FileInfo>();
            List<DirectoryInfo> UDataDirList = GetUDataDirectoryList(di);
            for (int i = 0; i < UDataDirList.Count; i++)
            {
                FileInfo fi = GetFileInDir(optionFileName, UDataDirList[i]);
                if (fi == null)
                {
                    continue;
                }
                string fc;
                FileStream file = new FileStream(fi.FullName, FileMode.Open);
                StreamReader reader = new StreamReader(file);
                fc = reader.ReadToEnd();
                reader.Close();
                file.Close();
                string[] lines = fc.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < lines.Length; j++)
                {
                    // Empty parts are removed after splitting on '=', so "SN=" leaves one part and
                    // is skipped, and "SN=a=b" takes "a" as the value. The key "SN" is compared
                    // case-insensitively.
                    string[] keyVal = lines[j].Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (keyVal == null || keyVal.Length <= 1)
                    {
                        continue;
                    }
                    if (keyVal[0].ToUpper() != "SN")
                    {
                        continue;
                    }
                    string sn = keyVal[1];
                    if (string.IsNullOrEmpty(sn))
                    {
                        continue;
                    }
                    // Scanning of a file stops at the first SN line that adds a new key. If an
                    // earlier folder already claimed that serial, this folder is not added and its
                    // later lines are still checked.
                    if (!optionDic.ContainsKey(sn.ToUpper()))
                    {
                        optionDic.Add(sn.ToUpper(), fi);
                        break;
                    }
                }
            }
            return optionDic;
        }

        /// <summary>解析UData协议格式文件，生成DataTable </summary>
        /// <param name="FileName"></param>
        /// <param name="BufferDescription"></param>
        /// <param name="dt"></param>
        /// <param name="DataEncode"></param>
        /// <returns></returns>
        public static int ImportUData(string FileName, string BufferDescription, out DataTable dt, Encoding DataEncode)
        {
            // Results: -17 when the file does not exist, 0 with an empty table when the file has
            // no bytes, the negative native code when conversion fails, and otherwise the native
            // result with dt filled.
            int result = 0;
            dt = new DataTable();
            if (!File.Exists(FileName))
            {
                return -17;
            }

            byte[] buffer;
            byte[] fileByte = SysFile.ReadFile(FileName);
            // The native call receives a reference to the first byte plus the input length, and
            // the text is then decoded from this same array. The output is therefore expected to
            // be written back here, within room of three times the file size.
            buffer = new byte[fileByte.Length * 3];
            Array.Copy(fileByte, 0, buffer, 0, fileByte.Length);
            if (fileByte.Length == 0)
            {
                return result;
            }
            result = BufferToProtocolData(BufferDescription, ref buffer[0], fileByte.Length);
            if (result < 0)
            {
                return result;
            }
            // A null encoding falls back to Encoding.Default for the decoding below.
            if (DataEncode == null) DataEncode = Encoding.Default;
            string data = DataEncode.GetString(buffer);
            if (string.IsNullOrEmpty(data))
            {
                return result;
            }

            // The first non-empty line holds the comma-separated column names, and every later
            // line is one row.
            string[] vv = data.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string[] columns;

            columns = vv[0].Split(',');
            for (int i = 0; i < columns.Length; i++)
            {
                dt.Columns.Add(columns[i]);
            }
            // BeginLoadData suspends notifications, index upkeep and constraint checks while rows
            // are added, and EndLoadData turns them back on.
            dt.BeginLoadData();
            for (int i = 1; i < vv.Length; i++)//从1开始，0是表结构
            {
                // A line whose field count differs from the header is dropped without notice. With
                // three columns, for example, the line "1,Tom" is skipped.
                string[] val = vv[i].Split(',');
                if (val.Length == columns.Length)
                {
                    DataRow row = dt.NewRow();
                    for (int j = 0; j < columns.Length; j++)
                    {
                        row[j] = val[j];
                    }
                    dt.Rows.Add(row);
                }
            }
            dt.EndLoadData();
            return result;
        }
        /// <summary>
        /// Reads the first eight characters as a four-digit year, a two-digit month and a two-digit
        /// day. It joins them with '/' and converts them using the current culture. An empty string
        /// returns today's date at midnight.
        /// </summary>
        public static DateTime reTime(string DT)
        {
            DateTime tm = DateTime.Now.Date;
            if (DT.ToString() != "")
            {
                string nian = "";
                string yue = ""; string ri = "";
                nian = DT.Substring(0, 4);
                yue = DT.Substring(4, 2);
                ri = DT.Substring(6, 2);
                tm = Convert.ToDateTime(nian + "/" + yue + "/" + ri);
            }
            return tm;
        }
        /// <summary>将U盘中的数据过滤到比较不同处，dtDest</summary>
        /// <param name="dtSource">U盘中数据源</param>
        /// <param name="dtDest">数据来源</param>
        private static void TransportRow(DataTable dtSource, DataTable dtDest)
        {
            // Adds one destination row per source row and fills only the columns whose names match
            // case-insensitively. Other destination columns keep their defaults, and nothing is
            // added when no names match.
            List<string> impColumns = new List<string>();
            Dictionary<string, DataColumn> ColumnsDic = new Dictionary<string, DataColumn>();
            foreach (DataColumn col in dtDest.Columns)
            {
                if (!ColumnsDic.ContainsKey(col.ColumnName.ToUpper()))
                {
                    ColumnsDic.Add(col.ColumnName.ToUpper(), col);
                }
            }
            foreach (DataColumn col in dtSource.Columns)
            {
                if (ColumnsDic.ContainsKey(col.ColumnName.ToUpper()))
                {
                    if (!impColumns.Contains(col.ColumnName)) impColumns.Add(col.ColumnName);
                }
            }
            if (impColumns.Count <= 0)
            {
                return;
            }
            foreach (DataRow row in dtSource.Rows)
            {
                DataRow r = dtDest.NewRow();
                foreach (var item in impColumns)
                {
                    // The source column name indexes the destination row. DataRow name lookup
                    // falls back to a case-insensitive match, so "PIN" in the source fills "Pin"
                    // in the destination. Each value must be convertible to the destination
                    // column's type.
                    r[item] = row[item];
                }
                dtDest.Rows.Add(r);
            }

        }

        /// <summary>
        /// 导出U盘数据
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="dtSource"></param>
        /// <param name="DataDir"></param>
        /// <returns></returns>
        public static int ExportData(DiskDataType dataType, DataTable dtSource, DirectoryInfo DataDir)
        {
            // A null or empty source returns 0 without opening any file.
            if (dtSource == null || dtSource.Rows.Count <= 0)
            {
                return 0;
            }
            int result = 0;
            string descript = string.Empty;
            string Data = string.Empty;
            byte[] buffer = null;
            FileInfo fi = null;
            // Each case below picks the target file, reusing one already present with that name or
            // else a new path in the folder, and pulls the matching tabledesc.u line by its
            // lower-cased key. Types with no case, such as LossCard and FingerVein_Std, leave
            // descript empty and end in the exception below.
            Dictionary<string, string> descDic = GetTableDescDictionary(DataDir);
            descript = string.Empty;
            switch (dataType)
            {
                case DiskDataType.User:
                    fi = GetFileInDir("user.u", DataDir);
                    if (fi == null)
                    {
                        fi = new FileInfo(DataDir.FullName + "\\user.u");
                    }
                    descript = descDic.ContainsKey("user") ? descDic["user"] : "";
                    break;
                case DiskDataType.Template:
                    fi = GetFileInDir("templatev10.u", DataDir);
                    if (fi == null)
                    {
                        fi = new FileInfo(DataDir.FullName + "\\templatev10.u");
                    }
                    descript = descDic.ContainsKey("templatev10") ? descDic["templatev10"] : "";
                    break;
                case DiskDataType.FingerVein:
                    fi = GetFileInDir("fvtemplate.u", DataDir);
                    if (fi == null)
                    {
                        fi = new FileInfo(DataDir.FullName + "\\fvtemplate.u");
                    }
                    descript = descDic.ContainsKey("fvtemplate") ? descDic["fvtemplate"] : "";
                    break;
                case DiskDataType.UserAuthorize:
                    fi = GetFileInDir("userauthorize.u", DataDir);
                    if (fi == null)
                    {
                        fi = new FileInfo(DataDir.FullName + "\\userauthorize.u");
                    }
                    descript = descDic.ContainsKey("userauthorize") ? descDic["userauthorize"] : "";
                    break;
                case DiskDataType.TimeZone:
                    fi = GetFileInDir("timezone.u", DataDir);
                    if (fi == null)
                    {
                        fi = new FileInfo(DataDir.FullName + "\\timezone.u");
                    }
                    descript = descDic.ContainsKey("timezone") ? descDic["timezone"] : "";
                    break;
                case DiskDataType.FaceTemplate:
                    fi = GetFileInDir("ssrface7", DataDir);
                    if (fi == null)
                    {
                        fi = new FileInfo(DataDir.FullName + "\\ssrface7.u");
                    }
                    descript = descDic.ContainsKey("ssrface7") ? descDic["ssrface7"] : "";
                    break;
                case DiskDataType.FirstCard:
                    fi = GetFileInDir("firstcard", DataDir);
                    if (fi == null)
                    {
                        fi = new FileInfo(DataDir.FullName + "\\firstcard.u");
                    }
                    descript = descDic.ContainsKey("firstcard") ? descDic["firstcard"] : "";
                    break;
                case DiskDataType.Holiday:
                    fi = GetFileInDir("holiday", DataDir);
                    if (fi == null)
                    {
                        fi = new FileInfo(DataDir.FullName + "\\holiday.u");
                    }
                    descript = descDic.ContainsKey("holiday") ? descDic["holiday"] : "";
                    break;
                case DiskDataType.InOutFun:
                    fi = GetFileInDir("inoutfun", DataDir);
                    if (fi == null)
                    {
                        fi = new FileInfo(DataDir.FullName + "\\inoutfun.u");
                    }
                    descript = descDic.ContainsKey("inoutfun") ? descDic["inoutfun"] : "";
                    break;
                case DiskDataType.MultimCard:
                    fi = GetFileInDir("multimcard", DataDir);
                    if (fi == null)
                    {
                        fi = new FileInfo(DataDir.FullName + "\\multimcard.u");
                    }
                    descript = descDic.ContainsKey("multimcard") ? descDic["multimcard"] : "";
                    break;
                case DiskDataType.BioTemplate:
                    // Biometric templates go to a .dat file under the key "biotemplate", not to a
                    // .u file like the other types.
                    fi = GetFileInDir("biotemplate.dat", DataDir);
                    if (fi == null)
                    {
                        fi = new FileInfo(DataDir.FullName + "\\biotemplate.dat");
                    }
                    descript = descDic.ContainsKey("biotemplate") ? descDic["biotemplate"] : "";
                    break;
            }
            // An empty description means tabledesc.u is missing from the folder or has no line for
            // this table, and the export stops with an ArgumentException.
            if (string.IsNullOrEmpty(descript))
            {
                throw new ArgumentException(ShowMsgInfos.GetInfo("RowDesriptionNotFound", "未找到行描述信息，请到设备上下载"));
            }
            // The description line defines the table name and columns. TransportRow then fills
            // that table from dtSource by name, GenerateProtocolData turns it into name=value
            // text, and the native call converts the text using the same description and table
            // name.
            DataTable dt = GenerateTableByRowDescribe(descript);
            TransportRow(dtSource, dt);
            Data = GenerateProtocolData(dt);
            // The buffer is as long as the text's character count. A non-negative native result is
            // used as the number of bytes to write.
            buffer = new byte[Data.Length];
            result = ProtocolDataToBuffer(ref buffer[0], Data, descript, dt.TableName);
            if (result >= 0)
            {
                FileStream fs = null;
                try
                {
                    // FileMode.Create truncates an existing file, so each export replaces the
                    // file's earlier contents.
                    fs = new FileStream(fi.FullName, FileMode.Create, FileAccess.Write);
                    fs.Write(buffer, 0, result);
                    fs.Flush();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }
                }
            }
            else
            {
                // When the native result is negative, nothing is written and the result is logged
                // with its error text; the code is still returned to the caller.
                LogServer.WriteLog(string.Format("ExportUDataError:File={0},Describe={1},ErrorInfo={2}", fi.FullName, descript, PullSDkErrorInfos.GetInfo(result)), true);
            }
            return result;
        }
        /// <summary>
        /// 生成设备对应的目录
        /// </summary>
        /// <param name="machine"></param>
        /// <param name="di"></param>
        /// <returns></returns>
        public static DirectoryInfo GetMachineDirectory(OBMEVAN.Data.Model.Machines machine, DriveInfo di)
        {
            FileStream fs;
            TextWriter tw;


            // The folder sits at the drive root and is named from the machine number plus
            // "_udata", so machine 3 on drive E: gives "E:\3_udata". RootDirectory.FullName
            // already ends with a separator, so plain concatenation is enough.
            DirectoryInfo MacDir = new DirectoryInfo(di.RootDirectory.FullName + machine.MachineNumber.ToString() + "_udata");
            if (!MacDir.Exists)
            {
                // A new folder is created only when the machine has a table description to write
                // into it. Otherwise null is returned and nothing is created.
                if (string.IsNullOrEmpty(machine.UDataTableDescription))
                {
                    return null;
                }
                Directory.CreateDirectory(MacDir.FullName);
                MacDir = new DirectoryInfo(MacDir.FullName);
            }
            else
            {
                // In an existing folder, every .u file except tabledesc.u and options.u is
                // truncated to zero bytes, so earlier data is cleared while the description and
                // options stay. Files with other extensions, such as biotemplate.dat, are left
                // untouched.
                FileInfo[] dataFiles = MacDir.GetFiles();
                #region 清空除tabledesc.u文件外的数据文件
                for (int i = 0; i < dataFiles.Length; i++)
                {
                    if (dataFiles[i].Name.ToUpper() == "tabledesc.u".ToUpper())
                    {
                        continue;
                    }
                    if (dataFiles[i].Name.ToUpper() == "options.u".ToUpper())
                    {
                        continue;
                    }
                    if (!dataFiles[i].Name.ToUpper().EndsWith(".U"))
                    {
                        continue;
                    }
                    #region 清空文件
                    fs = new FileStream(dataFiles[i].FullName, FileMode.Create, FileAccess.Write);
                    fs.Close(); fs = null;
                    dataFiles[i] = null;
                    #endregion
                }
                #endregion
            }
            #region 生成tabledesc.u文件
            // An existing tabledesc.u is kept even when the machine's description differs; the
            // file is written only when missing. If it is missing and the machine has no
            // description, null is returned even though the folder exists.
            FileInfo fi = GetFileInDir("tabledesc.u", MacDir);
            if (fi == null)
            {
                if (string.IsNullOrEmpty(machine.UDataTableDescription))
                {
                    return null;
                }
                fi = new FileInfo(MacDir.FullName + "\\tabledesc.u");
                fs = new FileStream(fi.FullName, FileMode.Create, FileAccess.Write);
                tw = new StreamWriter(fs);
                tw.Write(machine.UDataTableDescription); tw.Close(); fs.Close();
                tw = null;
                fs = null;
            }
            #endregion
            #region 生成options.u
            // options.u is written only if absent. It records the machine's type, number, alias,
            // serial and firmware version, with user and finger counts of zero. Its SN line is
            // what GetOptionDic reads back.
            fi = GetFileInDir("options.u", MacDir);
            if (fi == null)
            {
                fi = new FileInfo(MacDir.FullName + "\\options.u");
                fs = new FileStream(fi.FullName, FileMode.Create, FileAccess.Write);
                tw = new StreamWriter(fs);
                tw.Write(string.Format("MachineType={0}\r\nDeviceID={1}\r\nDeviceName={2}\r\nSN={3}\r\nFirmVer={4}\r\nUserCnt={5}\r\nFingerCnt={6}", machine.device_type, machine.MachineNumber, machine.MachineAlias, machine.sn, machine.FirmwareVersion, 0, 0));
                tw.Close(); fs.Close();
                tw = null;
                fs = null;
            }
            #endregion
            #region 生成指定名称的描述文件
            // For each key in tabledesc.u, an empty key.u file is created if it is not there yet.
            // A key that would place the file outside this folder, such as one containing a
            // separator or "..", is skipped by comparing the resolved directory with the folder
            // path.
            Dictionary<string, string> descDic = GetTableDescDictionary(MacDir);
            string fileName;
            foreach (string key in descDic.Keys)
            {
                fileName = key;
                fi = new FileInfo(MacDir.FullName + "\\" + fileName + ".u");
                if (!string.Equals(fi.DirectoryName, MacDir.FullName.TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
                {
                    fi = null;
                    continue;
                }
                if (!fi.Exists)
                {
                    fs = new FileStream(fi.FullName, FileMode.Create, FileAccess.Write);
                    fs.Close();
                    fs = null;
                    fi = null;
                }
            }
            #endregion

            return MacDir;
        }
        /// <summary>生成表格的结构</summary>
        /// <param name="RowDescription"></param>
        /// <returns></returns>
        private static DataTable GenerateTableByRowDescribe(string RowDescription)
        {
            // Splits the description on commas and drops empty parts. The text before '=' in the
            // first part becomes the table name, and the text before '=' in each later part
            // becomes a string column. "T=1,A=x,B=y" gives table T with columns A and B, and a
            // repeated column name makes Columns.Add throw.
            DataTable dt = new DataTable();
            string[] descripts = RowDescription.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (descripts == null || descripts.Length == 0)
            {
                return dt;
            }
            string[] vv = descripts[0].Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (vv != null && vv.Length != 0)
            {
                dt.TableName = vv[0];
            }
            for (int i = 1; i < descripts.Length; i++)
            {
                vv = descripts[i].Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (vv != null && vv.Length != 0)
                {
                    dt.Columns.Add(vv[0], typeof(string));
                }
            }
            return dt;
        }
        /// <summary>生成协议格式的数据内容</summary>
        /// <param name="dtData"></param>
        /// <returns></returns>
        private static string GenerateProtocolData(DataTable dtData)
        {
            // Each row becomes one line of name=value fields separated by tabs and ending in CRLF;
            // columns A and B with values 1 and x give "A=1\tB=x\r\n". A DBNull cell prints as an
            // empty value ("A="). An empty table gives an empty string.
            DataRow dr;
            DataColumn dc;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                dr = dtData.Rows[i];
                for (int j = 0; j < dtData.Columns.Count; j++)
                {
                    dc = dtData.Columns[j];
                    // CR and LF are removed from values so that no value can split its row across
                    // lines.
                    sb.AppendFormat("{0}={1}", dc.ColumnName, dr[dc].ToString().Replace("\n", "").Replace("\r", ""));
                    sb.Append(j + 1 == dtData.Columns.Count ? "\r\n" : "\t");
                }
            }
            return sb.ToString();
        }


        #region 导出可移动盘数据

        /// <summary>
        /// 获取可移动盘数据
        /// </summary>
        /// <param name="dataType">数据类型</param>
        /// <param name="dataEncode">编码格式</param>
        /// <param name="dtDest">放入 "指定" 构造的 DataTable 对象</param>
        public static void GetData(DiskDataType dataType, Encoding dataEncode, DataTable dtDest)
        {
            // Walks every udata folder on every removable drive, and rows from all matching files
            // build up in dtDest. A folder is read only when its tabledesc.u has at least one
            // line.
            int result = 0;
            string fileFlag = string.Empty;
            DataTable dt;
            FileInfo fi = null;
            List<DirectoryInfo> machUDataList;
            Dictionary<string, string> descDic;
            foreach (DriveInfo udisk in GetRemovableDiskList())
            {
                machUDataList = GetUDataDirectoryList(udisk);
                if (machUDataList.Count > 0)
                {
                    foreach (DirectoryInfo machDir in machUDataList)
                    {
                        descDic = GetTableDescDictionary(machDir);
                        if (descDic.Count > 0)
                        {
                            fileFlag = string.Empty;
                            switch (dataType)
                            {
                                case DiskDataType.User:
                                    fi = GetFileInDir("user.u", machDir);
                                    fileFlag = descDic.ContainsKey("user") ? descDic["user"] : "";
                                    break;
                                case DiskDataType.Template:
                                    fi = GetFileInDir("templatev10.u", machDir);
                                    fileFlag = descDic.ContainsKey("templatev10") ? descDic["templatev10"] : "";
                                    break;
                                case DiskDataType.FingerVein:
                                    fi = GetFileInDir("fvtemplate.u", machDir);
                                    fileFlag = descDic.ContainsKey("fvtemplate") ? descDic["fvtemplate"] : "";
                                    break;
                                case DiskDataType.UserAuthorize:
                                    fi = GetFileInDir("userauthorize.u", machDir);
                                    fileFlag = descDic.ContainsKey("userauthorize") ? descDic["userauthorize"] : "";
                                    break;
                                case DiskDataType.TimeZone:
                                    fi = GetFileInDir("timezone.u", machDir);
                                    fileFlag = descDic.ContainsKey("timezone") ? descDic["timezone"] : "";
                                    break;
                                case DiskDataType.FaceTemplate:
                                    fi = GetFileInDir("ssrface7.u", machDir);
                                    fileFlag = descDic.ContainsKey("ssrface7") ? descDic["ssrface7"] : "";
                                    break;
                                case DiskDataType.FingerVein_Std:
                                    // This looks for the file "veintemplate.u". Enum values not
                                    // listed here leave fileFlag empty and are skipped.
                                    fi = GetFileInDir("veintemplate.u", machDir);
                                    fileFlag = descDic.ContainsKey("veintemplate") ? descDic["veintemplate"] : "";
                                    break;
                            }
                            // A folder adds rows only when both the data file and its description
                            // line are present.
                            if (fi != null && !string.IsNullOrEmpty(fileFlag))
                            {
                                // A negative result is logged with the file, description and
                                // encoding that were used, and the loop goes on with the next
                                // folder instead of stopping.
                                result = ImportUData(fi.FullName, fileFlag, out dt, dataEncode);
                                if (result >= 0)
                                {
                                    TransportRow(dt, dtDest);
                                }
                                else
                                {
                                    LogServer.WriteLog(string.Format("ResolveUDataError:File={0},Describe={1},Encoding={2},ErrorInfo={3}", fi.FullName, fileFlag, dataEncode ?? Encoding.Default, PullSDkErrorInfos.GetInfo(result)), true);
                                }
                            }

                        }
                    }
                }
            }

        }

        #endregion




    }
}
