// Stand-in for System.IO.DriveInfo where USB disks are concerned: this machine has no removable
// drives. It reports the real drives, and, as removable drives, the folders that the environment
// variable OBMEVAN_REMOVABLE_DRIVES names (separated by the path separator), so a run or a test
// provides a USB disk as a folder. Compiled into OBMEVAN.dll, it shadows mscorlib's DriveInfo
// there (warning CS0436); only the members the program calls.
using System.Collections.Generic;
using System.Reflection;

namespace System.IO
{
    public sealed class DriveInfo
    {
        public const string RemovableDrivesVariable = "OBMEVAN_REMOVABLE_DRIVES";

        private DriveInfo(string name, DriveType driveType)
        {
            Name = name;
            DriveType = driveType;
        }

        public string Name { get; private set; }

        public DriveType DriveType { get; private set; }

        public DirectoryInfo RootDirectory
        {
            get { return new DirectoryInfo(Name); }
        }

        public static DriveInfo[] GetDrives()
        {
            List<DriveInfo> drives = new List<DriveInfo>();
            Type real = typeof(object).Assembly.GetType("System.IO.DriveInfo");
            foreach (object drive in (Array)real.GetMethod("GetDrives").Invoke(null, null))
            {
                drives.Add(new DriveInfo((string)real.GetProperty("Name").GetValue(drive, null), (DriveType)real.GetProperty("DriveType").GetValue(drive, null)));
            }
            string folders = Environment.GetEnvironmentVariable(RemovableDrivesVariable);
            foreach (string folder in (folders ?? "").Split(new[] { Path.PathSeparator }, StringSplitOptions.RemoveEmptyEntries))
            {
                drives.Add(new DriveInfo(folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, DriveType.Removable));
            }
            return drives.ToArray();
        }
    }
}
