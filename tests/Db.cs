using System.Data.Common;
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
            DbConnection connection = DbHelper.Provider.Factory.CreateConnection();
            connection.ConnectionString = DbHelper.ConnectionString;
            connection.Open();
            return connection;
        }
    }
}
