/*
 * Wraps the native controller library behind IDeviceServer for one device and one connection
 * handle. Callers set the target with InitDevice, open it with Connect, use the table, parameter,
 * control, file and real-time log calls, and then Disconnect. While no handle is held, every
 * handle-based call returns ErrNotConnected without calling the library; otherwise it returns the
 * library's code unchanged. GetRTLogs and SearchDeviceEx turn the library's text output into
 * objects, and GetRTLogs also raises the events.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// 门禁控制器的设备服务: 通过控制器库 plcommpro.dll 保持一个连接
    /// </summary>
    public class DevServer : IDeviceServer
    {
        #region plcommpro.dll
        /// <summary>
        /// Output buffers are declared as ref byte, so callers pass ref buffer[0] with the array
        /// length; the array is pinned while the library writes into it.
        /// </summary>
        [DllImport("plcommpro.dll", EntryPoint = "Connect")]
        private static extern IntPtr PullConnect(string parameters);
        [DllImport("plcommpro.dll", EntryPoint = "Disconnect")]
        private static extern void PullDisconnect(IntPtr h);
        [DllImport("plcommpro.dll", EntryPoint = "SetDeviceParam")]
        private static extern int PullSetDeviceParam(IntPtr h, string itemValues);
        [DllImport("plcommpro.dll", EntryPoint = "GetDeviceParam")]
        private static extern int PullGetDeviceParam(IntPtr h, ref byte buffer, int bufferSize, string itemNames);
        [DllImport("plcommpro.dll", EntryPoint = "ControlDevice")]
        private static extern int PullControlDevice(IntPtr h, int operationID, int param1, int param2, int param3, int param4, string options);
        [DllImport("plcommpro.dll", EntryPoint = "SetDeviceData")]
        private static extern int PullSetDeviceData(IntPtr h, string tableName, string data, string options);
        [DllImport("plcommpro.dll", EntryPoint = "GetDeviceData")]
        private static extern int PullGetDeviceData(IntPtr h, ref byte buffer, int bufferSize, string tableName, string fieldNames, string filter, string options);
        [DllImport("plcommpro.dll", EntryPoint = "GetDeviceDataCount")]
        private static extern int PullGetDeviceDataCount(IntPtr h, string tableName, string filter, string options);
        [DllImport("plcommpro.dll", EntryPoint = "DeleteDeviceData")]
        private static extern int PullDeleteDeviceData(IntPtr h, string tableName, string data, string options);
        [DllImport("plcommpro.dll", EntryPoint = "GetRTLog")]
        private static extern int PullGetRTLog(IntPtr h, ref byte buffer, int bufferSize);
        [DllImport("plcommpro.dll", EntryPoint = "SearchDevice")]
        private static extern int PullSearchDevice(string commType, string address, ref byte buffer);
        [DllImport("plcommpro.dll", EntryPoint = "ModifyIPAddress")]
        private static extern int PullModifyIPAddress(string commType, string address, string buffer);
        [DllImport("plcommpro.dll", EntryPoint = "PullLastError")]
        private static extern int PullLastError();
        [DllImport("plcommpro.dll", EntryPoint = "SetDeviceFileData")]
        private static extern int PullSetDeviceFileData(IntPtr h, string fileName, ref byte buffer, int bufferSize, string options);
        [DllImport("plcommpro.dll", EntryPoint = "GetDeviceFileData")]
        private static extern int PullGetDeviceFileData(IntPtr h, ref byte buffer, ref int bufferSize, string fileName, string options);
        #endregion

        /// <summary>
        /// 未初始化或未连接
        /// </summary>
        private const int ErrNotConnected = -999;

        /// <summary>
        /// Zero means there is no open connection; only Connect sets it and Disconnect clears it.
        /// </summary>
        private IntPtr m_handle = IntPtr.Zero;
        /// <summary>
        /// Set only by InitDevice; Connect reads its IP, and GetRTLogs copies its ID and IP into
        /// each record. It is non-null whenever a handle is open, because Connect refuses to run
        /// without it.
        /// </summary>
        private Machines m_device;

        public Machines DevInfo
        {
            get { return m_device; }
        }

        public bool IsConnected
        {
            get { return m_handle != IntPtr.Zero; }
        }

        /// <summary>
        /// Raised synchronously inside GetRTLogs once per parsed record, with m_device as the
        /// sender.
        /// </summary>
        public event DeviceRTEventHandler RTEvent;

        public event DeviceRTEventHandler SwippingCard;

        /// <summary>
        /// 设置要连接的设备; 已有的连接先断开
        /// </summary>
        public bool InitDevice(Machines dev)
        {
            // A null device returns false and leaves the current device and connection as they
            // were.
            if (dev == null)
            {
                return false;
            }
            // Closing first stops a handle opened for the old device from surviving under the new
            // m_device.
            Disconnect();
            m_device = dev;
            return true;
        }

        public int Connect(int timeout = 3000)
        {
            if (m_device == null)
            {
                return ErrNotConnected;
            }
            // Reconnecting releases the old handle before a new one replaces it.
            Disconnect();
            // Only the IP comes from the device: the port is always 4370, the password is empty,
            // and timeout is written into the string as given.
            m_handle = PullConnect(string.Format("protocol=TCP,ipaddress={0},port=4370,timeout={1},passwd=", m_device.IP, timeout));
            // A zero handle returns the library's last error code; any other handle returns 0.
            return m_handle == IntPtr.Zero ? PullLastError() : 0;
        }

        /// <summary>
        /// With no handle, nothing happens; it returns 0 either way.
        /// </summary>
        public int Disconnect()
        {
            if (m_handle != IntPtr.Zero)
            {
                PullDisconnect(m_handle);
                // After this, every handle-based call returns ErrNotConnected until Connect
                // succeeds again.
                m_handle = IntPtr.Zero;
            }
            return 0;
        }

        public int GetDeviceData(ref byte buffer, int bufferSize, string tableName, string fieldNames, string filter, string options)
        {
            return IsConnected ? PullGetDeviceData(m_handle, ref buffer, bufferSize, tableName, fieldNames, filter, options) : ErrNotConnected;
        }

        public int SetDeviceData(string tableName, string data, string options)
        {
            return IsConnected ? PullSetDeviceData(m_handle, tableName, data, options) : ErrNotConnected;
        }

        public int GetDeviceDataCount(string tableName, string filter, string options)
        {
            return IsConnected ? PullGetDeviceDataCount(m_handle, tableName, filter, options) : ErrNotConnected;
        }

        public int DeleteDeviceData(string tableName, string filter, string options)
        {
            return IsConnected ? PullDeleteDeviceData(m_handle, tableName, filter, options) : ErrNotConnected;
        }

        public int GetDeviceParam(ref byte buffer, int bufferSize, string itemNames)
        {
            return IsConnected ? PullGetDeviceParam(m_handle, ref buffer, bufferSize, itemNames) : ErrNotConnected;
        }

        public int SetDeviceParam(string itemValues)
        {
            return IsConnected ? PullSetDeviceParam(m_handle, itemValues) : ErrNotConnected;
        }

        /// <summary>
        /// operationID 1: 输出 (param1 门或辅助输出号, param2 1 门锁 2 辅助输出, param3 秒数, 0 关闭); 2: 取消报警; 3: 重启; 4: 常开
        /// </summary>
        public int ControlDevice(int operationID, int param1, int param2, int param3, int param4, string options)
        {
            return IsConnected ? PullControlDevice(m_handle, operationID, param1, param2, param3, param4, options) : ErrNotConnected;
        }

        /// <summary>
        /// Uses operation 1 with param2 = 2 (auxiliary output) and param3 = 0 (close); for example,
        /// CloseAuxiliary(3) becomes ControlDevice(1, 3, 2, 0, 0, "").
        /// </summary>
        public int CloseAuxiliary(int auxiliaryID)
        {
            return ControlDevice(1, auxiliaryID, 2, 0, 0, "");
        }

        public int GetRTLog(ref byte buffer, int bufferSize)
        {
            return IsConnected ? PullGetRTLog(m_handle, ref buffer, bufferSize) : ErrNotConnected;
        }

        /// <summary>
        /// 读取实时事件 ("时间,工号,卡号,门,事件,出入,验证方式"), 逐条引发 RTEvent, 有卡号的也引发 SwippingCard
        /// </summary>
        public List<ObjRTLogInfo> GetRTLogs(ref int errorNo)
        {
            // A fixed 64 KiB buffer (65,536 bytes) receives the log text for one call.
            byte[] buffer = new byte[64 * 1024];
            // The return code always reaches the caller through errorNo; a negative code gives
            // null instead of a list.
            errorNo = GetRTLog(ref buffer[0], buffer.Length);
            if (errorNo < 0)
            {
                return null;
            }
            List<ObjRTLogInfo> logs = new List<ObjRTLogInfo>();
            string text = Encoding.UTF8.GetString(DataConvert.GetDataBuffer(buffer));
            // Splitting on CR and on LF with empty entries removed makes a CRLF one boundary and
            // drops blank lines.
            foreach (string line in text.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                string[] f = line.Split(',');
                // Lines with fewer than seven comma fields are skipped, and any fields after the
                // seventh are ignored.
                if (f.Length < 7)
                {
                    continue;
                }
                // Field order is 0 time, 1 PIN, 2 card, 3 door, 4 event, 5 in/out, 6 verify type;
                // all but time and event stay as text.
                ObjRTLogInfo log = new ObjRTLogInfo
                {
                    DevID = m_device.ID,
                    IP = m_device.IP,
                    Pin = f[1],
                    CardNo = f[2],
                    DoorID = f[3],
                    InOutStatus = f[5],
                    VerifyType = f[6]
                };
                DateTime date;
                // An unparseable time falls back to the current local time, so the record is still
                // reported.
                log.Date = DateTime.TryParse(f[0], out date) ? date : DateTime.Now;
                int eventType;
                // A non-numeric code becomes EventType.Unknown; any integer is cast as it is, even
                // one with no named member.
                log.EType = int.TryParse(f[4], out eventType) ? (EventType)eventType : EventType.Unknown;
                logs.Add(log);
                if (RTEvent != null)
                {
                    // Handlers run before the next line is parsed, so an exception from a handler
                    // ends the loop and no list is returned.
                    RTEvent(m_device, log);
                }
                // For example, a card field of "0" or "" raises only RTEvent, while "12345" raises
                // both events.
                if (!string.IsNullOrEmpty(log.CardNo) && log.CardNo != "0" && SwippingCard != null)
                {
                    SwippingCard(m_device, log);
                }
            }
            // An empty list, not null, comes back when the call succeeds but no line has seven
            // fields.
            return logs;
        }

        /// <summary>
        /// This call needs no handle, so it works before InitDevice or Connect.
        /// </summary>
        public int SearchDevice(string commType, string address, ref byte buffer)
        {
            return PullSearchDevice(commType, address, ref buffer);
        }

        /// <summary>
        /// 搜索设备, 每台一行 "MAC=..,IP=..,..."
        /// </summary>
        public List<ObjMachine> SearchDeviceEx(string commType, string address)
        {
            byte[] buffer = new byte[64 * 1024];
            // Only a negative return gives null; zero or above goes on to parse whatever text is
            // in the buffer.
            if (SearchDevice(commType, address, ref buffer[0]) < 0)
            {
                return null;
            }
            List<ObjMachine> machines = new List<ObjMachine>();
            string text = Encoding.UTF8.GetString(DataConvert.GetDataBuffer(buffer));
            foreach (string line in text.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                ObjMachine machine = new ObjMachine();
                // Each non-empty line becomes one ObjMachine; its commas become tabs before
                // DataConvert.InitModel receives it.
                DataConvert.InitModel(machine, line.Replace(',', '\t'));
                machines.Add(machine);
            }
            return machines;
        }

        public int ModifyIPAddress(string commType, string address, string buffer)
        {
            // Like SearchDevice, this goes straight to the library without the connection check.
            return PullModifyIPAddress(commType, address, buffer);
        }

        public int SetDeviceFileData(string fileName, ref byte buffer, int bufferSize, string options)
        {
            return IsConnected ? PullSetDeviceFileData(m_handle, fileName, ref buffer, bufferSize, options) : ErrNotConnected;
        }

        public int GetDeviceFileData(ref byte buffer, ref int bufferSize, string fileName, string options)
        {
            return IsConnected ? PullGetDeviceFileData(m_handle, ref buffer, ref bufferSize, fileName, options) : ErrNotConnected;
        }
    }
}
