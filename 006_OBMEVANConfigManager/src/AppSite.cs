/*
 * Keeps one in-memory XML settings document, stored as AppSite.Xml next to the executable, and
 * reads and writes flat name/value entries in it. The document is loaded once, either from that
 * file or, when the file is absent, from a built-in root holding one empty systemName entry.
 * Lookups and updates match a child of the root by its first attribute, ignoring case, and act on
 * its second attribute. Changes stay in memory until Save writes the whole document back to the
 * same path. The database type and a font description are kept as entries of this kind through the
 * same get and set calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;

namespace OBMEVAN.ConfigManager
{
    public class AppSite
    {
        /// <summary>
        /// Shared instance, assigned both by the Instance getter and by every constructor call, so
        /// a later new AppSite() replaces what Instance returns.
        /// </summary>
        private static AppSite _instance;

        public static AppSite Instance
        {
            get
            {
                // Lazy creation without locking; the constructor itself assigns _instance, so this
                // assignment stores the same object again.
                if (_instance == null)
                {
                    _instance = new AppSite();
                }
                return _instance;

            }
        }

        /// <summary>
        /// Null until load runs; the null check in load makes any later call do nothing.
        /// </summary>
        private XmlDocument doc;
        /// <summary>
        /// Full path of the settings file, set by load and reused by Save, so Save writes to
        /// wherever the file was read from.
        /// </summary>
        private string url = "";

        public void load()
        {
            if (doc == null)
            {
                doc = new XmlDocument();
                // The file sits in the executable's folder; for example C:\App\App.exe gives
                // C:\App\AppSite.Xml.
                url = Path.GetDirectoryName(Application.ExecutablePath) + "\\AppSite.Xml";
                if (File.Exists(url))
                {
                    doc.Load(url);
                }
                else
                {
                    // Without a file, the default document exists only in memory and reaches disk
                    // only when Save is called.
                    string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><root>";
                    body += "<add name=\"systemName\" value=\"\"/>";
                    body += "</root>";
                    doc.LoadXml(body);
                }
            }
        }

        public AppSite()
        {
            _instance = this;
            load();
        }


        /// <summary>
        /// 根据根节点名 获取所有节点列表
        /// （二级节点名_三级节点值）
        /// </summary>
        /// <param name="rootName">根节点名</param>
        /// <returns>节点列表</returns>
        public List<string> GetNodeListValueByName(string rootName)
        {
            XmlElement xe = doc.DocumentElement;
            List<string> list = new List<string>();
            if (xe != null)
            {
                XmlNodeList nodeList = xe.ChildNodes;
                if (nodeList != null && nodeList.Count != 0)
                {
                    for (int Ro = 0; Ro < nodeList.Count; Ro++)
                    {
                        // Any child of the root whose element name matches rootName is scanned,
                        // and entries from every match are appended in document order.
                        if (nodeList[Ro] != null && nodeList[Ro].Name.ToLower() == rootName.ToLower())
                        {
                            XmlNodeList ndOpt = xe.ChildNodes[Ro].ChildNodes;
                            for (int iR = 0; iR < ndOpt.Count; iR++)
                            {
                                // Children with no attributes, or with any count other than
                                // exactly two, are skipped.
                                if (ndOpt[iR].Attributes != null && ndOpt[iR].Attributes.Count == 2)
                                {
                                    // The first and second attribute values are joined whatever
                                    // their names; for example <add name="a" value="1"/> gives
                                    // "a_1".
                                    string strParam = ndOpt[iR].Attributes[0].Value + "_" + ndOpt[iR].Attributes[1].Value;
                                    list.Add(strParam);
                                }
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 根据节点名 获取节点数据
        /// </summary>
        /// <param name="nodeName">节点名</param>
        /// <returns>节点值</returns>
        public string GetNodeValueByName(string nodeName)
        {
            XmlElement xe = doc.DocumentElement;
            if (xe != null)
            {
                XmlNodeList nodeList = xe.ChildNodes;
                if (nodeList != null && nodeList.Count != 0)
                {
                    for (int Ro = 0; Ro < nodeList.Count; Ro++)
                    {
                        // Only direct children of the root with exactly two attributes count, the
                        // first attribute is the key whatever its name, and the first match wins.
                        if (nodeList[Ro].Attributes != null && nodeList[Ro].Attributes.Count == 2
                            && nodeList[Ro].Attributes[0].Value.ToLower() == nodeName.ToLower())
                        {
                            return nodeList[Ro].Attributes[1].Value;
                        }
                    }
                }
            }
            // Returned both when nothing matches and when the stored value is itself empty, so
            // callers see the two cases alike.
            return string.Empty;
        }

        public void SetNodeValue(string nodeName, string nodeValue)
        {
            XmlElement xe = doc.DocumentElement;
            if (xe != null)
            {
                XmlNodeList nodeList = xe.ChildNodes;
                bool flag = false;
                if (nodeList != null && nodeList.Count != 0)
                {
                    for (int Ro = 0; Ro < nodeList.Count; Ro++)
                    {
                        // Uses the same matching rule as GetNodeValueByName, so a value written
                        // here is found by that lookup; only the first match is changed.
                        if (nodeList[Ro].Attributes != null && nodeList[Ro].Attributes.Count == 2
                            && nodeList[Ro].Attributes[0].Value.ToLower() == nodeName.ToLower())
                        {
                            nodeList[Ro].Attributes[1].Value = nodeValue;
                            flag = true;
                            break;
                        }
                    }
                }
                // With no match, a new add element with name and value attributes is appended;
                // having exactly two attributes, it fits the lookup rule.
                if (!flag)
                {
                    XmlNode node = doc.CreateNode(XmlNodeType.Element, "add", "");
                    XmlAttribute ra = doc.CreateAttribute("name");
                    ra.Value = nodeName;
                    node.Attributes.Append(ra);

                    ra = doc.CreateAttribute("value");
                    ra.Value = nodeValue;
                    node.Attributes.Append(ra);

                    xe.AppendChild(node);
                }
            }
        }

        public DataType DataType
        {
            get
            {
                string strRet = GetNodeValueByName("data");
                // A missing entry, or any text other than sqlserver in any letter case, reads as
                // Access.
                if (!string.IsNullOrEmpty(strRet) && strRet.ToLower() == "sqlserver")
                {
                    return DataType.SqlServer;
                }
                else
                {
                    return DataType.Access;
                }
            }
            set
            {
                // Values outside these two cases write nothing.
                switch (value)
                {
                    case DataType.Access:
                        SetNodeValue("data", "Access");
                        break;
                    case DataType.SqlServer:
                        SetNodeValue("data", "SqlServer");
                        break;
                }
            }
        }

        public void Save()
        {
            // Other methods change only the in-memory document; this call writes it to the path
            // chosen in load.
            doc.Save(url);
        }


        //STYLE

        public Font GetFont()
        {
            // Starts from the default control font's properties; each stored entry below replaces
            // one of them when its text parses.
            string Font = "";
            string FontName = Control.DefaultFont.Name;
            float FontSize = Control.DefaultFont.Size;
            byte GdiCharSet = Control.DefaultFont.GdiCharSet;
            bool GdiVerticalFont = Control.DefaultFont.GdiVerticalFont;
            Font ret;
            GraphicsUnit Unit = Control.DefaultFont.Unit;
            FontStyle Style = Control.DefaultFont.Style;
            try
            {
                Font = GetNodeValueByName("FontCharSet");
                if (!byte.TryParse(Font, out GdiCharSet))
                {
                    GdiCharSet = Control.DefaultFont.GdiCharSet;
                }
                Font = GetNodeValueByName("FontName");
                if (!string.IsNullOrEmpty(Font))
                {
                    FontName = Font;
                }
                else
                {
                    // With no stored name, Arial with character set 0 is used, which overrides any
                    // FontCharSet read above.
                    FontName = "Arial";
                    GdiCharSet = 0;
                }

                Font = GetNodeValueByName("FontSize");
                if (!float.TryParse(Font, out FontSize))
                {
                    // A missing or unparsable size falls back to 9, not to the default font's
                    // size.
                    FontSize = 9;
                }

                Font = GetNodeValueByName("GdiVerticalFont");
                if (!bool.TryParse(Font, out GdiVerticalFont))
                {
                    GdiVerticalFont = Control.DefaultFont.GdiVerticalFont;
                }

                Font = GetNodeValueByName("FontSizeUnit");
                try
                {
                    // Unit and style are stored as integer enum values; for example a FontStyle of
                    // 3 is Bold|Italic, while empty or nonnumeric text throws and falls back to
                    // the default.
                    Unit = (GraphicsUnit)int.Parse(Font);
                }
                catch (Exception)
                {
                    Unit = Control.DefaultFont.Unit;
                }

                Font = GetNodeValueByName("FontStyle");
                try
                {
                    Style = (FontStyle)int.Parse(Font);
                }
                catch (Exception)
                {
                    Style = Control.DefaultFont.Style;
                }
                ret = new Font(FontName, FontSize, Style, Unit, GdiCharSet, GdiVerticalFont);
            }
            catch (Exception)
            {
                // Any failure building the font, such as a size the Font constructor rejects,
                // returns the default control font as a whole.
                ret = Control.DefaultFont;
            }
            return ret;
        }

        public void SetFont(Font newFont)
        {
            // Writes the six entries GetFont reads, in the text forms it parses back; nothing
            // reaches disk until Save.
            SetNodeValue("FontName", newFont.Name);
            SetNodeValue("FontSize", newFont.Size.ToString());
            SetNodeValue("FontCharSet", newFont.GdiCharSet .ToString());
            SetNodeValue("GdiVerticalFont", newFont.GdiVerticalFont.ToString());
            SetNodeValue("FontSizeUnit", ((int)newFont.Unit).ToString());
            SetNodeValue("FontStyle", ((int)newFont.Style).ToString());
        }

    }
}
