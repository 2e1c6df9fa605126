using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using RendaDex.DBUtility;

namespace RendaDex.Tests
{
    /// <summary>
    /// Connections to the test database as callers of the DAOs make them: through DbHelper's provider
    /// and its ConnectionString setting.
    /// </summary>
    static class Db
    {
        /// <summary>An open connection; dispose of it when done.</summary>
        public static DbConnection Open()
        {
            return DbHelper.OpenConnection();
        }

        /// <summary>Runs sql with the values bound in order to @p0, @p1, ...</summary>
        public static int Run(DbConnection connection, string sql, params object[] values)
        {
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql, Parameters(values));
        }

        public static object Scalar(DbConnection connection, string sql, params object[] values)
        {
            return DbHelper.ExecuteScalar(connection, CommandType.Text, sql, Parameters(values));
        }

        private static DbParameter[] Parameters(object[] values)
        {
            return values.Select((v, i) => DbHelper.MakeInParameter("@p" + i, v is int ? DbType.Int32 : v is DateTime ? DbType.DateTime : DbType.String, 0, v)).ToArray();
        }
    }
}
