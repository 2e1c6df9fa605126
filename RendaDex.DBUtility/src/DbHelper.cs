using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace RendaDex.DBUtility
{
    /// <summary>
    /// Runs SQL through the provider that the settings name. The settings (DbProvider, the provider's
    /// type name, and ConnectionString) are read from RendaDex.DBUtility.dll.config beside this assembly.
    /// </summary>
    public static class DbHelper
    {
        public static IDbProvider Provider { get; private set; }

        public static string ConnectionString { get; private set; }

        static DbHelper()
        {
            var settings = ConfigurationManager.OpenExeConfiguration(typeof(DbHelper).Assembly.Location).AppSettings.Settings;
            Provider = (IDbProvider)Activator.CreateInstance(Type.GetType(settings["DbProvider"].Value, true));
            ConnectionString = Provider.BuildConnectionString(settings["ConnectionString"].Value);
        }

        public static DbParameter MakeInParameter(string parameterName, DbType dbType, int size, object value)
        {
            DbParameter parameter = Provider.MakeParameter(parameterName, dbType, size);
            parameter.Value = value;
            return parameter;
        }

        public static DbParameter MakeOutParameter(string parameterName, DbType dbType, int size)
        {
            DbParameter parameter = Provider.MakeParameter(parameterName, dbType, size);
            parameter.Direction = ParameterDirection.Output;
            return parameter;
        }

        public static int ExecuteNonQuery(DbConnection connection, CommandType commandType, string commandText, params DbParameter[] commandParameters)
        {
            using (DbCommand command = MakeCommand(connection, commandType, commandText, commandParameters))
                return command.ExecuteNonQuery();
        }

        /// <summary>Runs on a connection of its own, opened from the ConnectionString setting.</summary>
        public static int ExecuteNonQuery(CommandType commandType, string commandText, params DbParameter[] commandParameters)
        {
            using (DbConnection connection = OpenConnection())
                return ExecuteNonQuery(connection, commandType, commandText, commandParameters);
        }

        /// <summary>The reader leaves the connection open when it is closed.</summary>
        public static DbDataReader ExecuteReader(DbConnection connection, CommandType commandType, string commandText, params DbParameter[] commandParameters)
        {
            return MakeCommand(connection, commandType, commandText, commandParameters).ExecuteReader();
        }

        public static object ExecuteScalar(DbConnection connection, CommandType commandType, string commandText, params DbParameter[] commandParameters)
        {
            using (DbCommand command = MakeCommand(connection, commandType, commandText, commandParameters))
                return command.ExecuteScalar();
        }

        /// <summary>The form that takes the parameters by reference; output values come back in them.</summary>
        public static object ExecuteScalar(DbConnection connection, CommandType commandType, string commandText, ref DbParameter[] commandParameters)
        {
            return ExecuteScalar(connection, commandType, commandText, commandParameters);
        }

        /// <summary>Runs on a connection of its own, opened from the ConnectionString setting.</summary>
        public static object ExecuteScalar(CommandType commandType, string commandText, params DbParameter[] commandParameters)
        {
            using (DbConnection connection = OpenConnection())
                return ExecuteScalar(connection, commandType, commandText, commandParameters);
        }

        public static DataSet ExecuteDataset(DbConnection connection, CommandType commandType, string commandText, params DbParameter[] commandParameters)
        {
            DataSet dataSet = new DataSet();
            FillDataset(connection, commandType, commandText, dataSet, new string[0], commandParameters);
            return dataSet;
        }

        /// <summary>Result sets are named by tableNames in order; the rest keep the adapter's names.</summary>
        public static void FillDataset(DbConnection connection, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params DbParameter[] commandParameters)
        {
            using (DbCommand command = MakeCommand(connection, commandType, commandText, commandParameters))
            using (DbDataAdapter adapter = Provider.Factory.CreateDataAdapter())
            {
                adapter.SelectCommand = command;
                for (int i = 0; i < tableNames.Length; i++)
                    adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i, tableNames[i]);
                adapter.Fill(dataSet);
            }
        }

        /// <summary>
        /// Maps the reader's current row onto a new T: each column sets the public property of the
        /// same name, whatever its case. NULL columns and columns without a property are passed over.
        /// </summary>
        public static T MappingModel<T>(DbDataReader reader) where T : new()
        {
            T model = new T();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                var property = typeof(T).GetProperty(reader.GetName(i), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
                if (property == null || !property.CanWrite || reader.IsDBNull(i)) continue;
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                object value = reader.GetValue(i);
                property.SetValue(model, type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type), null);
            }
            return model;
        }

        /// <summary>
        /// Inserts the rows of data into the table named by data.TableName, batchSize rows to a
        /// statement, all in one transaction. False, with nothing inserted, when a statement fails.
        /// </summary>
        public static bool InsertBulk(DbConnection connection, DataTable data, int batchSize)
        {
            var sqls = new List<string>();
            var parameters = new List<DbParameter[]>();
            string columns = string.Join(",", data.Columns.Cast<DataColumn>().Select(c => Provider.FieldPrefix + c.ColumnName + Provider.FieldSuffix));
            for (int first = 0; first < data.Rows.Count; first += batchSize)
            {
                var sql = new StringBuilder(string.Format("INSERT INTO {0}{1}{2} ({3}) VALUES ", Provider.TablePrefix, data.TableName, Provider.TableSuffix, columns));
                var batch = new List<DbParameter>();
                for (int row = first; row < Math.Min(first + batchSize, data.Rows.Count); row++)
                {
                    sql.Append(row == first ? "(" : ",(");
                    foreach (DataColumn column in data.Columns)
                    {
                        string name = string.Format("p{0}_{1}", row - first, column.Ordinal);
                        batch.Add(MakeInParameter("@" + name, DbTypeOf(column.DataType), 0, data.Rows[row][column]));
                        sql.Append(column.Ordinal == 0 ? "" : ",").Append(Provider.ParameterPrefix + name);
                    }
                    sql.Append(")");
                }
                sqls.Add(sql.ToString());
                parameters.Add(batch.ToArray());
            }
            return ExecuteBatch(connection, sqls, parameters, false);
        }

        /// <summary>
        /// Runs the statements, each with its parameters, in one transaction. False, with nothing
        /// changed, when a statement fails or changes no row.
        /// </summary>
        public static bool ExecuteNoneQueryBat(DbConnection connection, List<string> sqls, List<DbParameter[]> parameters)
        {
            return ExecuteBatch(connection, sqls, parameters, true);
        }

        /// <summary>
        /// Runs the statements, each with its parameters, in one transaction, whether or not they
        /// change rows. False, with nothing changed, when a statement fails.
        /// </summary>
        public static bool ExecuteNoneQueryBatForce(DbConnection connection, List<string> sqls, List<DbParameter[]> parameters)
        {
            return ExecuteBatch(connection, sqls, parameters, false);
        }

        public static bool ExistTable(DbConnection connection, string tableName)
        {
            string sql = "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = DATABASE() AND table_name = " + Provider.ParameterPrefix + "name";
            return Convert.ToInt32(ExecuteScalar(connection, CommandType.Text, sql, MakeInParameter("@name", DbType.String, 0, tableName))) > 0;
        }

        static bool ExecuteBatch(DbConnection connection, List<string> sqls, List<DbParameter[]> parameters, bool eachChangesRows)
        {
            using (DbTransaction transaction = connection.BeginTransaction())
            {
                try
                {
                    for (int i = 0; i < sqls.Count; i++)
                    {
                        using (DbCommand command = MakeCommand(connection, CommandType.Text, sqls[i], parameters[i]))
                        {
                            command.Transaction = transaction;
                            if (command.ExecuteNonQuery() == 0 && eachChangesRows)
                            {
                                transaction.Rollback();
                                return false;
                            }
                        }
                    }
                    transaction.Commit();
                    return true;
                }
                catch (DbException)
                {
                    transaction.Rollback();
                    return false;
                }
            }
        }

        static DbCommand MakeCommand(DbConnection connection, CommandType commandType, string commandText, DbParameter[] commandParameters)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandType = commandType;
            command.CommandText = commandText;
            if (commandParameters != null)
                command.Parameters.AddRange(commandParameters);
            return command;
        }

        /// <summary>An open connection of the provider, from the ConnectionString setting; dispose of it when done.</summary>
        public static DbConnection OpenConnection()
        {
            DbConnection connection = Provider.Factory.CreateConnection();
            connection.ConnectionString = ConnectionString;
            connection.Open();
            return connection;
        }

        static DbType DbTypeOf(Type type)
        {
            return type == typeof(byte[]) ? DbType.Binary : (DbType)Enum.Parse(typeof(DbType), Type.GetTypeCode(type).ToString());
        }
    }
}
