/*
 * Declares device parameter reads and writes through PullSDK. These cover base, debug, WiFi and
 * door information, per-door settings chosen by DoorType, and communication settings. There are
 * also device-wide settings such as date-time, baud rate, password, fingerprint threshold and
 * watchdog.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// 设备数据访问接口 (DeviceParamDal)
    /// </summary>
    public interface IDeviceParam
    {
        /// <summary>
        /// Reads fill the passed model object and return an int, except GetDebugInfo, which returns
        /// void.
        /// </summary>
        int GetBaseParam(ObjDeviceParam model);
        int GetWifiInfo(ObjDeviceWifi model);
        int SetWifiInfo(ObjDeviceWifi model);
        void GetDebugInfo(ObjDeviceParam model);
        int GetDoorInfo(ObjDoorInfo model);
        /// <summary>
        /// Each per-door setter takes the DoorType first, followed by a flag, a time id or a
        /// password string.
        /// </summary>
        int SetMultimCard(DoorType dtype, bool isOpen);
        int SetFirstCard(DoorType dtype, bool isOpen);
        int SetKeepOpenTimeZone(DoorType dtype, int TimeID);
        int SetValidTZ(DoorType dtype, int TimeID);
        int SetForcePassWord(DoorType dtype, string pwd);
        int SetSupperPassWord(DoorType dtype, string pwd);
        int SetDoorParam(ObjDoorInfo door, Machines dev);
        int SetCommunication(string comPwd, string iPAddress, string gATEIPAddress, string netMask);
        /// <summary>
        /// Overload that reads communication values from an ObjDeviceParam instead of four separate
        /// strings.
        /// </summary>
        int SetCommunication(ObjDeviceParam param);
        int SetAntiPassback(int passbackType);
        int SetInterLock(int interLock);
        int SetDateTime(DateTime dt);
        int SetBackupTime(int hour);
        int SetWatchDog(bool isOpen);
        int SetDoor4ToDoor2(bool isOpen);
        int SetBaudrate(int newBaudrate);
        int SetPasswd(string passwd);
        int SetFPThreshold(int FPThreshold);
        /// <summary>
        /// Takes parameter names as one string and returns the values through an out string, along
        /// with an int result.
        /// </summary>
        int GetParamsValues(string ParamNames, out string Values);
        int GetDoorInfoC2(ObjDoorInfo model);
        int getVife(ObjDoorInfo model);
    }
}
