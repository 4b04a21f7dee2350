// Stands in for SQL Server's T-SQL: runs the app's T-SQL native queries on PostgreSQL (db/schema.sql supplies GETDATE, DATEADD, bit comparisons, int COUNT/SUM).
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using NHibernate.SqlCommand;
using NHibernate.SqlTypes;

namespace SqlServerOnPostgreSql
{
    /// <summary>Npgsql driver that rewrites the T-SQL that SQL functions can't take: the bare date part of DATEADD(day, n, d) becomes a string.</summary>
    public class TSqlNpgsqlDriver : NHibernate.Driver.NpgsqlDriver
    {
        static readonly Regex DateAdd = new Regex(@"\bDATEADD\s*\(\s*(\w+)\s*,", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public static string Rewrite(string sql) => DateAdd.Replace(sql, "DATEADD('$1',");

        public override DbCommand GenerateCommand(CommandType type, SqlString sqlString, SqlType[] parameterTypes)
        {
            var cmd = base.GenerateCommand(type, sqlString, parameterTypes);
            cmd.CommandText = Rewrite(cmd.CommandText);
            return cmd;
        }
    }
}
