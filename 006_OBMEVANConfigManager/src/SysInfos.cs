/*
 * Holds the logged-in session as static state: the current AuthUser, area and department id
 * strings, admin ids, the user's permission string and a shared default font. Permissions are
 * seven fixed keys, and each key's place in a lazily built list gives it a position. GetPermission
 * reads the single digit at that position of UserPermission as the access level. PermissionList
 * builds the key list, the key-to-index map and the localized display names together, so the map
 * stays empty until that getter has run once. The username admin, or a set user with an empty
 * permission string, gets level 3.
 */
using System.Collections.Generic;
using DevExpress.XtraEditors;
using System.Xml;
using System.Drawing;
using OBMEVAN.Data.Model;

namespace OBMEVAN.ConfigManager
{
    /// <summary>
    /// 软件系统信息
    /// </summary>
    public class SysInfos
    {
        public const int add = 1; // 添加
        public const int delete = 2; // 删除 
        public const int modify = 3; // 修改 
        public const int systemManager = 5;


        private static string m_areas = string.Empty;
        private static string m_depts = string.Empty;//数据库中存储的部门ID值
        private static AuthUser m_sysUser = new AuthUser(); //系统用户信息
        /// <summary>
        /// Internal permission keys in fixed order; a key's position is the character index read
        /// from UserPermission.
        /// </summary>
        private static List<string> m_permissionList = new List<string>();
        /// <summary>
        /// Display names, kept parallel to m_permissionList by index.
        /// </summary>
        private static List<string> m_permissionShowList = new List<string>();
        /// <summary>
        /// Maps each key to its index; it is filled only by the PermissionList getter.
        /// </summary>
        private static Dictionary<string, int> m_permissionDic = new Dictionary<string, int>();
        private static Font SysDefaultFont; //系统默认字体

        public static readonly string Personnel = "personnel";
        public static readonly string Device = "device";
        public static readonly string AccessLevel = "accessLevel";
        public static readonly string Monitoring = "monitoring";
        public static readonly string Report = "report";
        public static readonly string SysUser = "sysUser";
        public static readonly string SysSet = "sysSet";

        /// <summary>
        /// 右下角是否显示厂商标志
        /// </summary>
        public static bool IsZkTitle = true;



        /// <summary>
        /// 系统用户信息
        /// </summary>
        public static AuthUser SysUserInfo
        {
            get
            {
                return m_sysUser;
            }
            set
            {
                m_sysUser = value;
            }
        }

        /// <summary>
        /// 数据库中存储的业务ID编号值
        /// </summary>
        public static string Areas
        {
            get
            {
                return m_areas;
            }
            set
            {
                m_areas = value;
            }
        }

        /// <summary>
        /// 数据库中存储的部门ID编号值
        /// </summary>
        public static string Depts
        {
            get
            {
                return m_depts;
            }
            set
            {
                m_depts = value;
            }
        }

        /// <summary>
        /// 超级管理员登录时,该用户在认证用户表Auth_User的主键用户ID
        /// </summary>
        public static int AdminID { get; set; }

        /// <summary>
        ///  超级管理员登录时,该用户所属权限角色在权限角色表Sys_Role的主键角色ID
        /// </summary>
        public static int AdminRoleID { get; set; }

        /// <summary>
        /// 当前用户权限存储的字段
        /// </summary>
        public static string UserPermission { get; set; }

        /// <summary>
        /// 权限列表
        /// </summary>
        public static List<string> PermissionList
        {
            // Built on the first read: the keys, their default Chinese names in the same order and
            // the index map are filled together. Names come from the PermissionList section of the
            // language file when that section exists; missing names are written back and the file
            // is saved. With no section the defaults are used and nothing is written. The getter
            // returns display names, not keys.
            get
            {
                if (m_permissionList.Count == 0)
                {
                    List<string> temp = new List<string>();
                    m_permissionList.Add(Personnel);
                    m_permissionList.Add(Device);
                    m_permissionList.Add(AccessLevel);
                    m_permissionList.Add(Monitoring);
                    m_permissionList.Add(Report);
                    m_permissionList.Add(SysUser);
                    m_permissionList.Add(SysSet);
                    temp.Add("人员");
                    temp.Add("设备");
                    temp.Add("门禁权限");
                    temp.Add("实时监控");
                    temp.Add("报表");
                    temp.Add("系统用户");
                    temp.Add("系统设置");

                    XmlNode root = initLang.GetRootNode("PermissionList");
                    if (root != null)
                    {
                        for (int i = 0; i < m_permissionList.Count; i++)
                        {
                            m_permissionDic.Add(m_permissionList[i], i);
                            string temp2 = initLang.GetAddNodeValueByName(m_permissionList[i], root, true);
                            if (string.IsNullOrEmpty(temp2))
                            {
                                temp2 = temp[i];
                                initLang.SetAddNodeValue(m_permissionList[i].ToString(), temp2, root, false);
                            }
                            m_permissionShowList.Add(temp2);
                        }
                        initLang.Save();
                    }
                    else
                    {
                        for (int i = 0; i < m_permissionList.Count; i++)
                        {
                            m_permissionDic.Add(m_permissionList[i], i);
                            m_permissionShowList.Add(temp[i]);
                        }
                    }
                }
                return m_permissionShowList;
            }

        }

        /// <summary>
        /// 权限是否可以显示
        /// </summary>
        /// <param name="permissionName"></param>
        /// <returns></returns>
        public static bool IsOwerShowPermission(string permissionName)
        {
            // True for any level of 1 or more.
            if (SysInfos.GetPermission(permissionName) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 权限是否可以控制，包括查看 
        /// </summary>
        /// <returns></returns>
        public static bool IsOwerControlPermission(string permissionName)
        {
            // True only for level 2 or more; the level 3 given to admin passes both checks.
            if (SysInfos.GetPermission(permissionName) > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取权限信息
        /// </summary>
        /// <param name="permissionName"></param>
        /// <returns></returns>
        public static int GetPermission(string permissionName)
        {
            // The level comes from UserPermission, one digit per key in PermissionList order. For
            // example, with "2103000" the key device has index 1 and gives 1, so
            // IsOwerShowPermission is true and IsOwerControlPermission is false. A null
            // SysUserInfo, an unknown name or a string too short for the index gives 0. A
            // non-digit at that position makes int.Parse throw.
            if (SysInfos.SysUserInfo != null)
            {
                if (SysInfos.SysUserInfo.username == "admin")
                {
                    return 3;
                }
                if (!string.IsNullOrEmpty(SysInfos.UserPermission))
                {
                    // Reading PermissionList here is what builds m_permissionDic on first use;
                    // without this read, the lookup would find no key.
                    if (SysInfos.PermissionList.Count > 0 && m_permissionDic.ContainsKey(permissionName))
                    {
                        int index = m_permissionDic[permissionName];
                        if (SysInfos.UserPermission.Length > index)
                        {
                            return int.Parse(SysInfos.UserPermission.Substring(index, 1));
                        }
                    }
                }
                else
                {
                    return 3;
                }
            }
            return 0;
        }


        /// <summary>
        /// 系统默认字体
        /// </summary>
        public static Font DefaultFont
        {
            get
            {
                // Created on the first read as Arial 9; assigning null makes the next read create
                // it again.
                if (SysDefaultFont == null)
                {
                    SysDefaultFont = new Font("Arial", 9);
                }
                return SysDefaultFont;
            }
            set
            {
                SysDefaultFont = value;
            }
        }

    }

}
