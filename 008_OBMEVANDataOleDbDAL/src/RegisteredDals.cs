using OBMEVAN.Data.IDAL;

namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// 数据访问类: AccDoorDal
    /// </summary>
    public class AccDoorDal : IAccDoor
    {
    }

    /// <summary>
    /// 数据访问类: DepartmentsDal
    /// </summary>
    public class DepartmentsDal : IDepartments
    {
    }

    /// <summary>
    /// 数据访问类: AuthGroupDal
    /// </summary>
    public class AuthGroupDal : IAuthGroup
    {
    }

    /// <summary>
    /// 数据访问类: AuthGroupPermissionsDal
    /// </summary>
    public class AuthGroupPermissionsDal : IAuthGroupPermissions
    {
    }

    /// <summary>
    /// 数据访问类: AuthPermissionDal
    /// </summary>
    public class AuthPermissionDal : IAuthPermission
    {
    }

    /// <summary>
    /// 数据访问类: AuthUserDal
    /// </summary>
    public class AuthUserDal : IAuthUser
    {
    }

    /// <summary>
    /// 数据访问类: TemplateDal
    /// </summary>
    public class TemplateDal : ITemplate
    {
    }

    /// <summary>
    /// 数据访问类: PersonnelAreaDal
    /// </summary>
    public class PersonnelAreaDal : IPersonnelArea
    {
    }

    /// <summary>
    /// 数据访问类: MachinesDal
    /// </summary>
    public class MachinesDal : IMachines
    {
    }

    /// <summary>
    /// 数据访问类: AccHolidaysDal
    /// </summary>
    public class AccHolidaysDal : IAccHolidays
    {
    }

    /// <summary>
    /// 数据访问类: AccTimesegDal
    /// </summary>
    public class AccTimesegDal : IAccTimeseg
    {
    }

    /// <summary>
    /// 数据访问类: AccAntibackDal
    /// </summary>
    public class AccAntibackDal : IAccAntiback
    {
    }

    /// <summary>
    /// 数据访问类: AccInterlockDal
    /// </summary>
    public class AccInterlockDal : IAccInterlock
    {
    }

    /// <summary>
    /// 数据访问类: AccLinkAgeIoDal
    /// </summary>
    public class AccLinkAgeIoDal : IAccLinkAgeIo
    {
    }

    /// <summary>
    /// 数据访问类: AccFirstOpenDal
    /// </summary>
    public class AccFirstOpenDal : IAccFirstOpen
    {
    }

    /// <summary>
    /// 数据访问类: AccLevelsetDal
    /// </summary>
    public class AccLevelsetDal : IAccLevelset
    {
    }

    /// <summary>
    /// 数据访问类: AccFirstOpenEmpDal
    /// </summary>
    public class AccFirstOpenEmpDal : IAccFirstOpenEmp
    {
    }

    /// <summary>
    /// 数据访问类: AccMorecardempGroupDal
    /// </summary>
    public class AccMorecardempGroupDal : IAccMorecardempGroup
    {
    }

    /// <summary>
    /// 数据访问类: AccMorecardGroupDal
    /// </summary>
    public class AccMorecardGroupDal : IAccMorecardGroup
    {
    }

    /// <summary>
    /// 数据访问类: AccMorecardsetDal
    /// </summary>
    public class AccMorecardsetDal : IAccMorecardset
    {
    }

    /// <summary>
    /// 数据访问类: AccLevelsetEmpDal
    /// </summary>
    public class AccLevelsetEmpDal : IAccLevelsetEmp
    {
    }

    /// <summary>
    /// 数据访问类: AccLevelsetDoorGroupDal
    /// </summary>
    public class AccLevelsetDoorGroupDal : IAccLevelsetDoorGroup
    {
    }

    /// <summary>
    /// 数据访问类: AccMapDal
    /// </summary>
    public class AccMapDal : IAccMap
    {
    }

    /// <summary>
    /// 数据访问类: AccMapdoorposDal
    /// </summary>
    public class AccMapdoorposDal : IAccMapdoorpos
    {
    }

    /// <summary>
    /// 数据访问类: CheckInOutDal
    /// </summary>
    public class CheckInOutDal : ICheckInOut
    {
    }

    /// <summary>
    /// 数据访问类: DeptAdminDal
    /// </summary>
    public class DeptAdminDal : IDeptAdmin
    {
    }

    /// <summary>
    /// 数据访问类: AreaAdminDal
    /// </summary>
    public class AreaAdminDal : IAreaAdmin
    {
    }

    /// <summary>
    /// 数据访问类: DbBackUpLogDal
    /// </summary>
    public class DbBackUpLogDal : IDbBackUpLog
    {
    }

    /// <summary>
    /// 数据访问类: AttParamDal
    /// </summary>
    public class AttParamDal : IAttParam
    {
    }

    /// <summary>
    /// 数据访问类: AccReaderDal
    /// </summary>
    public class AccReaderDal : IAccReader
    {
    }

    /// <summary>
    /// 数据访问类: AccAuxiliaryDal
    /// </summary>
    public class AccAuxiliaryDal : IAccAuxiliary
    {
    }

    /// <summary>
    /// 数据访问类: STD_WiegandFmtDAL
    /// </summary>
    public class STD_WiegandFmtDAL : ISTD_WiegandFmt
    {
    }

    /// <summary>
    /// 数据访问类: ReportFieldDAL
    /// </summary>
    public class ReportFieldDAL : IReportField
    {
    }
}
