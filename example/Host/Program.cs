using System;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using OBMEVAN.ConfigManager;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.OleDbDAL;
using OBMEVAN.Framework;
using OBMEVAN.MachinesManager;

namespace OBMEVAN.Host
{
    /// <summary>
    /// The host: holds the services and the connection string that the plug-ins use.
    /// </summary>
    public class HostApplication : ServiceContainer, IApplication
    {
        private string connectionString;

        public event EventHandler ConnectionStringCahengedEvent;

        public string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                ConnectionStringCahengedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public Type[] Services { get; private set; } = new Type[0];

        public override void AddService(Type serviceType, object serviceInstance, bool promote)
        {
            base.AddService(serviceType, serviceInstance, promote);
            Services = Services.Concat(new[] { serviceType }).ToArray();
        }

        public override void RemoveService(Type serviceType, bool promote)
        {
            base.RemoveService(serviceType, promote);
            Services = Services.Where(t => t != serviceType).ToArray();
        }
    }

    public static class Program
    {
        /// <summary>
        /// Starts the program's data layer: the Access database beside the program (created from
        /// the schema when missing), the data access plug-in, and, when AppSite's data setting is
        /// SqlServer, the SQL Server access-monitor log; then the device plug-in, for door
        /// controllers or, when standalone is set, for standalone terminals.
        /// </summary>
        public static HostApplication Start(bool standalone = false)
        {
            var app = new HostApplication { ConnectionString = DbHelperOleDb.connectionString };
            string dbFile = "", password = "";
            DbHelperOleDb.GetDatabaseAddress(app.ConnectionString, ref dbFile, ref password);
            if (!File.Exists(dbFile.Trim()))
            {
                CreateDatabase(sql => DbHelperOleDb.ExecuteSql(sql));
            }

            new OleDalPlug { Application = app }.Load();

            if (AppSite.Instance.DataType == DataType.SqlServer)
            {
                if (DbHelperSQL.GetSingle("select count(1) from acc_monitor_log") == null)
                {
                    CreateDatabase(sql => DbHelperSQL.ExecuteSql(sql));
                }
                app.RemoveService(typeof(Data.IDAL.IAccMonitorLog));
                app.AddService(typeof(Data.IDAL.IAccMonitorLog), new Data.SqlDbDAL.AccMonitorLogDal());
            }

            new MachinesManagerPlug(standalone ? Data.Model.SDKType.StandaloneSDK : Data.Model.SDKType.ZKSDK) { Application = app }.Load();
            return app;
        }

        /// <summary>Runs the schema's statements one by one.</summary>
        public static void CreateDatabase(Func<string, int> execute)
        {
            using (Stream schema = typeof(DbHelperOleDb).Assembly.GetManifestResourceStream("OBMEVAN.Data.DBUtility.Schema.sql"))
            using (var reader = new StreamReader(schema))
            {
                foreach (string line in reader.ReadToEnd().Split('\n'))
                {
                    if (line.StartsWith("CREATE"))
                    {
                        execute(line.Trim().TrimEnd(';'));
                    }
                }
            }
        }

        /// <summary>--standalone: the device plug-in serves standalone terminals.</summary>
        public static void Main(string[] args)
        {
            HostApplication app = Start(args.Contains("--standalone"));
            Console.WriteLine("Database: " + app.ConnectionString);
            foreach (Type service in app.Services)
            {
                Console.WriteLine(service.FullName + " -> " + app.GetService(service).GetType().FullName);
            }
        }
    }
}
