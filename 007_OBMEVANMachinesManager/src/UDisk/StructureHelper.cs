/*
 * Converts between structs and their unmanaged byte layout with Marshal, one struct or a list at a
 * time, and between strings and text made of binary digits. Struct2Bytes pads fixed-size array
 * fields before marshalling, the list overloads lay structs end to end at multiples of
 * Marshal.SizeOf, and Bytes2Struct reads one struct from the start of a byte array. StrToByte and
 * ByteToStr form a pair over UTF-16 little-endian bytes, eight digits per byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace OBMEVAN.MachinesManager.UDisk
{
    public class StructureHelper
    {
        // Structure To byte[]
        public static byte[] Struct2Bytes<T>(T struc)
        {
            // Marshalled size of T, so the output holds exactly one struct.
            int size = Marshal.SizeOf(typeof(T));
            return Struct2Bytes<T>(struc, size);
        }
        // Structure To byte[]
        public static byte[] Struct2Bytes<T>(T struc, int Size)
        {
            int size = Size;
            // The buffer is at least the marshalled size, so StructureToPtr never writes past it
            // even when Size is smaller; only the first Size bytes are copied out.
            IntPtr buffer = Marshal.AllocHGlobal(Math.Max(size, Marshal.SizeOf(typeof(T))));
            // An embedded array holds its values and then zeros up to its declared length.
            object boxed = struc;
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                MarshalAsAttribute marshalAs = (MarshalAsAttribute)Attribute.GetCustomAttribute(field, typeof(MarshalAsAttribute));
                Array array = field.GetValue(boxed) as Array;
                // StructureToPtr requires a ByValArray field to reach SizeConst elements, so a
                // shorter or null one is replaced: with SizeConst 8 and a 3-element array, a new
                // 8-element array receives the 3 values at its start.
                if (marshalAs != null && marshalAs.Value == UnmanagedType.ByValArray && (array == null || array.Length < marshalAs.SizeConst))
                {
                    Array full = Array.CreateInstance(field.FieldType.GetElementType(), marshalAs.SizeConst);
                    if (array != null)
                    {
                        Array.Copy(array, full, array.Length);
                    }
                    field.SetValue(boxed, full);
                }
            }
            Marshal.StructureToPtr(boxed, buffer, false);
            byte[] bytes = new byte[size];
            Marshal.Copy(buffer, bytes, 0, size);
            Marshal.FreeHGlobal(buffer);
            return bytes;
        }
        // Structures To Bytes
        public static byte[] Struct2Bytes<T>(List<T> lstStruc)
        {
            int size = Marshal.SizeOf(typeof(T));
            // Each struct is written at offset i * size; for three 16-byte structs the output is
            // 48 bytes with records at 0, 16 and 32.
            byte[] data, retBytes = new byte[lstStruc.Count * size];
            for (int i = 0; i < lstStruc.Count; i++)
            {
                data = Struct2Bytes<T>(lstStruc[i]);
                Array.Copy(data, 0, retBytes, i * size, data.Length);
            }
            return retBytes;
        }
        // Bytes To Structure
        public static T Bytes2Struct<T>(byte[] datas)
        {
            int size = Marshal.SizeOf(typeof(T));
            // Too-short input gives default(T) instead of throwing; bytes beyond the struct size
            // are ignored.
            if (size > datas.Length)
            {
                return default(T);
            }

            IntPtr structPtr = Marshal.AllocHGlobal(size);
            Marshal.Copy(datas, 0, structPtr, size);
            object obj = Marshal.PtrToStructure(structPtr, typeof(T));
            Marshal.FreeHGlobal(structPtr);
            return (T)obj;
        }
        // Bytes To List-Structure
        public static List<T> Bytes2StructList<T>(byte[] datas)
        {
            int sz = Marshal.SizeOf(typeof(T));
            // Integer division drops a trailing partial record: 100 bytes with a 24-byte struct
            // give 4 items and the last 4 bytes are ignored.
            int num = datas.Length / sz;
            List<T> listStruc = new List<T>();
            for (int i = 0; i < num; i++)
            {
                byte[] temp = new byte[sz];
                Array.Copy(datas, i * sz, temp, 0, sz);
                T model = Bytes2Struct<T>(temp);
                listStruc.Add(model);
            }
            return listStruc;
        }

        public static string ByteToStr(string s)
        {
            //使用捕获组
            CaptureCollection captures = Regex.Match(s, @"([01]{8})+").Groups[1].Captures;
            byte[] buff = new byte[captures.Count];
            for (int j = 0; j < captures.Count; j++) buff[j] = Convert.ToByte(captures[j].Value, 2);
            return Encoding.Unicode.GetString(buff, 0, buff.Length);
        }
        public static string ByteToString(byte[] inputBytes)
        {
            // Each byte becomes exactly eight binary digits, so byte 5 gives 00000101 and the
            // output is eight times the input length.
            StringBuilder sb = new StringBuilder(inputBytes.Length * 8);
            foreach (byte b in inputBytes)
            {
                //  不足8位补0
                sb.Append(Convert.ToString(b, 2).PadLeft(8, '0'));
            }
            return sb.ToString();
        }

        public static string StrToByte(string s)
        {
            // Encoding.Unicode yields two little-endian bytes per UTF-16 unit, so each character
            // becomes 16 digits; ByteToStr reverses this.
            byte[] inputBytes = Encoding.Unicode.GetBytes(s);
            StringBuilder sb = new StringBuilder(inputBytes.Length * 8);
            foreach (byte b in inputBytes)
            {
                //  不足8位补0
                sb.Append(Convert.ToString(b, 2).PadLeft(8, '0'));
            }
            return sb.ToString();
        }
    }
}
