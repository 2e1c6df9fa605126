using System.Data;
using System.Data.Common;
using System.Linq;
using RendaDex.DBUtility;

namespace RendaDex.Tests.DBDAO.Issue15
{
    /// <summary>
    /// The tests of issue 15 share one collection: AreaDAO.Build empties the weather tables and
    /// DatabaseDAO checks the tables that the other tests write.
    /// </summary>
    static class Sql
    {
        public const string Collection = "Issue15";

        /// <summary>Runs sql with values bound to @p0, @p1, ... in order.</summary>
        public static int Run(DbConnection connection, string sql, params object[] values)
        {
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql,
                values.Select((v, i) => DbHelper.MakeInParameter("@p" + i, v is System.DateTime ? DbType.DateTime : DbType.String, 0, v)).ToArray());
        }
    }
}
