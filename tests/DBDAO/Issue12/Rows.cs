using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using RendaDex.DBUtility;

namespace RendaDex.Tests.DBDAO.Issue12
{
    /// <summary>Unique ids, and rows put straight into tables that no DAO of issue 12 writes.</summary>
    static class Rows
    {
        public static string Id() { return Guid.NewGuid().ToString("D"); }

        /// <summary>Runs sql with values bound in order to @p0, @p1, ...</summary>
        public static int Exec(DbConnection connection, string sql, params object[] values)
        {
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql,
                values.Select((v, i) => DbHelper.MakeInParameter("@p" + i, DbType.String, 0, v)).ToArray());
        }

        public static object Scalar(DbConnection connection, string sql, params object[] values)
        {
            return DbHelper.ExecuteScalar(connection, CommandType.Text, sql,
                values.Select((v, i) => DbHelper.MakeInParameter("@p" + i, DbType.String, 0, v)).ToArray());
        }
    }
}
