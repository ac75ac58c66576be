/*
 * Wraps the connection to a single device, described by a Machines record. It provides table reads
 * and writes by table name with filter and options strings, parameter and control calls, real-time
 * log polling and events, device search, IP changes and file transfer.
 */
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// 设备服务: 一个设备的连接, 及其数据表、参数、控制、实时事件和文件
    /// </summary>
    public interface IDeviceServer
    {
        Machines DevInfo { get; }
        bool IsConnected { get; }
        bool InitDevice(Machines dev);
        /// <summary>
        /// The timeout defaults to 3000 when it is not given.
        /// </summary>
        int Connect(int timeout = 3000);
        int Disconnect();

        /// <summary>
        /// The buffer is passed by ref as a single byte, with its capacity given separately in
        /// bufferSize.
        /// </summary>
        int GetDeviceData(ref byte buffer, int bufferSize, string tableName, string fieldNames, string filter, string options);
        int SetDeviceData(string tableName, string data, string options);
        int GetDeviceDataCount(string tableName, string filter, string options);
        int DeleteDeviceData(string tableName, string filter, string options);
        int GetDeviceParam(ref byte buffer, int bufferSize, string itemNames);
        int SetDeviceParam(string itemValues);
        int ControlDevice(int operationID, int param1, int param2, int param3, int param4, string options);
        int CloseAuxiliary(int auxiliaryID);

        int GetRTLog(ref byte buffer, int bufferSize);
        /// <summary>
        /// Typed form of GetRTLog that returns parsed entries and passes an error number out
        /// through the ref parameter.
        /// </summary>
        List<ObjRTLogInfo> GetRTLogs(ref int errorNo);
        /// <summary>
        /// Both events use DeviceRTEventHandler, so a subscriber handles real-time events and card
        /// swipes with the same signature.
        /// </summary>
        event DeviceRTEventHandler RTEvent;
        event DeviceRTEventHandler SwippingCard;

        int SearchDevice(string commType, string address, ref byte buffer);
        /// <summary>
        /// Returns a typed list of found machines instead of filling a raw buffer as SearchDevice
        /// does.
        /// </summary>
        List<ObjMachine> SearchDeviceEx(string commType, string address);
        int ModifyIPAddress(string commType, string address, string buffer);
        int SetDeviceFileData(string fileName, ref byte buffer, int bufferSize, string options);
        /// <summary>
        /// Here bufferSize is passed by ref, unlike in SetDeviceFileData, so it can carry a size
        /// back.
        /// </summary>
        int GetDeviceFileData(ref byte buffer, ref int bufferSize, string fileName, string options);
    }
}
