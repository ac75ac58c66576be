/*
 * Translates numeric result and error codes from device communication into messages, held in a
 * static table shared across the process. Load runs only while the table is empty. It adds a
 * common set of codes with Chinese default text, then one of two blocks with the same keys in
 * Chinese or English, chosen by the Language setting from AppSite. Finally it overlays any text
 * stored under the "PullSDKError" node of initLang and writes defaults back for missing codes.
 * GetDic and GetInfo call Load themselves, and GetInfo appends the code to its fallback text when
 * the code is unknown.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.IO;

namespace OBMEVAN.ConfigManager
{
    public class PullSDkErrorInfos
    {
        /// <summary>
        /// All codes share one key space, so the common list, LoadChs and LoadEn must not reuse a
        /// key, since Add throws on duplicates.
        /// </summary>
        static Dictionary<int, String> m_dic = new Dictionary<int, string>();
        public static void Load()
        {
            // The count is the loaded flag and becomes non-zero with the first Add. If anything
            // below throws outside the try, later calls see a non-empty table and do not retry the
            // load.
            if (m_dic.Count == 0)
            {
                // Codes -1 to -28 are listed without a gap; -29 to -97 have no entry.
                m_dic.Add(-1, "命令发送失败");
                m_dic.Add(-2, "命令超时");
                m_dic.Add(-3, "需要的缓存不足");
                m_dic.Add(-4, "解压失败");
                m_dic.Add(-5, "读取数据长度错误");
                m_dic.Add(-6, "解压的长度和期望的长度不一致");
                m_dic.Add(-7, "命令重复");
                m_dic.Add(-8, "连接尚未授权");
                m_dic.Add(-9, "数据错误，CRC校验失败");
                m_dic.Add(-10, "数据错误，PullSDK无法解析");
                m_dic.Add(-11, "数据参数错误");
                m_dic.Add(-12, "命令执行错误");
                m_dic.Add(-13, "命令错误，没有此命令");
                m_dic.Add(-14, "通信密码错误");
                m_dic.Add(-15, "写文件失败");
                m_dic.Add(-16, "读文件失败");
                m_dic.Add(-17, "文件不存在");
                m_dic.Add(-18, "设备空间不足");
                m_dic.Add(-19, "校验和出错");
                m_dic.Add(-20, "接受到的数据长度与给出的数据长度不一致");
                m_dic.Add(-21, "没有设置平台参数");
                m_dic.Add(-22, "固件平台不一致");
                m_dic.Add(-23, "升级的固件版本过旧");
                m_dic.Add(-24, "升级文件标识出错");
                m_dic.Add(-25, "固件升级，传来的文件名不对，即不是emfw.cfg");
                m_dic.Add(-26, "指纹模板长度不能为0");
                m_dic.Add(-27, "找不到指纹模板对应人员");
                m_dic.Add(-28, "常开时间段执行开/关门命令");

                // A second range starts here at -98 and runs without a gap to -108.
                m_dic.Add(-98, "防串货");
                m_dic.Add(-99, "未知错误");
                m_dic.Add(-100, "表结构不存在");
                m_dic.Add(-101, "表结构中，条件字段不存在");
                m_dic.Add(-102, "字段总数不一致");
                m_dic.Add(-103, "字段排序不一致");
                m_dic.Add(-104, "实时事件数据错误");
                m_dic.Add(-105, "解析数据时，数据错误");
                m_dic.Add(-106, "数据溢出，下发数据超出4M");
                m_dic.Add(-107, "获取表结构失败");
                m_dic.Add(-108, "无效OPTIONS选项");
                // This range holds -201 to -203 and -206. -207 is added further down, after 1001,
                // and its place in the list has no effect on lookups.
                m_dic.Add(-201, "LoadLibrary失败");
                m_dic.Add(-202, "调用接口失败");
                m_dic.Add(-203, "通讯初始化失败");
                m_dic.Add(-206, "串口被占用或串口不存在");
                m_dic.Add(-301, "获取TCP/IP版本失败");
                m_dic.Add(-302, "错误的TCP/IP版本号");
                m_dic.Add(-303, "获取协议类型失败");
                m_dic.Add(-304, "无效SOCKET");
                m_dic.Add(-305, "SOCKET错误");
                m_dic.Add(-306, "HOST错误");
                m_dic.Add(-307, "连接超时");
                // -999 and -1000 are separate keys that carry the same default text, so GetInfo
                // returns the same label for either.
                m_dic.Add(-999, "设备未初始化");
                m_dic.Add(-1000, "设备未初始化");
                m_dic.Add(-1001, "连接断开");
                m_dic.Add(-1002, "禁用");
                m_dic.Add(-1003, "服务未启动");
                m_dic.Add(-1004, "设备线程暂停");
                m_dic.Add(-1005, "后台处理命令失败");
                m_dic.Add(-1006, "未知命令");
                m_dic.Add(-1007, "重连超过次数");
                m_dic.Add(-1008, "设备参数获取异常");
                m_dic.Add(-1100, "队列异常! 请取消队列后重新同步数据");
                // Not every code is negative: 1000 and 1001 are positive keys in the same table.
                m_dic.Add(1000, "获取新记录");
                m_dic.Add(1001, "正在连接");
                m_dic.Add(-207, "设备繁忙");
                m_dic.Add(-10053, "数据异常, 连接已关闭");
                m_dic.Add(-10054, "远程主机强迫关闭了一个现有的连接");
                // None of these large codes overlap the ranges added by LoadChs and LoadEn, which
                // begin at -12001, -13000, -15100, -102000 and -104981.
                m_dic.Add(-99899, "分配缓冲区错误");
                m_dic.Add(-99996, "参数错误");
                m_dic.Add(-99999, "操作正确");
                m_dic.Add(-100000, "找不到数据或重复数据");
                m_dic.Add(-100001, "SDK未初始化，需要重新连接");
                m_dic.Add(-100002, "文件读写错误");
                m_dic.Add(-100003, "错误的大小");
                m_dic.Add(-100004, "空间不足");
                m_dic.Add(-100005, "数据已经存在");
                m_dic.Add(-100006, "通信密码错误");
                m_dic.Add(-100007, "命令超时");
                m_dic.Add(-100008, "接收超时");
                m_dic.Add(-100010, "传输的数据长度不对");
                m_dic.Add(-100100, "不支持或数据不存在");
                m_dic.Add(-100999, "未知错误");
                m_dic.Add(-101000, "命令无法转换");

                // The setting is read twice. A value of "zh-CHS" or an empty string selects the
                // Chinese block, and any other value selects English. Both blocks add the same
                // keys, so the key set does not depend on the language.
                if (AppSite.Instance.GetNodeValueByName("Language") == "zh-CHS" || AppSite.Instance.GetNodeValueByName("Language") == "")
                {
                    LoadChs();
                }
                else
                {
                    LoadEn();
                }

                // Without this node, the defaults chosen above stay as loaded and nothing is
                // saved.
                System.Xml.XmlNode n = initLang.GetRootNode("PullSDKError");
                if (n != null)
                {
                    Dictionary<int, String> m_newDic = new Dictionary<int, string>();
                    // Any exception in the merge loop is swallowed. Codes staged before the
                    // failure get their stored text, and the rest keep their defaults.
                    try
                    {
                        foreach (KeyValuePair<int, String> kv in m_dic)
                        {
                            // The key text is the code in decimal, so -100010 is looked up as
                            // "-100010".
                            String key = initLang.GetAddNodeValueByName(((int)kv.Key).ToString(), n, true);
                            if (!String.IsNullOrEmpty(key))
                            {
                                m_newDic.Add((int)kv.Key, key);
                            }
                            else
                            {               
                                // A missing or empty entry keeps the default and hands it to
                                // SetAddNodeValue. The default written for a language-block code
                                // is therefore whichever language this Load chose.
                                m_newDic.Add((int)kv.Key, kv.Value);
                                initLang.SetAddNodeValue(((int)kv.Key).ToString(), kv.Value, n, false);
                            }
                        }
                    }
                    catch (System.Exception)
                    {}
                    // Save runs even when the loop threw partway, because the empty catch lets
                    // control fall through to here.
                    initLang.Save();
                    // Copying from the staged dictionary avoids changing m_dic during the
                    // enumeration above; only existing keys are overwritten.
                    foreach (KeyValuePair<int, String> kv in m_newDic)
                    {
                        m_dic[kv.Key] = kv.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Called only from Load, after the common codes and before the overlay; calling it on a
        /// filled table would throw on the first duplicate key.
        /// </summary>
        private static void LoadChs()
        {
            // Its keys match LoadEn one for one, covering -102000 to -102030, -104981 to -104999,
            // -12001 to -12204, -13000 to -13021 and -15100 to -15115, with gaps.
            m_dic.Add(-102000, "命令执行成功");
            m_dic.Add(-102001, "命令执行失败，通用类异常返回");
            m_dic.Add(-102002, "返回数据");
            m_dic.Add(-102003, "注册事件完成");
            // Some entries use the code itself as the label, so GetInfo(-102004) returns those
            // digits unless the node supplies other text.
            m_dic.Add(-102004, "-102004");
            m_dic.Add(-102005, "连接密码认证失败");
            m_dic.Add(-102006, "达到最大连接数");
            m_dic.Add(-102007, "设备正在处理上传下载数据");
            m_dic.Add(-102008, "pin不存在");
            m_dic.Add(-102009, "未设置密码");
            m_dic.Add(-102010, "错误密码");
            m_dic.Add(-102011, "已绑定，且HWID一致");
            m_dic.Add(-102012, "已绑定，且HWID不一致");
            m_dic.Add(-102013, "手机未绑定");
            m_dic.Add(-102014, "无权限(-非管理员)");
            m_dic.Add(-102015, "计算错误");
            m_dic.Add(-102020, "文件打开失败");
            m_dic.Add(-102021, "空文件");
            m_dic.Add(-102030, "pin未绑定，但Hwid已绑定");
            m_dic.Add(-104981, "生物模板版本信息不对应");
            m_dic.Add(-104982, "设备malloc内存出错");
            m_dic.Add(-104983, "数据hash校验出错");
            m_dic.Add(-104984, "文件写错误");
            m_dic.Add(-104985, "文件读错误");
            m_dic.Add(-104986, "文件不存在");
            m_dic.Add(-104987, "会话buffer地址出错");
            m_dic.Add(-104988, "会话buffer大小为负值");
            m_dic.Add(-104989, "会话buffer为空");
            m_dic.Add(-104990, "数据库超出容量");
            m_dic.Add(-104991, "操作数据库无对应数据");
            m_dic.Add(-104992, "删除数据库出错");
            m_dic.Add(-104993, "读取数据库出错");
            m_dic.Add(-104994, "更新数据库出错");
            m_dic.Add(-104995, "插入数据库出错");
            m_dic.Add(-104996, "参入数据参数出错");
            m_dic.Add(-104997, "传入数据长度出错");
            m_dic.Add(-104998, "写入出错");
            m_dic.Add(-104999, "读取出错");
            // -12001 to -12008 and -12101 to -12107 are separate ranges, most of which carry
            // matching default texts.
            m_dic.Add(-12001, "创建socket超时(连接超时)");
            m_dic.Add(-12002, "内存不足");
            m_dic.Add(-12003, "socket版本错误");
            m_dic.Add(-12004, "非TCP协议");
            m_dic.Add(-12005, "等待超时");
            m_dic.Add(-12006, "发送数据超时");
            m_dic.Add(-12007, "读取数据超时");
            m_dic.Add(-12008, "SOCKET不可读");
            m_dic.Add(-12101, "创建socket超时(连接超时)");
            m_dic.Add(-12102, "内存不足");
            m_dic.Add(-12103, "socket版本错误");
            m_dic.Add(-12104, "非TCP协议");
            m_dic.Add(-12105, "等待读线程结束超时");
            m_dic.Add(-12106, "读超时");
            m_dic.Add(-12107, "SOCKET不可读");
            m_dic.Add(-12201, "-12201");
            m_dic.Add(-12202, "RS232 串口代理程序启动失败，原因是串口不存在或串口被占用");
            m_dic.Add(-12203, "Agent terminaled auto, maybe com port opened failed");
            m_dic.Add(-12204, "正在连接");
            m_dic.Add(-13000, "动态链接库初始化错误");
            m_dic.Add(-13001, "cRead,cSent,cInit函数指针初始化错误");
            m_dic.Add(-13002, "调用INIT错误");
            m_dic.Add(-13003, "线程等待事件初始化错误");
            m_dic.Add(-13004, "ATCMD_ERR");
            m_dic.Add(-13005, "-13005");
            m_dic.Add(-13006, "连接设备没有权限");
            m_dic.Add(-13007, "固件恢复错误");
            m_dic.Add(-13008, "连接超时");
            m_dic.Add(-13009, "等待信号量错误");
            m_dic.Add(-13010, "超过重试次数");
            m_dic.Add(-13011, "REPLYID错误");
            m_dic.Add(-13012, "校验和错误");
            m_dic.Add(-13013, "等待信号量超时");
            m_dic.Add(-13014, "DIRTY_DATA");
            m_dic.Add(-13015, "BUFLEN过小");
            m_dic.Add(-13016, "读取数据的长度错误");
            m_dic.Add(-13017, "无效的读数据1");
            m_dic.Add(-13018, "无效的读数据2");
            m_dic.Add(-13019, "无效的读数据3");
            m_dic.Add(-13020, "丢失数据");
            m_dic.Add(-13021, "内存初始化错误");
            // -15107 and -15109 to -15112 have no entry in either language block.
            m_dic.Add(-15100, "获取表结构错误");
            m_dic.Add(-15101, "表结构中,条件字段不存在");
            m_dic.Add(-15102, "字段总数不一致");
            m_dic.Add(-15103, "字段排序不一致");
            m_dic.Add(-15104, "-15104");
            m_dic.Add(-15105, "解析数据时数据错误");
            m_dic.Add(-15106, "下发数据超出4M,数据溢出");
            m_dic.Add(-15108, "无效OPTIONS选项");
            m_dic.Add(-15113, "解析数据时数据错误,表ID找不到");
            m_dic.Add(-15114, "字段数小于等于0,返回数据异常");
            // This is the last key of the block; Load continues with the "PullSDKError" overlay
            // once this method returns.
            m_dic.Add(-15115, "表字段总数和数据本身所指定的字段总数不一致,数据异常");
        }
        /// <summary>
        /// Called only from Load, for any Language value other than "zh-CHS" or empty; it adds the
        /// same keys as LoadChs with English text.
        /// </summary>
        private static void LoadEn()
        { 
            m_dic.Add(-102000, "The command was executed successfully");
            m_dic.Add(-102001, "Command execution failed, generic class exception returned");
            m_dic.Add(-102002, "Return Data");
            m_dic.Add(-102003, "Regstered event occorred");
            m_dic.Add(-102004, "-102004");
            m_dic.Add(-102005, "Connection password authentication failed");
            m_dic.Add(-102006, "To reach the maximum number of connections");
            m_dic.Add(-102007, "The device is processing uploading the download data");
            m_dic.Add(-102008, "Pin does not exist");
            m_dic.Add(-102009, "No password set");
            m_dic.Add(-102010, "Wrong password");
            m_dic.Add(-102011, "Binded, and HWID is consistent");
            m_dic.Add(-102012, "Binded, and HWID is inconsistent");
            m_dic.Add(-102013, "The phone is not bound");
            m_dic.Add(-102014, "No permission (non-administrator)");
            m_dic.Add(-102015, "Calculation error");
            m_dic.Add(-102020, "File failed to open");
            m_dic.Add(-102021, "Empty file");
            m_dic.Add(-102030, "Pin is not bound, but Hwid is bound");
            m_dic.Add(-104981, "The biometric template version information does not correspond");
            m_dic.Add(-104982, "Device malloc memory error");
            m_dic.Add(-104983, "Data hash validation error");
            m_dic.Add(-104984, "File write error");
            m_dic.Add(-104985, "File read error");
            m_dic.Add(-104986, "File does not exist");
            m_dic.Add(-104987, "Session buffer address error");
            m_dic.Add(-104988, "Session buffer size is negative");
            m_dic.Add(-104989, "Session buffer is empty");
            m_dic.Add(-104990, "The database is out of capacity");
            m_dic.Add(-104991, "There is no corresponding data in the operation database");
            m_dic.Add(-104992, "Delete database error");
            m_dic.Add(-104993, "Error reading database");
            m_dic.Add(-104994, "Update database error");
            m_dic.Add(-104995, "There was an error inserting the database");
            m_dic.Add(-104996, "Incorrect parameter entry parameter");
            m_dic.Add(-104997, "Incoming data length error");
            m_dic.Add(-104998, "Write error");
            m_dic.Add(-104999, "Read error");
            m_dic.Add(-12001, "Create socket timeout (connection timeout)");
            m_dic.Add(-12002, "Not enough storage");
            m_dic.Add(-12003, "Socket version is wrong");
            m_dic.Add(-12004, "Non - TCP protocol");
            m_dic.Add(-12005, "Wait for timeout");
            m_dic.Add(-12006, "Send data timed out");
            m_dic.Add(-12007, "Read data timed out");
            m_dic.Add(-12008, "Socket unreadable");
            m_dic.Add(-12101, "Create socket timeout (connection timeout)");
            m_dic.Add(-12102, "Not enough storage");
            m_dic.Add(-12103, "Socket version is wrong");
            m_dic.Add(-12104, "Non - TCP protocol");
            m_dic.Add(-12105, "Wait for the thread to finish overtime");
            m_dic.Add(-12106, "Read overtime");
            m_dic.Add(-12107, "Socket is not readable");
            m_dic.Add(-12201, "-12201");
            m_dic.Add(-12202, "RS232 serial port agent failed to start, because the serial port does not exist or the serial port is occupied");
            m_dic.Add(-12203, "Agent terminaled auto, maybe com port opened failed");
            m_dic.Add(-12204, "Connecting");
            m_dic.Add(-13000, "Dynamic link library initialization error");
            m_dic.Add(-13001, "CRead, cSent, cInit function pointer initialization error");
            m_dic.Add(-13002, "Call INIT error");
            m_dic.Add(-13003, "Thread wait event initialization error");
            m_dic.Add(-13004, "ATCMD_ERR");
            m_dic.Add(-13005, "-13005");
            m_dic.Add(-13006, "The connected device does not have permission");
            m_dic.Add(-13007, "Firmware recovery error");
            m_dic.Add(-13008, "Connection timed out");
            m_dic.Add(-13009, "Wait for the signal to be incorrect");
            m_dic.Add(-13010, "More than the number of retries");
            m_dic.Add(-13011, "REPLYID error");
            m_dic.Add(-13012, "Checksum error");
            m_dic.Add(-13013, "Wait for the semaphore to time out");
            m_dic.Add(-13014, "DIRTY_DATA");
            m_dic.Add(-13015, "BUFLEN is too small");
            m_dic.Add(-13016, "The length of the read data is incorrect");
            m_dic.Add(-13017, "Invalid read data ");
            m_dic.Add(-13018, "Invalid read data 2");
            m_dic.Add(-13019, "Invalid read data 3");
            m_dic.Add(-13020, "Lost data");
            m_dic.Add(-13021, "Memory initialization error");
            m_dic.Add(-15100, "Get table structure error");
            m_dic.Add(-15101, "In the table structure, the condition field does not exist");
            m_dic.Add(-15102, "The total number of fields is inconsistent");
            m_dic.Add(-15103, "Field sorting is inconsistent");
            m_dic.Add(-15104, "-15104");
            m_dic.Add(-15105, "Data error when parsing data");
            m_dic.Add(-15106, "The data is out of 4M and the data overflows");
            m_dic.Add(-15108, "Invalid OPTIONS option");
            m_dic.Add(-15113, "Data is incorrectly parsed with data, table ID not found");
            m_dic.Add(-15114, "Returns a data exception for fields number less than or equal to 0,");
            m_dic.Add(-15115, "The total number of field fields and the total number of fields specified by the data itself are not consistent and the data is abnormal");
        }
        /// <summary>
        /// Returns the live table, including any overlay text, after Load has ensured it is filled.
        /// </summary>
        public static Dictionary<int, String> GetDic()
        {
            Load();
            return m_dic;
        }

        /// <summary>
        /// Unknown codes return the SUnknownError message with the code appended; for example,
        /// GetInfo(-29) yields that text followed by "-29", and a missing key does not throw.
        /// </summary>
        public static string GetInfo(int id)
        {
            Load();
            if (m_dic.ContainsKey(id))
            {
                return m_dic[id];
            }
            return ShowMsgInfos.GetInfo("SUnknownError", "未知错误") + id.ToString();
        }
    }
}
