namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// 数据访问接口: AccDoorDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccDoor
    {
    }

    /// <summary>
    /// 数据访问接口: DepartmentsDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IDepartments
    {
    }

    /// <summary>
    /// 数据访问接口: AuthGroupDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAuthGroup
    {
    }

    /// <summary>
    /// 数据访问接口: AuthGroupPermissionsDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAuthGroupPermissions
    {
    }

    /// <summary>
    /// 数据访问接口: AuthPermissionDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAuthPermission
    {
    }

    /// <summary>
    /// 数据访问接口: AuthUserDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAuthUser
    {
    }

    /// <summary>
    /// 数据访问接口: TemplateDal (由 OleDalPlug 注册)
    /// </summary>
    public interface ITemplate
    {
    }

    /// <summary>
    /// 数据访问接口: PersonnelAreaDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IPersonnelArea
    {
    }

    /// <summary>
    /// 数据访问接口: MachinesDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IMachines
    {
    }

    /// <summary>
    /// 数据访问接口: AccHolidaysDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccHolidays
    {
    }

    /// <summary>
    /// 数据访问接口: AccTimesegDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccTimeseg
    {
    }

    /// <summary>
    /// 数据访问接口: AccAntibackDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccAntiback
    {
    }

    /// <summary>
    /// 数据访问接口: AccInterlockDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccInterlock
    {
    }

    /// <summary>
    /// 数据访问接口: AccLinkAgeIoDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccLinkAgeIo
    {
    }

    /// <summary>
    /// 数据访问接口: AccFirstOpenDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccFirstOpen
    {
    }

    /// <summary>
    /// 数据访问接口: AccLevelsetDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccLevelset
    {
    }

    /// <summary>
    /// 数据访问接口: AccFirstOpenEmpDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccFirstOpenEmp
    {
    }

    /// <summary>
    /// 数据访问接口: AccMorecardempGroupDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccMorecardempGroup
    {
    }

    /// <summary>
    /// 数据访问接口: AccMorecardGroupDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccMorecardGroup
    {
    }

    /// <summary>
    /// 数据访问接口: AccMorecardsetDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccMorecardset
    {
    }

    /// <summary>
    /// 数据访问接口: AccLevelsetEmpDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccLevelsetEmp
    {
    }

    /// <summary>
    /// 数据访问接口: AccLevelsetDoorGroupDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccLevelsetDoorGroup
    {
    }

    /// <summary>
    /// 数据访问接口: AccMapDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccMap
    {
    }

    /// <summary>
    /// 数据访问接口: AccMapdoorposDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccMapdoorpos
    {
    }

    /// <summary>
    /// 数据访问接口: CheckInOutDal (由 OleDalPlug 注册)
    /// </summary>
    public interface ICheckInOut
    {
    }

    /// <summary>
    /// 数据访问接口: DeptAdminDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IDeptAdmin
    {
    }

    /// <summary>
    /// 数据访问接口: AreaAdminDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAreaAdmin
    {
    }

    /// <summary>
    /// 数据访问接口: DbBackUpLogDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IDbBackUpLog
    {
    }

    /// <summary>
    /// 数据访问接口: AttParamDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAttParam
    {
    }

    /// <summary>
    /// 数据访问接口: AccReaderDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccReader
    {
    }

    /// <summary>
    /// 数据访问接口: AccAuxiliaryDal (由 OleDalPlug 注册)
    /// </summary>
    public interface IAccAuxiliary
    {
    }

    /// <summary>
    /// 数据访问接口: STD_WiegandFmtDAL (由 OleDalPlug 注册)
    /// </summary>
    public interface ISTD_WiegandFmt
    {
    }

    /// <summary>
    /// 数据访问接口: ReportFieldDAL (由 OleDalPlug 注册)
    /// </summary>
    public interface IReportField
    {
    }
}
