/*
 * Defines the binary record layouts of files exchanged on a USB disk. The structs use sequential
 * layout with Pack = 1, so Marshal maps them byte for byte onto file contents with no padding, and
 * each fixed ByValArray or ByValTStr size fixes the record length. ByValTStr fields keep one byte
 * for the terminating null, so a field of size 8 holds at most 7 characters. Template10 is
 * variable length, so it is parsed and written by hand instead: BitConverter reads in the
 * machine's byte order and BinaryWriter writes little-endian.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace OBMEVAN.Data.Model.StdUDiskModel
{
    /// <summary>
    /// U盘面部模板记录 (ssrface.dat), 2576 字节
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FaceTemp
    {
        /// <summary>
        /// Header fields take 2+2+1+1+2+4+4 = 16 bytes; with the 2560 face bytes that gives 2576.
        /// </summary>
        public ushort Size;
        public ushort PIN;
        public byte FaceID;
        public byte Valid;
        public ushort Reserve;
        public uint ActiveTime;
        public uint VfCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2560)]
        public byte[] Face;
    }

    /// <summary>
    /// U盘指静脉模板记录 (veintemplate)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FingerVein
    {
        /// <summary>
        /// Layout totals 4+24+1+1+2+4+1024 = 1060 bytes per record.
        /// </summary>
        public uint UserID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] PIN2;
        public byte FingerID;
        public byte Valid;
        public ushort Size;
        public int fvIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] Template;
    }

    /// <summary>
    /// 彩屏设备的U盘用户记录 (user.dat)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct User_TFT
    {
        /// <summary>
        /// Layout totals 2+1+8+24+4+1+8+24 = 72 bytes per record.
        /// </summary>
        public ushort PIN;
        public byte Privilege;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string Password;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string Name;
        public uint CardNo;
        public byte Group;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public ushort[] TimeZones;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string PIN2;
    }

    /// <summary>
    /// 黑白屏设备的U盘用户记录 (user.dat); TimeZones 按位保存三个时间段
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct UserBW
    {
        /// <summary>
        /// Layout totals 2+1+5+8+4+1+2+4 = 27 bytes, so Password keeps at most 4 characters and
        /// Name at most 7.
        /// </summary>
        public ushort PIN;
        public byte Privilege;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public string Password;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string Name;
        public uint CardNo;
        public byte Group;
        public ushort TimeZones;
        public uint PIN2;
    }

    /// <summary>
    /// U盘 9.0 指纹模板记录 (template.dat); Size 为模板的有效长度
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Template9
    {
        /// <summary>
        /// Layout totals 2+2+1+1+602 = 608 bytes, whatever Size says.
        /// </summary>
        public ushort Size;
        public ushort PIN;
        public byte FingerID;
        public byte Valid;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 602)]
        public byte[] Template;
    }

    /// <summary>
    /// U盘 10.0 指纹模板记录 (template.fp10.1), 变长: 记录长度(u16), PIN(u16), FingerID, Valid, 模板
    /// </summary>
    public class Template10
    {
        /// <summary>
        /// Covers the length (2), PIN (2), FingerID (1) and Valid (1) bytes that precede the
        /// template.
        /// </summary>
        private const int HeaderSize = 6;

        public ushort PIN { get; set; }
        public byte FingerID { get; set; }
        public byte Valid { get; set; }
        public byte[] Template { get; set; }

        /// <summary>
        /// 整条记录的长度
        /// </summary>
        public int Size
        {
            // For example, a 1000-byte template gives 1006, and a null template gives 6.
            get { return HeaderSize + (Template == null ? 0 : Template.Length); }
        }

        public Template10()
        {
        }

        public Template10(byte[] record)
        {
            PIN = BitConverter.ToUInt16(record, 2);
            FingerID = record[4];
            Valid = record[5];
            // The template length is the record's own length field minus 6, so record must hold at
            // least that many bytes.
            Template = new byte[BitConverter.ToUInt16(record, 0) - HeaderSize];
            Array.Copy(record, HeaderSize, Template, 0, Template.Length);
        }

        public byte[] ToByteArray()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            // The cast keeps only the low 16 bits, so a template longer than 65529 bytes does not
            // fit in the length field.
            writer.Write((ushort)Size);
            writer.Write(PIN);
            writer.Write(FingerID);
            writer.Write(Valid);
            // With a null template, only the 6-byte header is written, and its length field reads
            // 6.
            if (Template != null)
            {
                writer.Write(Template);
            }
            return stream.ToArray();
        }
    }
}
