/*
 * Connects the OLE DB data access classes to the host application. Load copies the application's
 * connection string into the static DbHelperOleDb and DbHelperOleDbEx helpers and subscribes so
 * that both follow later changes. When no IAccDoor service is registered yet, it also creates one
 * instance of each data access class and registers it as the service for its IDAL interface.
 * Consumers then get these implementations by interface from the application, so everyone asking
 * for one interface shares the same instance. UnLoad removes only the IAccDoor registration.
 */
using System;
using OBMEVAN.Framework;
using OBMEVAN.Data.OleDbDAL;
using OBMEVAN.Data.DBUtility;

namespace OBMEVAN.Data.OleDbDAL
{
    public class OleDalPlug : PluginBase
    {
        public  OleDalPlug()
            : base()
        {
            // The plug-in assembly is taken from this type itself, so it is the assembly that
            // holds the data access classes, whoever constructs the plug-in.
            this.PlugAssembly = typeof(OleDalPlug).Assembly;
        }
        public override void Load()
        {
            // The base Load runs before anything here. Application is checked for null afterwards;
            // without it, no connection string is copied and no service is registered.
            base.Load();
            if (this.Application != null)
            {
                // Subscribing keeps both static helpers in step when the application's connection
                // string changes after loading.
                this.Application.ConnectionStringCahengedEvent += new EventHandler(Application_ConnectionStringCahengedEvent);
                // Both helpers keep the connection string in static members, so the value set here
                // reaches every data access object that goes through them, including the instances
                // created below.
                DbHelperOleDb.connectionString = this.Application.ConnectionString;
                DbHelperOleDbEx.ConnectionString = this.Application.ConnectionString;
                // IAccDoor stands as the marker for the whole block. If it is already registered,
                // none of the other services are added either, so a repeated Load does not
                // register a second set. Otherwise each interface is bound to exactly one instance
                // created here.
                if (this.Application.GetService(typeof(OBMEVAN.Data.IDAL.IAccDoor)) == null)
                {
                    //添加各数据库表访问类
                    OBMEVAN.Data.IDAL.IAccDoor IAccDoorDal = new AccDoorDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccDoor), IAccDoorDal);
                    OBMEVAN.Data.IDAL.IUserInfo IUserInfoDal = new UserInfoDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IUserInfo), IUserInfoDal);
                    OBMEVAN.Data.IDAL.IDepartments IDepartmentsDal = new DepartmentsDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IDepartments), IDepartmentsDal);
                    OBMEVAN.Data.IDAL.IAuthGroup IAuthGroupDal = new AuthGroupDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAuthGroup), IAuthGroupDal);
                    OBMEVAN.Data.IDAL.IAuthGroupPermissions IAuthGroupPermissionsDal = new AuthGroupPermissionsDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAuthGroupPermissions), IAuthGroupPermissionsDal);
                    OBMEVAN.Data.IDAL.IAuthPermission IAuthPermissionDal = new AuthPermissionDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAuthPermission), IAuthPermissionDal);
                    OBMEVAN.Data.IDAL.IAuthUser IAuthUserDal = new AuthUserDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAuthUser), IAuthUserDal);
                    OBMEVAN.Data.IDAL.ITemplate ITemplateDal = new TemplateDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.ITemplate), ITemplateDal);
                    OBMEVAN.Data.IDAL.IPersonnelIssuecard IPersonnelIssuecardDal = new PersonnelIssuecardDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IPersonnelIssuecard), IPersonnelIssuecardDal);
                    OBMEVAN.Data.IDAL.IPersonnelArea IPersonnelAreaDal = new PersonnelAreaDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IPersonnelArea), IPersonnelAreaDal);
                    OBMEVAN.Data.IDAL.IMachines IMachinesDal = new MachinesDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IMachines), IMachinesDal);
                    OBMEVAN.Data.IDAL.IAccHolidays IAccHolidaysDal = new AccHolidaysDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccHolidays), IAccHolidaysDal);
                    OBMEVAN.Data.IDAL.IAccTimeseg IAccTimesegDal = new AccTimesegDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccTimeseg), IAccTimesegDal);
                    OBMEVAN.Data.IDAL.IAccAntiback IAccAntibackDal = new AccAntibackDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccAntiback), IAccAntibackDal);
                    OBMEVAN.Data.IDAL.IAccInterlock IAccInterlockDal = new AccInterlockDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccInterlock), IAccInterlockDal);
                    OBMEVAN.Data.IDAL.IAccLinkAgeIo IAccLinkAgeIoDal = new AccLinkAgeIoDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccLinkAgeIo), IAccLinkAgeIoDal);
                    OBMEVAN.Data.IDAL.IAccFirstOpen IAccFirstOpenDal = new AccFirstOpenDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccFirstOpen), IAccFirstOpenDal);
                    OBMEVAN.Data.IDAL.IAccLevelset IAccLevelsetDal = new AccLevelsetDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccLevelset), IAccLevelsetDal);
                    OBMEVAN.Data.IDAL.IAccFirstOpenEmp IAccFirstOpenEmpDal = new AccFirstOpenEmpDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccFirstOpenEmp), IAccFirstOpenEmpDal);
                    OBMEVAN.Data.IDAL.IAccMorecardempGroup IAccMorecardempGroupDal = new AccMorecardempGroupDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMorecardempGroup), IAccMorecardempGroupDal);
                    OBMEVAN.Data.IDAL.IAccMorecardGroup IAccMorecardGroupDal = new AccMorecardGroupDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMorecardGroup), IAccMorecardGroupDal);
                    OBMEVAN.Data.IDAL.IAccMorecardset IAccMorecardsetDal = new AccMorecardsetDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMorecardset), IAccMorecardsetDal);
                    OBMEVAN.Data.IDAL.IAccLevelsetEmp IAccLevelsetEmpDal = new AccLevelsetEmpDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccLevelsetEmp), IAccLevelsetEmpDal);
                    OBMEVAN.Data.IDAL.IAccLevelsetDoorGroup IAccLevelsetDoorGroupDal = new AccLevelsetDoorGroupDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccLevelsetDoorGroup), IAccLevelsetDoorGroupDal);
                    OBMEVAN.Data.IDAL.IAccMap IAccMapDal = new AccMapDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMap), IAccMapDal);
                    OBMEVAN.Data.IDAL.IAccMapdoorpos IAccMapdoorposDal = new AccMapdoorposDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMapdoorpos), IAccMapdoorposDal);
                    OBMEVAN.Data.IDAL.IAccMonitorLog IAccMonitorLogDal = new AccMonitorLogDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMonitorLog), IAccMonitorLogDal);
                    OBMEVAN.Data.IDAL.ICheckInOut ICheckInOutDal = new CheckInOutDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.ICheckInOut), ICheckInOutDal);
                    OBMEVAN.Data.IDAL.ILevelDataClass ILevelDataClassDal = new LevelDataClassDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.ILevelDataClass), ILevelDataClassDal);
                    OBMEVAN.Data.IDAL.IDeptAdmin IDeptAdminDal = new DeptAdminDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IDeptAdmin), IDeptAdminDal);
                    OBMEVAN.Data.IDAL.IAreaAdmin IAreaAdminDal = new AreaAdminDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAreaAdmin), IAreaAdminDal);
                    OBMEVAN.Data.IDAL.IActionLog IActionLogDal = new ActionLogDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IActionLog), IActionLogDal);
                    OBMEVAN.Data.IDAL.IDbBackUpLog IDbBackUpLogDal = new DbBackUpLogDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IDbBackUpLog), IDbBackUpLogDal);
                    OBMEVAN.Data.IDAL.IIClockDsTime IClockDsTimeDal = new IClockDsTimeDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IIClockDsTime), IClockDsTimeDal);
                    OBMEVAN.Data.IDAL.IAccWiegandfmt IAccWiegandfmtDal = new AccWiegandfmtDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccWiegandfmt), IAccWiegandfmtDal);
                    OBMEVAN.Data.IDAL.IDevCmds IDevCmdsDal = new DevCmdsDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IDevCmds), IDevCmdsDal);
                    OBMEVAN.Data.IDAL.IAttParam IAttParamDal = new AttParamDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAttParam), IAttParamDal);
                    OBMEVAN.Data.IDAL.IFingerVein IFingerVeinDal = new FingerVeinDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IFingerVein), IFingerVeinDal);
                    OBMEVAN.Data.IDAL.IAccReader IAccReaderDal = new AccReaderDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccReader), IAccReaderDal);
                    OBMEVAN.Data.IDAL.IAccAuxiliary IAccAuxiliaryDal = new AccAuxiliaryDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccAuxiliary), IAccAuxiliaryDal);
                    // FaceTempDal keeps no fields, so the one shared instance registered here
                    // carries no state from one caller to the next.
                    OBMEVAN.Data.IDAL.IFaceTemp IFaceTempDal = new FaceTempDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IFaceTemp), IFaceTempDal);
                    OBMEVAN.Data.IDAL.ISTD_WiegandFmt ISTD_WiegandFmtDal = new STD_WiegandFmtDAL();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.ISTD_WiegandFmt), ISTD_WiegandFmtDal);
                    OBMEVAN.Data.IDAL.IBioTemplate IBioTemplateDal = new BioTemplateDAL();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IBioTemplate), IBioTemplateDal);
                    OBMEVAN.Data.IDAL.ICustomReport ICustomReportDal = new CustomReportDAL();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.ICustomReport), ICustomReportDal);
                    OBMEVAN.Data.IDAL.IReportField IReportFieldDal = new ReportFieldDAL();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IReportField), IReportFieldDal);
                    // The last two services are registered without a local variable, which has the
                    // same effect as the pattern above.
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAlarmLog), new AlarmLogDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IReaderProperty), new ReaderPropertyDal());
                }
            }
        }

        private void Application_ConnectionStringCahengedEvent(object sender, EventArgs e)
        {
            // Reads the current value from the application and repeats the two assignments Load
            // makes, so both helpers point at the new database.
            DbHelperOleDb.connectionString = this.Application.ConnectionString;
            DbHelperOleDbEx.ConnectionString = this.Application.ConnectionString;
        }
        public override void UnLoad()
        {
            // Only the IAccDoor service is removed. Because Load uses that service as its guard, a
            // later Load on the same application runs the whole registration block again.
            base.UnLoad();
            if (this.Application != null)
            {
                // The GetService check means RemoveService is called only when the service is
                // present.
                if (Application.GetService(typeof(OBMEVAN.Data.IDAL.IAccDoor)) != null)
                {
                    this.Application.RemoveService( typeof(OBMEVAN.Data.IDAL.IAccDoor));
                }
            }
        }
    }
}
