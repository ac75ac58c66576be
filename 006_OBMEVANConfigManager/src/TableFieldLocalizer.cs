/*
 * Looks up localized table and field titles in the FieldTitle section of the language file. In
 * that section each table is an Add element with name and value attributes, and its fields are Add
 * children of that element. When a lookup finds no value, it writes the plain name back as its own
 * title and returns it, so unknown names show as themselves and are added to the section.
 * GetAllFields flattens the section into a four-column DataTable of table and field names with
 * their titles.
 */
using System;
using System.Xml;
using System.Data;

namespace OBMEVAN.ConfigManager
{
    public class TableFieldLocalizer
    {
        /// <summary>
        /// 获取字段对应的本地化名称
        /// </summary>
        /// <param name="TableName">本地化字段对应的表名称</param>
        /// <param name="FieldName">表中对应字段名称</param>
        /// <returns>如果该字段已经初始化,则返回该字段的本地化名称,否则返回原字段名</returns>
        public static string GetFieldTitle(string TableName, string FieldName)
        {
            // The table element is found by comparing its upper-cased name attribute with
            // TableName.ToUpper(), so "userinfo" matches name="UserInfo". The field is then looked
            // up under that element.
            XmlNode tableNode = null;

            XmlNode root = initLang.GetRootNode("FieldTitle");
            string tableValue = initLang.GetAddNodeValueByName(TableName, root, true);
            //先取表头//转换大写以避免某些表明出现大小写不一致导致错误的情况
            tableNode = root.SelectSingleNode("Add[translate(@name, 'abcdefghijklmnopqrstuvwxyz'" + ", 'ABCDEFGHIJKLMNOPQRSTUVWXYZ') = '" + TableName.ToUpper() + "']");
            //再取表属性
            string fieldVlue = initLang.GetAddNodeValueByName(FieldName, tableNode, true);
            if (!string.IsNullOrEmpty(fieldVlue))
            {
                return fieldVlue;
            }
            else
            {
                //回写默认本地化资源
                initLang.SetAddNodeValue(FieldName, FieldName, tableNode, false);
                // Returns the raw field name; this method makes no Save call after the write-back.
                return FieldName;
            }
        }

        /// <summary>
        /// 获取表名对应的本地化名称
        /// </summary>
        /// <param name="TableName">表名称</param>
        /// <returns>如果该表已经初始化,则返回该表的本地化名称,否则返回原字段名</returns>
        public static string GetTableTitle(string TableName)
        {
            // Tables sit directly under FieldTitle, so the name is looked up at that level through
            // initLang, not through the upper-case XPath match used in GetFieldTitle.
            XmlNode root = initLang.GetRootNode("FieldTitle");
            string tableValue = initLang.GetAddNodeValueByName(TableName, root, true);
            if (!string.IsNullOrEmpty(tableValue))
            {
                return tableValue;
            }
            else
            {
                //回写默认本地化资源
                initLang.SetAddNodeValue(TableName, TableName, root, false);
                // As in GetFieldTitle, the default is written but no Save call follows in this
                // method.
                return TableName;
            }
        }

        /// <summary>
        /// 获取本地化表名和字段名称一览 
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllFields()
        {
            string tbName, tbText;
            string fdName, fdText;

            DataRow row;
            DataTable dt = new DataTable();

            dt.Columns.Add("TableName", typeof(string));
            dt.Columns.Add("TableTitle", typeof(string));
            dt.Columns.Add("FieldName", typeof(string));
            dt.Columns.Add("FieldTitle", typeof(string));

            XmlNode root = initLang.GetRootNode("FieldTitle");
            // With no section, or an empty one, the result is an empty table that still has all
            // four columns.
            if (root == null || root.ChildNodes.Count <= 0)
                return dt;

            foreach (XmlNode tblNod in root.ChildNodes)
            {
                // Table elements with no field children or a blank name attribute add no rows.
                if (tblNod == null || tblNod.ChildNodes.Count <= 0)
                    continue;
                if (tblNod.Attributes["name"] == null || tblNod.Attributes["name"].Value == null || ("" == tblNod.Attributes["name"].Value.Trim()))
                    continue;

                tbName = tblNod.Attributes["name"].Value;
                tbText = tblNod.Attributes["value"].Value;

                foreach (XmlNode fldNod in tblNod.ChildNodes)
                {
                    // The Attributes null check passes over child nodes that are not elements,
                    // such as comments or text, whose Attributes is null.
                    if (fldNod.Attributes == null || fldNod.Attributes["name"] == null || fldNod.Attributes["name"].Value == null || ("" == fldNod.Attributes["name"].Value.Trim()))
                        continue;
                    fdName = fldNod.Attributes["name"].Value;
                    fdText = fldNod.Attributes["value"].Value;

                    // Adds one row per field, repeating the table name and title; a table with
                    // three named fields gives three rows.
                    row = dt.NewRow();
                    row["TableName"] = tbName;
                    row["TableTitle"] = tbText;
                    row["FieldName"] = fdName;
                    row["FieldTitle"] = fdText;

                    dt.Rows.Add(row);
                }
            }
            //返回表头数据集
            return dt;
        }
    }
}
