/*
 * Keeps a process-wide table of user-facing message texts keyed by short ids, with built-in
 * Chinese defaults that a language node named "ShowMsgInfos", obtained through initLang, can
 * override. Load fills the shared static dictionary once. It then walks every key, takes a
 * non-empty text from the language node where one exists, otherwise hands the default to
 * SetAddNodeValue, and calls Save once at the end. GetInfo is the lookup path: it calls Load first
 * and answers from the dictionary when it can. For an unknown key it consults the language node
 * and then the caller's default, caching whichever it uses. SkinParameters is a separate holder of
 * static theme colors with no logic of its own.
 */
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OBMEVAN.ConfigManager
{
    /// <summary>
    /// Static-only message table; all state lives in m_dic, so every caller in the process sees the
    /// same texts and the same overrides read by Load.
    /// </summary>
    public class ShowMsgInfos
    {
        /// <summary>
        /// Maps message id to display text. It starts empty, and Load treats an empty table as not
        /// yet loaded. After Load it holds every built-in key, and GetInfo may add more keys later.
        /// The default string comparer is ordinal and case-sensitive, so "chooseDept" and
        /// "SchooseDept" are separate entries.
        /// </summary>
        private static Dictionary<string, string> m_dic = new Dictionary<string, string>();

        /// <summary>
        /// Populates m_dic with defaults and merges language-node texts; calls after the first do
        /// nothing because of the Count check. GetInfo calls it on every lookup, so no separate
        /// start-up call is required. The language node is read for these ids only on this first
        /// pass, so later edits to it do not reach ids already loaded.
        /// </summary>
        public static void Load()
        {
            // Count == 0 is the only load guard. If the language root is missing, the defaults
            // stay in place and the merge below is never retried, because the table is no longer
            // empty.
            if (m_dic.Count == 0)
            {
                // Every entry uses Dictionary.Add, which throws ArgumentException on a repeated
                // key, so a new id must differ from all others, including the two enum-derived
                // keys further down. A throw partway through leaves m_dic partly filled and
                // non-empty, so later calls skip loading entirely.
                m_dic.Add("SInfoLoadError", "数据加载失败");
                m_dic.Add("SOnlySelectOneData", "进行该操作只能选择一个对象");
                m_dic.Add("SSelectEditData", "请选择要编辑的对象");
                m_dic.Add("SIsDeleteData", "确定要删除选定的对象?");
                m_dic.Add("SNoData", "没有要处理的对象");
                m_dic.Add("SSelectlog", "请选择对象");
                m_dic.Add("SSelectOneData", "请选择对象");
                m_dic.Add("SSelectImportColumnsData", "请选择导入的数据列");
                m_dic.Add("SSetImportColumnSet", "请设置好数据导入关系");
                m_dic.Add("SIsSuccess", "成功");
                m_dic.Add("SIsFail", "失败");
                m_dic.Add("SDataCheckFail", "数据检查失败");
                m_dic.Add("SFileNoExists", "目标文件不存在或损坏");
                m_dic.Add("SFileExtensionIsWrong", "文件格式不正确");
                m_dic.Add("SInputImportFileName", "请选择目标文件");
                m_dic.Add("SExportFilePath", "导出文件保存路径");
                m_dic.Add("SOperationSuccess", "操作成功");
                m_dic.Add("SEdit", "编辑");
                m_dic.Add("SAdd", "新增");
                m_dic.Add("SInputAreaNO", "请输入区域编号");
                m_dic.Add("SInputName", "请输入名称");
                m_dic.Add("SAreaIDRepeat", "区域编号重复");
                m_dic.Add("SAreaNameRepeat", "区域名称重复");
                m_dic.Add("SOperationFailed", "操作失败");
                m_dic.Add("SInputDeviceName", "请输入设备名称!");
                m_dic.Add("SDeviceNameRepeat", "设备名称重复!");
                m_dic.Add("SSelectDeviceArea", "请选择设备区域");
                m_dic.Add("SAddDeviceFailed", "连接设备失败");
                m_dic.Add("SSyncDevTimeFailed", "同步时间失败");
                m_dic.Add("SDelDevDataFailed", "删除设备数据失败");
                m_dic.Add("SDoor2ToDoor4", "是否把两门控制器，转回四门控制器");
                m_dic.Add("SetDoor4ToDoor2False", "四门转两门失败");
                m_dic.Add("SAcpanelTypeWrongIsCorrection", "控制器类型与实际不符,将修改为正确的控制器类型");
                m_dic.Add("SInputIPAddress", "请输入设备IP地址");
                m_dic.Add("SInputIPAddressTrue", "请输入正确的设备IP地址");
                m_dic.Add("SIPAddressRepeat", "IP地址重复!");
                // The 1 to 223 range is only part of the message wording; nothing in this class
                // validates an address.
                m_dic.Add("SIPFormatWrong", "IP地址第一位不能为0,请指定一个介于1和223之间的值");
                m_dic.Add("SInputIPPort", "请输入设备端口地址");
                m_dic.Add("SInputRS485Address", "请输入RS485地址");
                m_dic.Add("SRS485AddressRepeat", "RS485地址重复!");
                // Likewise the 255 limit exists here only in the text of SRS485AddressToobig.
                m_dic.Add("SRS485AddressToobig", "RS485地址不能大于255");
                // Sarea holds the word for headquarters, a name value rather than a message, and
                // is returned and overridden like any other entry.
                m_dic.Add("Sarea", "总部");
                m_dic.Add("SSelectSupArea", "请选择上级区域!");
                m_dic.Add("SSelectArea", "请选择需要删除的区域!");
                m_dic.Add("SCannotDelRootArea", "根区域不能删除");
                m_dic.Add("SDelLowerArea", "请先删除该区域的下级区域!");
                m_dic.Add("SAreaHasDevice", "该区域还有设备，不能删除!");
                m_dic.Add("SFPThresholdValueRange", "指纹比对阀值不在规定的范围之内");
                m_dic.Add("SOperationFinish", "操作完成");
                m_dic.Add("SRestartDevice", "请重启设备");
                m_dic.Add("SConnectingDevice", "正在连接设备");
                m_dic.Add("SConnectFailed", "设备连接失败");
                m_dic.Add("SConnectSuccess", "设备连接成功");
                m_dic.Add("SGetingData", "正在获取数据，请稍候...");
                m_dic.Add("SDeviceNotSupportFP", "该设备不支持指纹");
                m_dic.Add("SCheckingDataSuccess", "获取设备数据完成");
                m_dic.Add("NoDev", "没有设备");
                m_dic.Add("GetUserInfoStart", "人员信息获取开始，请稍候...");
                m_dic.Add("Count", "记录数");
                m_dic.Add("GetUserInfoFinish", "人员信息获取完成");
                m_dic.Add("GetUserTemplateStart", "指纹信息获取开始，请稍候...");
                m_dic.Add("GetUserTemplateFalse", "指纹信息获取失败");
                m_dic.Add("SSelectDeleteData", "请选择要删除的对象");
                m_dic.Add("GetUserTemplateFinish", "指纹信息获取完成");
                m_dic.Add("GetUserAuthorizeStart", "人员权限获取开始，请稍候...");
                m_dic.Add("GetUserAuthorizeFalse", "人员权限获取失败");
                m_dic.Add("GetUserAuthorizeFinish", "人员权限获取完成");
                m_dic.Add("GetTimeZoneStart", "门禁时间段获取开始，请稍候...");
                m_dic.Add("GetTimeZone", "获取门禁时间段成功");
                m_dic.Add("GetTimeZoneFalse", "门禁时间段获取失败");
                m_dic.Add("GetTimeZoneFinish", "门禁时间段获取完成");
                m_dic.Add("SDisableDevice", "禁用设备");
                // The limit of 30 controllers is part of the text; the table itself enforces no
                // count.
                m_dic.Add("SCannotMoreThan", "系统最大支持30台门禁控制器");
                m_dic.Add("SEnableDevice", "启用设备");
                m_dic.Add("SSyncDevTime", "同步时间");
                m_dic.Add("SDevDisabled", "设备已被禁用");
                m_dic.Add("SDownloadLogCount", "从设备获取记录条数:");
                m_dic.Add("SSDFilePath", "请选择SD卡备份的记录文件路径");
                m_dic.Add("SResolveSDFile", "正在解析");
                m_dic.Add("SResolveSuccess", "解析完成");
                m_dic.Add("SUnit", "条");
                m_dic.Add("SDownLoadingLogs", "正在从设备获取记录，请稍后...");
                m_dic.Add("ModifyFail", "修改失败");
                m_dic.Add("SComPwdWrong", "通讯密码输入错误");
                m_dic.Add("SNewAndOldPasswdNotEquel", "新密码输入不一致");
                m_dic.Add("SInputValue", "请输入数据");
                m_dic.Add("SMaskError", "子网掩码错误");
                m_dic.Add("SUploadingData", "正在从PC同步数据到设备，请稍候...");
                m_dic.Add("SUploadDataSuccess", "从PC同步数据到设备完成");
                m_dic.Add("StartUpDataToDevice", "从PC同步数据到设备期间，请暂停刷卡开门等操作");
                m_dic.Add("SUploadUserAuthorizeInfo", "正在从PC同步人员门禁权限设置数据到设备...");
                m_dic.Add("SUploadNormalOpenInfo", "正在从PC同步首卡开门设置数据到设备...");
                m_dic.Add("SUploadTZInfo", "正在从PC同步时间段数据到设备...");
                m_dic.Add("SUploadHolidayInfo", "正在从PC同步节假日数据到设备...");
                m_dic.Add("SUploadInterLockInfo", "正在从PC同步互锁设置数据到设备...");
                m_dic.Add("SUploadAntiPassbackInfo", "正在从PC同步反潜设置数据到设备...");
                m_dic.Add("SUploadInOutFunInfo", "正在从PC同步联动设置数据到设备...");
                m_dic.Add("SUploadMultimCardInfo", "正在从PC同步多卡开门设置数据到设备...");
                m_dic.Add("DBConnectionStringNull", "数据库连接参数不能为空");
                // SSearchDevNotExist maps to the word for "no" and SSearchDevExist to "yes"; the
                // values are single-word labels, not sentences.
                m_dic.Add("SSearchDevNotExist", "否");
                m_dic.Add("SSearchDevExist", "是");
                m_dic.Add("SDeviceHasAdd", "该设备已经添加");
                m_dic.Add("SDeviceNotExist", "当前没有设备");
                m_dic.Add("SSearchDeviceFailed", "搜索不到任何控制器!");
                m_dic.Add("SSearchDoorTotal", "当前共搜索到的门禁控制器总数为:");
                m_dic.Add("SDeviceExistCantNotModifyIP", "该设备已添加，不能修改IP");
                m_dic.Add("SSlectFirmwarePath", "目标文件不存在");
                m_dic.Add("SPCTODevice", "正在从PC同步固件数据到设备，请稍候...");
                m_dic.Add("UpUserDataFinish", "从PC同步人员数据到设备完成");
                m_dic.Add("SetUserInfoOk", "从PC同步人员基本数据到设备成功");
                m_dic.Add("SetUserInfoFalse", "从PC同步人员基本数据到设备失败");
                m_dic.Add("DelUserInfoFalse", "重置人员基本信息");
                m_dic.Add("SetTemplateOk", "从PC同步指纹数据到设备成功");
                m_dic.Add("SetTemplateFalse", "从PC同步指纹数据到设备失败");
                m_dic.Add("SetLevelsetOk", "从PC同步人员权限数据到设备成功");
                m_dic.Add("RestoreDBPathNull", "数据库还原路径不能为空");
                m_dic.Add("dataBackupPathNull", "数据库备份路径不能为空");
                m_dic.Add("SetLevelsetFalse", "从PC同步人员权限数据到设备失败");
                m_dic.Add("DelLevelsetFalse", "重置人员权限失败");
                m_dic.Add("SetFirstCardOk", "从PC同步首卡开门数据到设备成功");
                m_dic.Add("SetFirstCardFalse", "从PC同步首卡开门数据到设备失败");
                m_dic.Add("DelFirstCardFalse", "首卡开门重置失败");
                m_dic.Add("SetMultimCardOk", "从PC同步多卡开门数据到设备成功");
                m_dic.Add("SetMultimCardFalse", "从PC同步多卡开门数据到设备失败");
                m_dic.Add("SetHolidayOk", "从PC同步节假日数据到设备成功");
                m_dic.Add("SetHolidayFalse", "从PC同步节假日数据到设备失败");
                m_dic.Add("DelHolidayFalse", "节假日重置失败");
                m_dic.Add("SetTimeZoneOk", "从PC同步门禁时间段数据到设备成功");
                m_dic.Add("SetTimeZoneFalse", "从PC同步门禁时间段数据到设备失败");
                m_dic.Add("DelTimeZoneFalse", "门禁时间段重置失败");
                m_dic.Add("SetDoorInfoOk", "从PC同步门设置数据到设备成功");
                m_dic.Add("SetDoorInfoFalse", "从PC同步门设置数据到设备失败");
                m_dic.Add("SetInOutFunOk", "从PC同步联动数据到设备成功");
                m_dic.Add("SetInOutFunFalse", "从PC同步联动数据到设备失败");
                m_dic.Add("DelInOutFunFalse", "联动重置失败");
                m_dic.Add("SetInterlockTypeOk", "从PC同步互锁设置数据到设备成功");
                m_dic.Add("SetInterlockTypeFalse", "从PC同步互锁设置数据到设备失败");
                m_dic.Add("SetAntibackTypeOk", "从PC同步反潜设置数据到设备成功");
                m_dic.Add("SetAntibackTypeFalse", "从PC同步反潜设置数据到设备失败");
                m_dic.Add("UpUserData", "开始从PC同步人员数据到设备");
                m_dic.Add("SNoUser", "没有人员信息");
                m_dic.Add("SDataLoadFailed", "数据加载失败");
                m_dic.Add("SSelectOneUserData", "请选择人员");
                m_dic.Add("SNoDoor", "没有门数据");
                m_dic.Add("SSelectOneDoorData", "请选择门");
                m_dic.Add("SSlectTimeZone", "请选择门禁时间段");
                m_dic.Add("SInputPrivelegeName", "请输入权限组名称");
                m_dic.Add("SDoorSetSameTime", "同一时间段相同门设置已经存在");
                m_dic.Add("SModifyPrivelegeFailed", "修改权限失败");
                m_dic.Add("SAddPrivelegeFailed", "添加权限失败");
                m_dic.Add("SSelectType", "请选择规则");
                m_dic.Add("SNoConnected", "未连接");
                m_dic.Add("SDisabled", "禁用");
                m_dic.Add("SIsAlarm", "报警");
                m_dic.Add("SIsOutTimeAlarm", "门开超时");
                m_dic.Add("SIsNoDoorSensor", "无门磁");
                m_dic.Add("SDoorIsClosed", "门关闭");
                m_dic.Add("SDoorIsOpen", "门打开");
                m_dic.Add("SNoTimezoneInfo", "没有时间段数据");
                m_dic.Add("SSetPW", "重置");
                m_dic.Add("SDoorNameNotNull", "门名称不能为空");
                m_dic.Add("SLockDurationNotNull", "锁驱动时长不能为空");
                m_dic.Add("SPunchIntervalNotNull", "刷卡间隔不能为空");
                m_dic.Add("SdoorStatusError", "门磁延时范围为1-254秒");
                m_dic.Add("SDoorSensorStatusNone", "无");
                m_dic.Add("SDoorSensorStatusNormalOpen", "常开");
                m_dic.Add("SDoorSensorStatusNormalClose", "常闭");
                m_dic.Add("PwdError", "新密码与确认密码不一致!");
                m_dic.Add("SNoDataEdit", "没有编辑的对象");
                m_dic.Add("SSelectTomeZone", "请选择时间段");
                m_dic.Add("SDoorAndTimeZoneRepeat", "当前用户或其他用户已添加过该门在当前时间段内的首卡常开设置");
                m_dic.Add("SStartDateError", "开始日期设置错误");
                m_dic.Add("SHolidayTwoYear", "节假日日期不能跨年");
                m_dic.Add("SStartDateBiger", "开始日期不能大于结束日期");
                // The text ends after "cannot exceed" with no number, so it reads as a prefix that
                // needs the count appended to be complete.
                m_dic.Add("SHolidayTypeCount", "每种假日类型包含的节假日数量不能超过");
                m_dic.Add("SData", "日期:");
                m_dic.Add("SHolidayRepeat", "开始日期和结束日期时间段内已经被设置为节假日，不能重复设置!");
                m_dic.Add("SHolidayTooLong", "结束日期和开始日期相隔很长,你确定继续添加");
                m_dic.Add("SHolidayNameExist", "门禁节假日名称设置重复");
                m_dic.Add("SDataSaveFailed", "保存数据失败");
                m_dic.Add("SDataSaveException", "保存数据出现异常");
                m_dic.Add("SIsDeleteLevel", "确定要删除所属权限组?");
                m_dic.Add("SSelectInAddress", "请选择输入点");
                m_dic.Add("SSelectOutputType", "请选择输出点类型");
                m_dic.Add("SSelectOutputAddress", "请选择输出点");
                m_dic.Add("SInputDelayTime", "请输入输出延迟时间");
                m_dic.Add("SLinkExistSomeInAddress", "系统中已存在该设备在该触发条件下输入点为任意的联动设置");
                m_dic.Add("SLinkExistAnyInAddress", "系统中已存在该设备在该触发条件下输入点不为任意的联动设置");
                m_dic.Add("SLinkInOutAddressRepeat", "系统中已存在该设备在该触发条件下输入点和输出点都相同的联动设置");
                m_dic.Add("SNameExist", "名称已经存在");
                m_dic.Add("SDevCanNotGetParam", "当前选择设备的扩展参数获取失败，无法对该设备进行联动设置!");
                m_dic.Add("SDevParamError", "当前选择设备的扩展参数异常,请删除设备并重新添加后重试");
                m_dic.Add("SIsDelSelectedDoorInfo", "是否删除该地图上选中的门");
                m_dic.Add("OpenListen", "启动监控");
                m_dic.Add("StopListen", "停止监控");
                m_dic.Add("SMonitorAll", "全部");
                m_dic.Add("SSelectOpenGroupAndUserCount", "请选择开门组和人员数");
                m_dic.Add("STimeSetFailed", "时间设置不正确");
                m_dic.Add("SAllRecords", "全部门禁事件");
                m_dic.Add("SRecordsOfWeek", "最近一周门禁事件");
                m_dic.Add("SRecordsOfDay", "当天门禁事件");
                m_dic.Add("SExceptionRecords", "门禁异常事件");
                m_dic.Add("SRecordsOfMonth", "最近一月门禁事件");
                // SIsDeleteDataAll holds only the word for "whether", a fragment rather than a
                // full question.
                m_dic.Add("SIsDeleteDataAll", "是否");
                m_dic.Add("STimeInputIsError", "输入时间格式不正确或者开始时间大于结束时间");
                m_dic.Add("SDeleteDefaultTZ", "默认时间段不能删除");
                m_dic.Add("SDefaultTZ", "24小时通行");
                m_dic.Add("SExitSystem", "是否退出系统");
                m_dic.Add("SDBFileNotExist", "原数据库不存在，无法备份");
                m_dic.Add("SBackDB", "数据库备份");
                m_dic.Add("SDataError", "数据库参数错误");
                m_dic.Add("SNotPath", "该路径不存在");
                m_dic.Add("SNotChinese", "路径中不能含有中文");
                m_dic.Add("SDBPathNotNull", "路径中不能含有空格");
                m_dic.Add("SRestoreDB", "数据库还原");
                m_dic.Add("SWelcome", "，欢迎登录ZKAccess3.5门禁管理系统");
                m_dic.Add("SDeptCodeNull", "部门编号不能为空!");
                m_dic.Add("SDeptCodeRepeat", "部门编号已经存在!");
                m_dic.Add("SDeptNameRepeat", "部门名称重复!");
                m_dic.Add("SCardCanNotBeEmpty", "卡号不能为空!");
                // The {0} in SCardRepeat, SWaitForm_FormClosing and PressFingerTime is stored
                // literally and nothing here formats it. A translation read from the language node
                // replaces the whole value, so it must keep {0} if the text is later passed
                // through string.Format to insert the card number, seconds or press count.
                m_dic.Add("SCardRepeat", "卡号[{0}]已存在");
                m_dic.Add("SCardNumberRepeat", "卡号已存在!");
                m_dic.Add("cardHaveBeenIssued", "该人员已发卡!");
                m_dic.Add("SModifyUserCard", "修改人员卡号");
                m_dic.Add("SIssue Car", "人员发卡");
                m_dic.Add("chooseDept", "请选择部门!");
                m_dic.Add("SSavingData", "正在保存数据，请稍候...");
                m_dic.Add("SSaveDataSuccess", "保存数据完成");
                m_dic.Add("NoSetUserNumber", "没有设置人员编号");
                m_dic.Add("FromPersonnel", "从人员");
                m_dic.Add("CopyTheData", "复制数据");
                m_dic.Add("SselectCount", "未发卡人员数");
                m_dic.Add("Scardcount", "已发卡数");
                m_dic.Add("SStopReadingCardNo", "停止读取");
                m_dic.Add("SPositionSwipingCard", "请选择刷卡位置!");
                m_dic.Add("NoDeviceServer", "没有刷卡设备，读取失败");
                m_dic.Add("SStartReadingCardNo", "开始读取");
                m_dic.Add("personsNull", "没有需要发卡的人员!");
                m_dic.Add("SchooseDept", "请选择部门");
                m_dic.Add("deptName", "部门名称");
                m_dic.Add("supDeptName", "上级部门");
                m_dic.Add("SBeginBiggerEnd", "开始数不能大于结束数");
                m_dic.Add("SBeginAndEndDataNull", "开始和结束数据不能为空");
                m_dic.Add("SInstallSensorDriver", "请安装指纹仪驱动");
                m_dic.Add("SGetUserIDError", "获取人员编号出错");
                m_dic.Add("SInitSensorFailed", "初始化指纹仪失败");
                m_dic.Add("SSelectOneLevelData", "请选择门禁权限组");
                m_dic.Add("SStartDateWrong", "门禁有效时间不能小于当前日期");
                m_dic.Add("StartDateGreaterThanEndDate", "门禁有效时间的开始日期不能大于结束日期");
                m_dic.Add("personnelNumberRepeat", "人员编号已存在");
                m_dic.Add("SIdentitycardRepeated", "身份证号已存在!");
                m_dic.Add("SIdentitycard", "身份证号码不正确!");
                m_dic.Add("emailError", "邮箱格式不正确!");
                m_dic.Add("UpdateFailure", "更新失败!");
                m_dic.Add("AddFailure", "添加失败!");
                m_dic.Add("rootNOdelete", "根部门不能删除!");
                m_dic.Add("SErrorInformation", "对不起，操作失败，可能原因");
                m_dic.Add("UserNo", "人员编号");
                m_dic.Add("CardNo", "卡号");
                m_dic.Add("lastName", "姓名");
                m_dic.Add("FirstName", "姓氏");
                m_dic.Add("DeptNo", "部门编号");
                m_dic.Add("sex", "性别");
                m_dic.Add("SSystemInit", "初始化系统时, 将清除所选表的数据, 要继续吗?");
                m_dic.Add("SInitPerson", "人事");
                m_dic.Add("SUserDisEnabled", "用户名已经被禁用,请联系管理员");
                m_dic.Add("SUserNameOrPasswdWrong", "用户名或者密码错误");
                m_dic.Add("SUserNameOrPasswdNull", "用户名或密码不能为空");
                m_dic.Add("SOldPasswdWrong", "旧密码不对");
                m_dic.Add("SUserNotLogin", "用户未登陆");
                m_dic.Add("SPasswdWrongOrNull", "密码不一致或为空");
                m_dic.Add("STimeError", "时间格式不对");
                m_dic.Add("SOperationSuccessRestart", "操作成功，是否重启软件以使之生效?");
                m_dic.Add("SCannotDelAdmin", "不能删除超级管理员");
                m_dic.Add("SUserRoleExist", "账号已经存在");
                m_dic.Add("SUserPasswordLength", "密码长度必须大于4位,小于18位");
                m_dic.Add("SUnknownError", "未知错误");
                m_dic.Add("SLogDelFirstOpen", "删除首卡开门信息");
                m_dic.Add("SLogAddFirstOpen", "添加首卡开门信息");
                m_dic.Add("SLogModifyFirstOpen", "修改首卡开门信息");
                m_dic.Add("SLogModifyFirstOpenEmp", "修改首卡开门人员组");
                m_dic.Add("SLogAddFirstOpenEmp", "添加首卡开门人员组");
                m_dic.Add("SLogDelHoliday", "删除节假日");
                m_dic.Add("SLogAddHoliday", "添加节假日");
                m_dic.Add("SLogModifyHoliday", "修改节假日");
                m_dic.Add("SLogDelInterlock", "删除设备互锁信息");
                m_dic.Add("SLogAddInterlock", "添加设备互锁信息");
                m_dic.Add("SLogModifyInterlock", "修改设备互锁信息");
                m_dic.Add("SLogModifyLevelset", "修改人员权限信息");
                m_dic.Add("SLogDelLevelsetDoorGroup", "删除人员权限组信息");
                m_dic.Add("SLogDelLevelsetEmp", "删除人员权限信息");
                m_dic.Add("SFPThresholdValueNotNull", "指纹比对阀值不能为空");
                m_dic.Add("SChangeFPThresholdFailed", "修改指纹比对阀值失败");
                m_dic.Add("PersonnelPwdError", "人员密码不能与任意门禁胁迫密码相同");
                m_dic.Add("SFilePathNullAndPictrueExist", "文件路径不能为空");
                m_dic.Add("NoValidSN", "注册码无效");
                m_dic.Add("SCannotDelMySelf", "不能删除自己");
                m_dic.Add("SCannotDelRole", "角色不能删除");
                m_dic.Add("SAdminControlAll", "超级管理员可管理所有部门，不需要设置");
                m_dic.Add("SAdminControlAllArea", "超级管理员可管理所有区域，不需要设置");
                m_dic.Add("administrator", "超级管理员");
                m_dic.Add("SCannotEditAdmin", "不能编辑超级管理员");
                m_dic.Add("SCannotEditAdminRole", "超级管理员角色不能编辑");
                m_dic.Add("SOperationFormatError", "数据格式不对");
                m_dic.Add("OpenConnectionFalse", "数据库链接打开失败");
                m_dic.Add("dataSetError", "数据库设置不正确");
                m_dic.Add("sDataNoTables", "数据库里没有相关的表");
                // The database backup and restore confirmations say only a local database can be
                // handled; the table only supplies this wording.
                m_dic.Add("SSqlServerDataback", "Microsoft SQL Server 备份只能备份本机数据库，确认继续吗");
                m_dic.Add("SSqlServerDataRestore", "Microsoft SQL Server 还原只能还原本机数据库，确认继续吗");
                m_dic.Add("SAtleastTwoPersons", "至少两人同时开门!");
                m_dic.Add("SAtleastOnePersons", "至少一人同时开门!");
                m_dic.Add("SAtMostFivePersons", "最多五人同时开门!");
                m_dic.Add("SSelectOpenGroupNoSame", "选择开门组不能相同");
                m_dic.Add("SWaiting", "请稍等，上次命令还没有执行完毕");
                m_dic.Add("SNumberInputError", "不支持全角输入法,请把输入法切换为半角输入");
                m_dic.Add("SFloatInputFormatError", "非法输入，只能输入数字,小数点");
                m_dic.Add("SNumberInputFormatError", "非法输入，只能输入数字");
                m_dic.Add("SFloatInputIsContainsDot", "已经输入小数点");
                m_dic.Add("SFloatInputDotIsFirst", "小数点不能在第一位");
                m_dic.Add("SFloatInputDot", "请输入小数点");
                m_dic.Add("SInputIsOutLen", "输入超出有效长度");
                m_dic.Add("SAddDeviceFailedAndContinus", "是否添加到系统中?");
                m_dic.Add("SFirstSelectGroup", "请选择开门组");
                m_dic.Add("SCheckSDCardFile", "请检查该文件是否为SD卡备份的记录文件");
                m_dic.Add("SWrongFileName", "目标文件名错误");
                m_dic.Add("SRebootDevice", "正在重启设备");
                m_dic.Add("SOperationFirmwareFileFailed", "固件文件被损坏或者无效");
                m_dic.Add("SNoLoadMap", "未添加地图");
                // SDeleteIsUingTZ uses a %s marker rather than {0}. string.Format leaves %s
                // untouched, so the two placeholder styles are not interchangeable.
                m_dic.Add("SDeleteIsUingTZ", "时间段 %s 正在使用中,不能删除");
                // SIsAddNotSameSerialNo ends mid-sentence and SIsNotAllowSameSerialNoDiffDev
                // starts mid-sentence; they form one message only when shown joined, with the baud
                // rate between them.
                m_dic.Add("SIsAddNotSameSerialNo", "已添加过波特率不为");
                m_dic.Add("SIsNotAllowSameSerialNoDiffDev", "的设备！同一个串口下不允许存在多个波特率不同的设备。请重新选择波特率");
                // The 1856*1392 map size limit is again text only; nothing here checks image
                // dimensions.
                m_dic.Add("SMapIsOverWidthOrHeight", "地图超出规定大小，目前只支持最大分辨率为1856*1392的地图，为保证效果，请先把地图进行压缩处理");
                m_dic.Add("SWaitForm_FormClosing", "窗口将在{0}秒后自动关闭");
                m_dic.Add("SpleaseWaiting", "正在处理，请稍候...");
                m_dic.Add("SaveDataFailure", "保存数据失败，请检查数据是否有效或者超出了数据限制长度");
                m_dic.Add("SOnlySeleteOneDevice", "只能选择一个设备！");
                m_dic.Add("SOnlyReadUnregistered", "刷卡时，仅读取设备中未注册的卡！");
                m_dic.Add("SInvalidCard", "无效卡！");
                m_dic.Add("NoUploadData", "没有需要同步的信息");
                m_dic.Add("SetUserInfoAndLevelsetFinish", "从PC同步人员及权限信息到设备完成");
                m_dic.Add("SControlIssueCard", "门禁控制器发卡");
                m_dic.Add("SStopIssueCard", "停止读卡");
                m_dic.Add("SSelectBatchAddPersonnel", "批量添加人员需要选择一个人员作为复制的对象");
                m_dic.Add("SBadgeNumber", "人员编号");
                m_dic.Add("SdeptName", "部门名称");
                m_dic.Add("SSensorDelayLongerThanDoorStatus", "门磁延时需大于锁驱动时长");
                m_dic.Add("SaveShowPageMenuError", "保存分页参数时出错");
                m_dic.Add("SavePageSizeError", "保存分页页面大小失败");
                m_dic.Add("PageNumberIsNotNumber", "页码不为整数");
                m_dic.Add("PageNumberOutOfRange", "页码超出范围");
                m_dic.Add("CheckAndUpdateDB", "检查 & 更新数据库...");
                // These two keys come from the enum member names via ToString, so they are
                // "Type_EN" and "Type_IR". Renaming either member changes the key, and with it
                // which language-node entry it matches.
                m_dic.Add(UserControls.CalendarType.Type_EN.ToString(), "阳历");
                m_dic.Add(UserControls.CalendarType.Type_IR.ToString(), "伊朗历");
                m_dic.Add("SSelectDoor", "请先选择门");

                // The entries from here to InitFailed hold finger-vein reader and enrollment
                // messages; they go through the same merge as every other entry.
                m_dic.Add("NoFingerVeinDevice", "未检测到指纹静脉读取器！");
                m_dic.Add("NoDeviceConn", "没有设备连接！");
                m_dic.Add("OpenDevFailed", "打开设备失败！");
                m_dic.Add("InitDBFailed", "初始化数据库失败！");
                m_dic.Add("AskRemoveRegisterFV", "在注册新模板之前，您是否要删除旧的注册信息？");
                m_dic.Add("RemoveRegister", "删除注册");
                m_dic.Add("CreateNewRegister", "你想要重新创建一个新的登录吗？");
                m_dic.Add("Continue", "继续？");
                // PressFingerTime carries a {0} for the press count; formatted with 2, it asks the
                // user to press the finger for the 2nd time.
                m_dic.Add("PressFingerTime", "请第{0}次按手指");
                m_dic.Add("CancelModification", "你确定取消当前修改吗？");
                m_dic.Add("CancelModify", "取消修改");
                m_dic.Add("NotRepeatAgain", "不要重复手指输入！");
                m_dic.Add("PressSameFiger", "注册时请按同一个手指！");
                m_dic.Add("EnrollMergeFailed", "注册失败，因为合并指纹失败！");
                m_dic.Add("EnrollDBAddExFailed", "注册失败，DBAddEx失败！");
                m_dic.Add("RegisteredSuccess", "注册成功！");
                m_dic.Add("InitFailed", "初始化失败！");



                // A null result from GetRootNode skips the whole merge and leaves the built-in
                // Chinese texts as the final values.
                XmlNode root = initLang.GetRootNode("ShowMsgInfos");
                if (root != null)
                {
                    // Results go into newDic first so that m_dic is not written while the foreach
                    // below is enumerating it; the values are copied back after the loop.
                    Dictionary<string, string> newDic = new Dictionary<string, string>();
                    foreach (KeyValuePair<string, string> tt in m_dic)
                    {
                        // Looks up each id under root. If the node has "Failed" for SIsFail, ss is
                        // "Failed" and replaces the default "失败". If it has nothing usable for
                        // SIsFail, ss is null or empty and the else branch runs.
                        string ss = initLang.GetAddNodeValueByName(tt.Key.ToString(), root, true);
                        // An empty string counts as missing. A language entry therefore cannot
                        // blank a message: an empty value is treated like an absent one, and the
                        // default is kept and passed to SetAddNodeValue.
                        if (!string.IsNullOrEmpty(ss))
                        {
                            newDic.Add(tt.Key, ss);
                        }
                        else
                        {
                            newDic.Add(tt.Key, tt.Value);
                            // Passes the default to SetAddNodeValue for the id that had no usable
                            // text; Save below is called once for all such writes rather than once
                            // per key.
                            initLang.SetAddNodeValue(tt.Key.ToString(), tt.Value, root, false);
                        }
                    }
                    // Save runs once per load, even when every id was found and nothing was passed
                    // to SetAddNodeValue.
                    initLang.Save();
                    foreach (KeyValuePair<string, string> tt in newDic)
                    {
                        // Indexer assignment overwrites existing keys. newDic holds exactly the
                        // keys of m_dic, so this changes values only and leaves the key set and
                        // Count unchanged.
                        m_dic[tt.Key] = tt.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the display text for key, falling back to defalutValue. Lookup order is the
        /// cached table, then the language node, then the default. A null key makes ContainsKey
        /// throw ArgumentNullException.
        /// </summary>
        public static string GetInfo(string key, string defalutValue)
        {
            // Ensures the built-in table and its merge have run before the first lookup; after the
            // first time this returns immediately.
            Load();
            // Built-in ids always resolve here after Load, so defalutValue is ignored for them:
            // GetInfo("SIsFail", "x") returns the merged text, not "x".
            if (m_dic.ContainsKey(key)) return m_dic[key];

            // Reached only for ids outside the built-in list; GetRootNode is called again on each
            // such miss until the key is cached.
            XmlNode root = initLang.GetRootNode("ShowMsgInfos");
            if (root != null)
            {
                string ss = initLang.GetAddNodeValueByName(key, root, true);
                if (!string.IsNullOrEmpty(ss))
                {
                    // Caching ss means later calls for this key return from m_dic without reading
                    // the language node again.
                    m_dic.Add(key, ss);
                    return ss;
                }
                else
                {
                    // For a key found nowhere, the caller's default is cached, passed to
                    // SetAddNodeValue and persisted by Save. Example: GetInfo("Foo", "Bar") with
                    // no entry caches "Bar" and returns it. A later GetInfo("Foo", "Other") also
                    // returns "Bar", because the first default wins.
                    m_dic.Add(key, defalutValue);
                    initLang.SetAddNodeValue(key, defalutValue, root, false);
                    initLang.Save();
                }
            }

            // When root is null nothing is cached, so every call for such a key returns its own
            // defalutValue and repeats the GetRootNode call. This line also serves the path that
            // has just stored the default.
            return defalutValue;
        }

    }

    //皮肤颜色定义
    public class SkinParameters
    {
        //皮肤色
        public static int SkinOption = 0;
        //工具栏背景色
        public static System.Drawing.Color ToolBarBackColor1;
        /// <summary>
        /// Second color of the toolbar pair. Like every Color field in this class, it holds
        /// default(Color), which equals Color.Empty, until assigned; nothing in this class assigns
        /// any of them.
        /// </summary>
        public static System.Drawing.Color ToolBarBackColor2;
        //标题栏背景色
        public static System.Drawing.Color TitlePanelBackColor1;
        /// <summary>
        /// Second color of the title-panel pair; it starts at the same Color.Empty value until
        /// assigned.
        /// </summary>
        public static System.Drawing.Color TitlePanelBackColor2;
        //左侧树形菜单背景色
        public static System.Drawing.Color TreeMenuBackColor;
        //右侧空白面板背景色
        public static System.Drawing.Color MainPanelBackColor;
        //列表控件背景色
        public static System.Drawing.Color GridBackColor;
        //列表控件行背景色
        public static System.Drawing.Color GridRowBackColor;
        //列表控件分割线色
        public static System.Drawing.Color GridLineColor;
        //窗体背景色
        public static System.Drawing.Color FormBackColor;
        //控件前景色
        public static System.Drawing.Color TextColor;
        //左侧菜单栏前景色,右侧列表控件标题栏
        public static System.Drawing.Color Tree_Grid_ForeColor;
        //输入框背景色
        public static System.Drawing.Color EditBoxBackColor;
    }
}
