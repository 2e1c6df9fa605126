using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using RendaDex.DBUtility;

namespace RendaDex.Tests.DBDAO.Issue9
{
    /// <summary>Rows the tests make directly: unique ids, and SQL with its values as parameters ?p0, ?p1, ...</summary>
    static class Rows
    {
        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        public static object Sql(DbConnection connection, string sql, params object[] values)
        {
            var parameters = values.Select((v, i) => DbHelper.MakeInParameter("@p" + i, v is DateTime ? DbType.DateTime : DbType.String, 0, v)).ToArray();
            return DbHelper.ExecuteScalar(connection, CommandType.Text, sql, parameters);
        }
    }
}
