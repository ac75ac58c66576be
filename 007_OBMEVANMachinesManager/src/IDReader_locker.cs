/*
 * Reads a Chinese second-generation ID card through the native Termb.dll and turns the result into
 * an IDCardInfo and an Image. IDReader wraps the DLL calls behind a per-instance lock and a port
 * number: Open or the first ReadIDInfo finds the reader and stores its port, GetSAMId and
 * ReadIDInfo need that port, and Close clears it. ReadIDInfo checks the reader, then reads the
 * card, which makes the DLL write wz.txt and xp.wlt into the application's startup folder. It then
 * loads wz.txt byte-for-byte into the packed IDCardInfo struct and converts xp.wlt to zp.bmp for
 * the photo. Public methods return the DLL's codes or IDReaderError values instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using OBMEVAN.Utils;
using OBMEVAN.MachinesManager.UDisk;
using System.IO;

namespace OBMEVAN.MachinesManager
{
	/// <summary>
	/// IDCard(ID)信息数据结构
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct IDCardInfo
	{
		/// <summary>
		/// ID的姓名
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
		byte[] _Name;

		/// <summary>
		/// 性别
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		byte[] _Gender;

		/// <summary>
		/// 民族代码(见GetMinZuText方法)
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		byte[] _MinZu;

		/// <summary>
		/// 出生日期
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		byte[] _BirthDate;

		/// <summary>
		/// 地址
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 70)]
		byte[] _Address;

		/// <summary>
		/// 身份证号
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
		byte[] _IDNumber;

		/// <summary>
		/// 发证机关
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
		byte[] _PublicBy;

		/// <summary>
		/// 起始有效期
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		byte[] _ValidDateStart;

		/// <summary>
		/// 结束有效期
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		byte[] _ValidDateEnd;

		/// <summary>
		/// 保留
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
		byte[] _Reserved;

		/// <summary>
		/// 姓名
		/// </summary>
		public string Name
		{
			get
			{
				if (this._Name == null)
				{
					return "";
				}
				// 30 bytes decoded as UTF-16 give 15 characters. The array is null when the struct
				// was default-constructed, as ReadIDInfo leaves it when wz.txt cannot be loaded,
				// so every text property returns "" in that case.
				return Encoding.Unicode.GetString(this._Name).Trim();
			}
		}

		/// <summary>
		/// 性别
		/// </summary>
		public string Gender
		{
			get
			{
				if (this._Gender == null)
				{
					return "";
				}
				return Encoding.Unicode.GetString(this._Gender).Trim();
			}
		}

		/// <summary>
		/// 民族(参见IdReader.GetMinZuText方法)
		/// </summary>
		public string MinZu
		{
			get
			{
				if (this._MinZu == null)
				{
					return "";
				}
				// The 4-byte field decodes to two UTF-16 characters, the two-digit code that
				// GetMinZuText uses as its dictionary key.
				return IDReader.GetMinZuText(Encoding.Unicode.GetString(this._MinZu)).Trim();
			}
		}

		/// <summary>
		/// 出生日期
		/// </summary>
		public string BirthDate
		{
			get
			{
				if (this._BirthDate == null)
				{
					return "";
				}
				string dt = Encoding.Unicode.GetString(this._BirthDate);
				if (dt.Length >= 8)
				{
					// The dash at 6 goes in first so index 4 still points into the original
					// digits: "19900115" becomes "199001-15", then "1990-01-15". Shorter text is
					// returned unformatted.
					dt = dt.Insert(6, "-");
					dt = dt.Insert(4, "-");
				}
				return dt;
			}
		}

		/// <summary>
		/// 地址
		/// </summary>
		public string Address
		{
			get
			{
				if (this._Address == null)
				{
					return "";
				}
				return Encoding.Unicode.GetString(this._Address).Trim();
			}
		}

		/// <summary>
		/// 身份证号
		/// </summary>
		public string IDNumber
		{
			get
			{
				if (this._IDNumber == null)
				{
					return "";
				}
				return Encoding.Unicode.GetString(this._IDNumber).Trim();
			}
		}

		/// <summary>
		/// 发证机关
		/// </summary>
		public string PublicBy
		{
			get
			{
				if (this._PublicBy == null)
				{
					return "";
				}
				return Encoding.Unicode.GetString(this._PublicBy).Trim();
			}
		}

		/// <summary>
		/// 起始有效期
		/// </summary>
		public string ValidDateStart
		{
			get
			{
				if (this._ValidDateStart == null)
				{
					// Unlike BirthDate, a missing validity date yields a placeholder date rather
					// than "".
					return "0000-00-00";
				}
				string dt = Encoding.Unicode.GetString(this._ValidDateStart);
				if (dt.Length >= 8)
				{
					dt = dt.Insert(6, "-");
					dt = dt.Insert(4, "-");
				}
				return dt;
			}
		}

		/// <summary>
		/// 终止有效期
		/// </summary>
		public string ValidDateEnd
		{
			get
			{
				if (this._ValidDateEnd == null)
				{
					return "0000-00-00";
				}
				string dt = Encoding.Unicode.GetString(this._ValidDateEnd);
				if (dt.Length >= 8)
				{
					dt = dt.Insert(6, "-");
					dt = dt.Insert(4, "-");
				}
				return dt;
			}
		}
	}

	/// <summary>
	/// ID读取设备
	/// </summary>
	public class IDReader
	{
		#region 非托管dll方法

		/// <summary>
		/// 自动查找端口并初始化
		/// </summary>
		/// <returns>成功则连接使用的端口(1001或2001)，不成功则返回-104</returns>
		[DllImport("Termb.dll", CallingConvention = CallingConvention.StdCall)]
		protected static extern int InitCommExt();

		/// <summary>
		/// 关闭设备.
		/// </summary>
		/// <returns>成功返回1，否则返回0</returns>		
		[DllImport("Termb.dll", CallingConvention = CallingConvention.StdCall)]
		protected static extern int CloseComm();

		/// <summary>
		/// 验证二代证阅读器及SAM模块是否正常工作
		/// </summary>
		/// <returns>正常返回1，否则返回0</returns>
		[DllImport("Termb.dll", CallingConvention = CallingConvention.StdCall)]
		protected static extern int Authenticate();

		/// <summary>
		/// 从已打开的阅读器获取手机识别编码(SAM)
		/// </summary>
		/// <param name="samid">[返回]接受SAM的byte[]，不能少于64字节</param>
		/// <returns>成功返回1，读端口未打开返回-102，读SAM失败或异常返回-100(注:samid参数中存在空byte)</returns>
		[DllImport("Termb.dll", CallingConvention = CallingConvention.StdCall)]
		protected static extern int GetSAMID(byte[] samid);


		/// <summary>
		/// Read_Content(int Active) 的 Active 参数的取值 意义
		/// </summary>		
		/// <param name="Active">
		/// 为0 只读照片（不寻卡不选卡）
		/// 为1 只从Text文件中取出数据（不寻卡不选卡）
		/// 为2 寻卡选卡读取证件信息，文字信息保存在Text文件中，头像照片保存在wlt文件中，城市版(读取解码相应地区头像.wlt + '.bmp')
		/// 为3 寻卡选卡读取证件信息，文字信息保存在Text文件中，头像照片保存在wlt文件中，省份版(读取解码对应省份头像.wlt + '.bmp')
		/// </param>
		[DllImport("Termb.dll", CallingConvention = CallingConvention.StdCall)]
		protected static extern int Read_Content(int Active);

		/// <summary>
		/// 将照片的wlt格式文件转换为bmp格式文件
		/// </summary>
		/// <returns>成功返回1，失败返回下面错误值：
		///		-1   解码错误
		///		-2   wlt文件错误
		///		-3   读wlt文件错误
		///		-4   wlt文件格式错误
		///		-5   未经授权的软件版本</returns>
		[DllImport("Termb.dll", CallingConvention = CallingConvention.StdCall)]
		protected static extern int GetBmpPhoto(string wltFilePath);

		#endregion

		#region 民族代码转换
		/// <summary>
		/// 根据民族代码获取民族名称
		/// </summary>
		/// <param name="MinZuCode">2位民族代码</param>
		/// <returns>民族名称</returns>
		public static string GetMinZuText(string MinZuCode)
		{
			if (MinZuCode == null)
			{
				return "";
			}
			// The table is built on the first call and then reused for every later lookup.
			if (dicMinZuCode_Text == null)
			{
				dicMinZuCode_Text = new Dictionary<string, string>();
				dicMinZuCode_Text.Add("01", "汉");
				dicMinZuCode_Text.Add("02", "蒙古");
				dicMinZuCode_Text.Add("03", "回");
				dicMinZuCode_Text.Add("04", "藏");
				dicMinZuCode_Text.Add("05", "维吾尔");
				dicMinZuCode_Text.Add("06", "苗");
				dicMinZuCode_Text.Add("07", "彝");
				dicMinZuCode_Text.Add("08", "壮");
				dicMinZuCode_Text.Add("09", "布依");
				dicMinZuCode_Text.Add("10", "朝鲜");
				dicMinZuCode_Text.Add("11", "满");
				dicMinZuCode_Text.Add("12", "侗");
				dicMinZuCode_Text.Add("13", "瑶");
				dicMinZuCode_Text.Add("14", "白");
				dicMinZuCode_Text.Add("15", "土家");
				dicMinZuCode_Text.Add("16", "哈尼");
				dicMinZuCode_Text.Add("17", "哈萨克");
				dicMinZuCode_Text.Add("18", "傣");
				dicMinZuCode_Text.Add("19", "黎");
				dicMinZuCode_Text.Add("20", "傈僳");
				dicMinZuCode_Text.Add("21", "佤");
				dicMinZuCode_Text.Add("22", "畲");
				dicMinZuCode_Text.Add("23", "高山");
				dicMinZuCode_Text.Add("24", "拉祜");
				dicMinZuCode_Text.Add("25", "水");
				dicMinZuCode_Text.Add("26", "东乡");
				dicMinZuCode_Text.Add("27", "纳西");
				dicMinZuCode_Text.Add("28", "景颇");
				dicMinZuCode_Text.Add("29", "柯尔克孜");
				dicMinZuCode_Text.Add("30", "土");
				dicMinZuCode_Text.Add("31", "达斡尔");
				dicMinZuCode_Text.Add("32", "仫佬");
				dicMinZuCode_Text.Add("33", "羌");
				dicMinZuCode_Text.Add("34", "布朗");
				dicMinZuCode_Text.Add("35", "撒拉");
				dicMinZuCode_Text.Add("36", "毛南");
				dicMinZuCode_Text.Add("37", "仡佬");
				dicMinZuCode_Text.Add("38", "锡伯");
				dicMinZuCode_Text.Add("39", "阿昌");
				dicMinZuCode_Text.Add("40", "普米");
				dicMinZuCode_Text.Add("41", "塔吉克");
				dicMinZuCode_Text.Add("42", "怒");
				dicMinZuCode_Text.Add("43", "乌孜别克");
				dicMinZuCode_Text.Add("44", "俄罗斯");
				dicMinZuCode_Text.Add("45", "鄂温克");
				dicMinZuCode_Text.Add("46", "德昂");
				dicMinZuCode_Text.Add("47", "保安");
				dicMinZuCode_Text.Add("48", "裕固");
				dicMinZuCode_Text.Add("49", "京");
				dicMinZuCode_Text.Add("50", "塔塔尔");
				dicMinZuCode_Text.Add("51", "独龙");
				dicMinZuCode_Text.Add("52", "鄂伦春");
				dicMinZuCode_Text.Add("53", "赫哲");
				dicMinZuCode_Text.Add("54", "门巴");
				dicMinZuCode_Text.Add("55", "珞巴");
				dicMinZuCode_Text.Add("56", "基诺");
			}
			if (dicMinZuCode_Text.ContainsKey(MinZuCode))
			{
				return dicMinZuCode_Text[MinZuCode];
			}
			else
			{
				// An unmatched code, including one with stray padding characters, is returned with
				// a prefix instead of throwing.
				return "未知民族代号 " + MinZuCode;
			}
		}

		private static Dictionary<string, string> dicMinZuCode_Text;
		#endregion


		#region 对外接口
		/// <summary>
		/// 设备是否连接
		/// </summary>
		public bool IsConnected
		{
			get
			{
				// PortNumber becomes positive only when InitCommExt succeeds, and a successful
				// Close resets it to 0.
				return (this.PortNumber > 0);
			}
		}

		/// <summary>
		/// 获取SAMID
		/// </summary>
		/// <param name="SAMID"></param>
		/// <returns></returns>
		public int GetSAMId(out string SAMID)
		{
			int result = (int)IDReaderError.NotConnected;
			SAMID = "";

			// Waits at most LockTimeOut milliseconds for another call on this instance to finish;
			// otherwise the caller gets Busy without touching the device.
			if (Monitor.TryEnter(this.objLock, this.LockTimeOut))
			{
				try
				{
					byte[] samID;
					if (this.IsConnected)
					{
						// The DLL needs a buffer of at least 64 bytes.
						samID = new byte[64];
						result = IDReader.GetSAMID(samID);
						if (result == 1)
						{
							// NUL bytes are turned into spaces so that Trim can strip the padding
							// after the ID.
							SAMID = System.Text.Encoding.ASCII.GetString(samID).Replace('\0', ' ').Trim();
						}
					}
					else
					{
						result = (int)IDReaderError.NotConnected;
					}
				}
				catch (Exception)
				{
					result = (int)IDReaderError.Unknown;
				}
				finally
				{
					Monitor.Exit(this.objLock);
				}
			}
			else
			{
				result = (int)IDReaderError.Busy;
			}
			return result;
		}

		/// <summary>
		/// 读取ID信息
		/// </summary>
		/// <param name="info">ID数据</param>
		/// <param name="img">照片</param>
		/// <returns>成功返回1，否则返回下列错误值之一
		///		0	未读到卡上数据
		///		-101   端口忙
		///		-102   端口未连接
		///		-103   未找到卡
		///		-104   未找到设备
		///		-100   其它异常</returns>
		public int ReadIDInfo(int ContentId, out IDCardInfo info, out Image img)
		{
			int result = (int)IDReaderError.NotConnected;
			img = null;
			// The out values are set before anything can fail, so an early return still hands back
			// an empty struct whose properties yield "".
			info = new IDCardInfo();

			if (Monitor.TryEnter(this.objLock, this.LockTimeOut))
			{
				try
				{
					if (!this.IsConnected)
					{
						// The result is stored even when it is negative, which leaves IsConnected
						// false and triggers the NoReaderDetected branch.
						result = IDReader.InitCommExt();
						this.PortNumber = result;
						if (!this.IsConnected)
						{
							result = (int)IDReaderError.NoReaderDetected;
							// Returning from inside try still runs the finally block, so the lock
							// is released.
							return result;
						}
					}
					else
					{
						result = this.PortNumber;
					}
					if (result > 0)
					{
						result = IDReader.Authenticate();
						// A failed Authenticate is reported as NoCardDetected.
						if (result <= 0)
						{
							result = (int)IDReaderError.NoCardDetected;
						}
					}
					// ContentId is passed straight to Read_Content; its values are listed above
					// that declaration. Without a card the reader is not read.
					if (result > 0)
					{
						result = IDReader.Read_Content(ContentId);
					}
					// A positive Read_Content result means the DLL has written its output files;
					// that result is what the method returns, whether or not the decoding below
					// succeeds.
					if (result > 0)
					{
						#region 解码基础信息
						byte[] inBuf;
						FileStream fs;
						string path = Application.StartupPath;
						if (!path.EndsWith("\\"))
						{
							path += "\\";
						}
						int photoResult;
						try
						{
							fs = new FileStream(path + "wz.txt", FileMode.Open);
							// The struct is 256 bytes (the ten fields' SizeConst values summed,
							// Pack = 1). A shorter file leaves info default, and any exception is
							// logged without changing the result.
							if (fs.Length >= Marshal.SizeOf(typeof(IDCardInfo)))
							{
								inBuf = new byte[Marshal.SizeOf(typeof(IDCardInfo))];
								fs.Read(inBuf, 0, inBuf.Length);
								info = StructureHelper.Bytes2Struct<IDCardInfo>(inBuf);
							}
							fs.Close();
						}
						catch (Exception ex1)
						{
							LogServer.WriteLog("Exception in IDReader.ReadIDInfo_GetBaseInfo: " + ex1.Message + "\r\n" + path, ex1);
						}
						#endregion

						#region 解码照片信息
						try
						{
							// GetBmpPhoto reads xp.wlt and writes zp.bmp beside it; only a
							// positive return means the bitmap exists.
							photoResult = IDReader.GetBmpPhoto(path + "xp.wlt");
							if (photoResult > 0)
							{
								fs = new FileStream(path + "zp.bmp", FileMode.Open);
								inBuf = new byte[fs.Length];
								fs.Read(inBuf, 0, inBuf.Length);
								fs.Close();
								MemoryStream ms = new MemoryStream(inBuf);
								using (Image tmpImg = Image.FromStream(ms))
								{
									// Image.FromStream needs its stream alive for the image's
									// lifetime, so a Bitmap copy is taken, which lets both tmpImg
									// and the stream be released.
									img = new Bitmap(tmpImg);
								}
								ms.Close();
							}
							else
							{
								// A photo failure is only logged; img stays null and the card text
								// is still returned.
								LogServer.WriteLog("Error in IDReader.ReadIDInfo_ConvertPhoto: " + photoResult.ToString(), true);
							}
						}
						catch (Exception ex2)
						{
							LogServer.WriteLog("Exception in IDReader.ReadIDInfo_GetPhotoInfo: " + ex2.Message + "\r\n" + path, ex2);
						}
						#endregion
					}
				}
				catch (Exception ex)
				{
					// Errors from the DLL calls or the lock-protected logic map to Unknown,
					// overriding any earlier code.
					result = (int)IDReaderError.Unknown;
					LogServer.WriteLog("Exception in IDReader.ReadIDInfo: " + ex.Message, ex);
				}
				finally
				{
					Monitor.Exit(this.objLock);
				}
			}
			else
			{
				result = (int)IDReaderError.Busy;
			}
			return result;
		}

		/// <summary>
		/// 连接ID卡读写器
		/// </summary>
		/// <returns>成功则返回连接端口(1001或2001)，否则返回下面的错误值
		///		-101	端口忙
		///		-104	未找到设备
		///		-100	其它异常</returns>
		public int Open()
		{
			int result;

			if (Monitor.TryEnter(this.objLock, this.LockTimeOut))
			{
				try
				{
					if (!this.IsConnected)
					{
						result = IDReader.InitCommExt();
						// On failure PortNumber stays 0 and the negative code from InitCommExt is
						// returned as is.
						if (result > 0)
						{
							this.PortNumber = result;
						}
					}
					else
					{
						result = this.PortNumber;
					}
				}
				catch (Exception)
				{
					result = (int)IDReaderError.Unknown;
				}
				finally
				{
					Monitor.Exit(this.objLock);
				}
			}
			else
			{
				result = (int)IDReaderError.Busy;
			}

			return result;
		}

		/// <summary>
		/// 关闭端口
		/// </summary>
		/// <returns>成功则返回1，端口忙返回-101，否则返回0</returns>
		public int Close()
		{
			int result;

			if (Monitor.TryEnter(this.objLock, this.LockTimeOut))
			{
				// Starting at 1 makes closing an already closed reader count as success;
				// exceptions from CloseComm are swallowed and leave the result unchanged.
				result = 1;
				try
				{
					if (this.IsConnected)
					{
						result = IDReader.CloseComm();
						if (result > 0)
						{
							// The port is forgotten only when the DLL confirms the close, so a
							// failed close keeps IsConnected true.
							this.PortNumber = 0;
						}
					}
				}
				catch (Exception)
				{
				}
				finally
				{
					Monitor.Exit(this.objLock);
				}
			}
			else
			{
				result = (int)IDReaderError.Busy;
			}

			return result;
		}
		#endregion

		#region 成员变量
		/// <summary>
		///  用于加线程线程锁的类
		/// </summary>
		private object objLock = new object();

		/// <summary>
		/// Milliseconds that each public method waits for objLock before returning Busy.
		/// </summary>
		private readonly int LockTimeOut = 1000;

		/// <summary>
		/// 连接端口(1001-USB或2001-COM),0为未连接
		/// </summary>
		private int PortNumber;
		#endregion

		#region 类构造函数/析构函数
		/// <summary>
		/// 关闭程序时关闭端口
		/// </summary>
		~IDReader()
		{
			// Runs on the garbage collector's finalizer thread and goes through the same locked
			// Close, so an open port is released through CloseComm.
			this.Close();
		}
		#endregion
		#region 自定义枚举
		/// <summary>
		/// 方法返回值类型 
		/// </summary>
		public enum IDReaderError
		{
			/// <summary>
			/// The values match the DLL's documented return codes, so a method result can be
			/// compared with these members directly.
			/// </summary>
			FailedOrReadCardError		= 0,
			DecodePhotoError			= -1,
			WLTFileExtError				= -2,
			OpenWLTFileError			= -3,
			WLTFileFormatError			= -4,
			UnAuthorizedSoftware		= -5,
			InvalidParameter			= -11,
			Unknown						= -100,
			Busy						= -101,
			NotConnected				= -102,
			NoCardDetected				= -103,
			NoReaderDetected			= -104,		
		}
		#endregion
	}


}
