// Replacement for the Microsoft Access (Jet) and SQL Server database engines, which cannot be had
// under Mono on Linux: the OleDb, SqlClient and ADODB stand-ins beside this file hand every
// statement on to SQLite through Mono.Data.Sqlite. The database file is the connection string's
// Data Source (Access) or a file named after its Initial Catalog beside the program (SQL Server).
// Only what SQLite does not take is rewritten: TOP, #date#, & between strings and positional
// parameters (Access); TOP, truncate table, select ... into and the if exists ... else of the
// program's temporary table (T-SQL).
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Mono.Data.Sqlite;

namespace OBMEVAN.Stubs.Data
{
    internal enum SqlDialect { Access, TSql }

    internal static class SqliteEngine
    {
        static SqliteEngine()
        {
            SqliteFunction.RegisterFunction(typeof(ValFunction));
        }

        /// <summary>Access' val(): the number at the start of a text, or 0.</summary>
        [SqliteFunction(Name = "val", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class ValFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                Match m = Regex.Match(Convert.ToString(args[0], CultureInfo.InvariantCulture) ?? "", @"^\s*[-+]?\d*\.?\d+");
                return m.Success ? double.Parse(m.Value, CultureInfo.InvariantCulture) : 0d;
            }
        }

        public static Dictionary<string, string> ParseConnectionString(string connectionString)
        {
            var items = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string part in (connectionString ?? "").Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0)
                {
                    items[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim().Trim('\'', '"');
                }
            }
            return items;
        }

        /// <summary>The SQLite file a connection string names, and whether it speaks T-SQL.</summary>
        public static string DatabaseFile(string connectionString, out SqlDialect dialect)
        {
            var items = ParseConnectionString(connectionString);
            string catalog;
            if (items.TryGetValue("Initial Catalog", out catalog) || items.TryGetValue("Database", out catalog))
            {
                dialect = SqlDialect.TSql;
                return Path.Combine(Application.StartupPath, catalog + ".db");
            }
            string file;
            if (!items.TryGetValue("Data Source", out file) || file.Length == 0)
            {
                throw new ArgumentException("The connection string names no database file.");
            }
            dialect = SqlDialect.Access;
            return file.Replace('\\', Path.DirectorySeparatorChar);
        }

        public static SqliteConnection Open(string connectionString, out SqlDialect dialect)
        {
            string file = DatabaseFile(connectionString, out dialect);
            var connection = new SqliteConnection("Data Source=" + file + ";Version=3;");
            connection.Open();
            return connection;
        }

