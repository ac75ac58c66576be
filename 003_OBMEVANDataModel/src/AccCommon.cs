/*
 * Shared constants for personnel and device-count limits and device-type codes, plus static fields
 * that any code in the process can read and overwrite. The static fields start at Main, zero and
 * an empty string.
 */
namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 公共类
    /// </summary>
    public class AccCommon
    {
        /// <summary>
        /// 用户的限制
        /// </summary>
        public const int  LimtPersonnel = 3000;

        /// <summary>
        /// 用户的限制
        /// </summary>
        ///事实上限制是无限的，但是中文是30款，所有从OEM考虑使用30
        public const int LimtDevCountChs = 30;

        /// <summary>
        /// 用户的限制
        /// </summary>
        public const int LimtDevCountEns = 100;

        /// <summary>
        /// Device-type codes compared with ObjDevice.DeviceType. AccDoor.ToPullCmdString uses 12,
        /// 101 and 102 to decide whether to add Reader1IOState.
        /// </summary>
        public const int FPTFMachine = 12;

        public const int FPMachine101 = 101;

        public const int FVMachine102 = 102;

        public const int FPMachine5 = 5;

        public const int ECardTonMachine = 255;

        //程序版本类型
        public static CodeVersionType CodeVersion = CodeVersionType.Main;

        //EccTongName='000000'代表不是ECardTong
        public static int IsECardTong = 0;

        //公司名称
        public static string RegistCompany = string.Empty;

        //是否已注册
        public static int ECardTongIsRegisted = 0;

        //已过注册期限
        public static int ECardTongIsExpired = 0;
    }
}
