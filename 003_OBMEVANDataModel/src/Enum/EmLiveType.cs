/*
 * Device type codes are sparse (1, 8, then 20 to 25). Casting an unlisted device_type still
 * succeeds and yields an unnamed value.
 */
namespace OBMEVAN.Data.Model.Enum
{
    /// <summary>
    /// 设备类型 (与 Machines.device_type 比较)
    /// </summary>
    public enum EmLiveType
    {
        C3 = 1,
        PullSDK_NEW8 = 8,
        FINGERSENSOR = 20,
        IRIS = 21,
        FINGERANDFACE = 22,
        ZFACE = 23,
        OnlyFace = 24,
        FACE_MVP = 25
    }
}