        public static bool TableExists(SqliteConnection connection, string table)
        {
            using (var cmd = new SqliteCommand("select count(*) from sqlite_master where type='table' and name=@n collate nocase", connection))
            {
                cmd.Parameters.AddWithValue("@n", table);
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        /// <summary>
        /// Builds the SQLite command for a statement. Access binds its parameters by position: each
        /// @name or ? in the text takes the next parameter, whatever its name.
        /// </summary>
        public static SqliteCommand Prepare(SqliteConnection connection, SqliteTransaction transaction, string sql, SqlDialect dialect, IList<DbParameter> parameters)
        {
            sql = Rewrite(sql, dialect, connection);
            var cmd = new SqliteCommand(connection) { Transaction = transaction };
            if (dialect == SqlDialect.Access)
            {
                int count = 0;
                sql = OutsideLiterals(sql, part => Regex.Replace(part, @"@\w+|\?", m => { count++; return "?"; }));
                if (count > parameters.Count)
                {
                    throw new InvalidOperationException("No value given for one or more required parameters.");
                }
                for (int i = 0; i < count; i++)
                {
                    cmd.Parameters.Add(new SqliteParameter { Value = ToSqlite(parameters[i].Value) });
                }
            }
            else
            {
                foreach (DbParameter p in parameters)
                {
                    cmd.Parameters.Add(new SqliteParameter(p.ParameterName, ToSqlite(p.Value)));
                }
            }
            cmd.CommandText = sql;
            return cmd;
        }

        public static object ToSqlite(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            if (value is Enum)
            {
                return Convert.ToInt32(value);
            }
            return value;
        }

        /// <summary>Applies f to the parts of a statement that are outside quoted literals.</summary>
        public static string OutsideLiterals(string sql, Func<string, string> f)
        {
            var sb = new StringBuilder();
            int start = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                if (sql[i] == '\'')
                {
                    sb.Append(f(sql.Substring(start, i - start)));
                    int end = i + 1;
                    while (end < sql.Length && !(sql[end] == '\'' && (end + 1 >= sql.Length || sql[end + 1] != '\'')))
                    {
                        end += sql[end] == '\'' ? 2 : 1;
                    }
                    sb.Append(sql, i, Math.Min(end + 1, sql.Length) - i);
                    i = end;
                    start = end + 1;
                }
            }
            if (start < sql.Length)
            {
                sb.Append(f(sql.Substring(start)));
            }
            return sb.ToString();
        }

        public static string Rewrite(string sql, SqlDialect dialect, SqliteConnection connection)
        {
            if (dialect == SqlDialect.Access)
            {
                // #2024-1-5 00:00:00# is a date literal; SQLite keeps dates as yyyy-MM-dd HH:mm:ss text.
                sql = Regex.Replace(sql, @"#([^#']+)#", m => "'" + DateTime.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss") + "'");
                sql = OutsideLiterals(sql, part => part.Replace("&", "||"));
            }
            else
            {
                Match ifExists = Regex.Match(sql, @"^\s*if\s+exists\s*\(\s*select\s+\*\s+from\s+syscolumns\s+where\s+id\s*=\s*object_id\('(\w+)'\)\s*\)\s*(.*?)\s+else\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (ifExists.Success)
                {
                    sql = TableExists(connection, ifExists.Groups[1].Value) ? ifExists.Groups[2].Value : ifExists.Groups[3].Value;
                }
                sql = Regex.Replace(sql, @"^\s*truncate\s+table\s+", "delete from ", RegexOptions.IgnoreCase);
                sql = Regex.Replace(sql, @"^\s*select\s+(.*?)\s+into\s+(\w+)\s+from\s+", "create table $2 as select $1 from ", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            return RewriteTop(sql);
        }

        /// <summary>select [distinct] top n ... becomes select [distinct] ... limit n, in each bracket level.</summary>
        private static string RewriteTop(string sql)
        {
            var top = new Regex(@"\bselect\s+(distinct\s+)?top\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (!top.IsMatch(sql))
            {
                return sql;
            }
            var sb = new StringBuilder();
            var limits = new Stack<List<string>>();
            limits.Push(new List<string>());
            string text = OutsideLiterals(sql, part => part.Replace("(", "\u0001(").Replace(")", ")\u0002"));
            foreach (string piece in Regex.Split(text, "(\u0001\\(|\\)\u0002)"))
            {
                if (piece == "\u0001(")
                {
                    sb.Append('(');
                    limits.Push(new List<string>());
                }
                else if (piece == ")\u0002")
                {
                    foreach (string n in limits.Pop())
                    {
                        sb.Append(" limit ").Append(n);
                    }
                    sb.Append(')');
                }
                else
                {
                    List<string> level = limits.Peek();
                    sb.Append(top.Replace(piece, m => { level.Add(m.Groups[2].Value); return "select " + m.Groups[1].Value; }));
                }
            }
            foreach (string n in limits.Pop())
            {
                sb.Append(" limit ").Append(n);
            }
            return sb.ToString();
        }

        public static Exception Wrap(Exception ex, Func<string, Exception, Exception> make)
        {
            return ex is SqliteException || ex is InvalidOperationException ? make(ex.Message, ex) : ex;
        }
    }
}
