/*
 * Supplies the MySQL-specific pieces a generic data layer needs: the client factory, backtick
 * quoting, "?" parameter names and the last-insert-id query, so SQL built from these values
 * matches MySQL syntax.
 */
using System;
using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;
using RendaDex.DBUtility;

namespace RendaDex.MySqlDBProvider
{
    public class MySqlDbProvider : IDbProvider
    {
        public DbProviderFactory Factory { get { return MySqlClientFactory.Instance; } }

        public void DeriveParameters(IDbCommand dbCommand)
        {
            if (dbCommand is MySqlCommand)
                MySqlCommandBuilder.DeriveParameters(dbCommand as MySqlCommand);
        }

        public DbParameter MakeParameter(string parameterName, DbType dbType, int size)
        {
            MySqlParameter parm = new MySqlParameter();
            // Replaces whatever the first character is with "?", so "@id" becomes "?id"; an empty
            // name throws.
            parm.ParameterName = ParameterPrefix + parameterName.Substring(1);

            switch (dbType)
            {
                // Object values are stored as Blob instead of going through DbType.
                case DbType.Object:
                    parm.MySqlDbType = MySqlDbType.Blob;
                    break;
                default:
                    parm.DbType = dbType;
                    break;
            }

            // A size of zero or less leaves the size unset.
            if (size > 0) parm.Size = size;

            return parm;
        }

        public string SqlForGetLastRecordID { get { return "SELECT LAST_INSERT_ID()"; } }

        public string TablePrefix { get { return "`"; } }

        public string TableSuffix { get { return "`"; } }

        public string FieldPrefix { get { return "`"; } }

        public string FieldSuffix { get { return "`"; } }

        public string ParameterPrefix { get { return "?"; } }

        public string BuildConnectionString(string connectionString)
        {
            // The string is returned unchanged.
            return connectionString;
        }
    }
}
