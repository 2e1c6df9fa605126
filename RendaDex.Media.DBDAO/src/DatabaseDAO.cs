/*
 * Runs MySQL maintenance statements: reading the server's basedir variable, listing the tables of
 * a schema, and CHECK, REPAIR and OPTIMIZE TABLE. The last three take identifiers and options that
 * cannot be bound as parameters. Table names therefore go through QuoteTableNames and the option
 * word through CleanPattern before being concatenated into the SQL. Each result-set row is then
 * reduced to a table name and its msg_text.
 */
using System;
using System.Collections.Generic;
using RendaDex.Media.Model.DB;
using RendaDex.Media.Model.BLL;
using System.Data;
using RendaDex.DBUtility;
using System.Data.Common;
using System.Linq;

namespace RendaDex.Media.DBDAO
{
    public class DatabaseDAO : BaseDAO, IDAO.IDatabaseDAO
    {
        /// <summary>
        /// SHOW VARIABLES returns Variable_name and Value columns. The directory comes from Value,
        /// or is an empty string when the variable is not returned.
        /// </summary>
        public string GetBaseDir(DbConnection connection)
        {
            string dir = "";
            using (DbDataReader sdr = DbHelper.ExecuteReader(connection, CommandType.Text,
                " show VARIABLES like 'basedir' "))
            {
                if (sdr.Read())
                {
                    dir = sdr["Value"].ToString();
                }
            }
            return dir;
        }

        /// <summary>
        /// 获取所有表名
        /// </summary>
        public List<string> GetAllTable(DbConnection connection, string database)
        {
            List<string> tables = new List<string>();

            // The schema name is bound as a parameter, so tables are listed only for the named
            // database.
            string sql = "select table_name from information_schema.tables where table_schema = @database";
            DbParameter[] parameters ={
                              DbHelper.MakeInParameter("@database", DbType.String, 100, database),
                      };
            using (DbDataReader sdr = DbHelper.ExecuteReader(connection, CommandType.Text, sql, parameters))
            {
                while (sdr.Read())
                {
                    tables.Add(sdr["table_name"].ToString());
                }
            }

            return tables;
        }

        /// <summary>
        /// check table mytable,test;
        /// 每次检查指定数据表，可批量检查，pattern有三种检查标记，一般用QUICK，表示快速检查是否有错误，如果有，可以直接用repair修复，提高效率，
        /// 如果没有错，就省略了repair修复步骤
        /// </summary>
        /// <param name="pattern">check pattern</param>
        /// <returns>有错误的表名</returns>
        public List<string> CheckTable(DbConnection connection, string tableNameStr, string pattern = "")
        {
            var list = new List<string>();
            // A null pattern adds nothing here, since concatenating null yields an empty string.
            string strSql = "check table " + QuoteTableNames(tableNameStr) + " " + CleanPattern(pattern);
            using (IDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, strSql))
            {
                while (dr.Read())
                {
                    string msg_text = dr["msg_text"].ToString();

                    // Any other message marks the table as faulty. A table with several such
                    // messages is added once per message, so names can repeat.
                    if (msg_text != "OK" && msg_text != "Table is already up to date")
                        list.Add(dr["table"].ToString());
                }
            }
            return list;
        }


        /// <summary>
        /// repair table mytable,test;
        /// 每次修复指定数据表，可批量修复，pattern两种修复方式，一般用EXTENDED，表示修复表内部，推荐
        /// </summary>
        /// <param name="tableNameStr">table</param>
        /// <param name="pattern">repair pattern</param>
        /// <returns>各表的修复结果</returns>
        public List<TableStatusModel> RepairTable(DbConnection connection, string tableNameStr, string pattern = "")
        {
            string strSql = "repair table " + QuoteTableNames(tableNameStr) + " " + CleanPattern(pattern);
            var list = new List<TableStatusModel>();
            using (IDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, strSql))
            {
                while (dr.Read())
                {
                    TableStatusModel model = new TableStatusModel();
                    model.TableName = dr["table"].ToString();
                    model.Status = dr["msg_text"].ToString();
                    model.OperationResult = model.Status == "OK";
                    // Only the first row per table is kept, and OperationResult is true only for
                    // an exact "OK". This differs from OptimizeTable, which keeps the last row.
                    if (list.Where(o => o.TableName == model.TableName).ToList().Count == 0)
                        list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// 优化表
        /// </summary>
        /// <param name="tableNameStr">optimize table tablename</param>
        public List<TableStatusModel> OptimizeTable(DbConnection connection, string tableNameStr)
        {
            string strSql = "optimize table " + QuoteTableNames(tableNameStr);
            var list = new List<TableStatusModel>();
            using (IDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, strSql))
            {
                while (dr.Read())
                {
                    TableStatusModel model = new TableStatusModel();
                    model.TableName = dr["table"].ToString();
                    model.Status = dr["msg_text"].ToString();
                    // Other messages leave OperationResult at the model's default.
                    if (model.Status == "OK" || model.Status == "Table is already up to date")
                        model.OperationResult = true;
                    // The last row per table is kept: a note (such as InnoDB's "doing recreate +
                    // analyze instead") may come before the status row.
                    list.RemoveAll(o => o.TableName == model.TableName);
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// Turns a comma list of names, optionally schema-qualified, into backtick-quoted
        /// identifiers. "db.t1, t2" becomes "`db`.`t1`,`t2`". Surrounding backticks are trimmed and
        /// any inner backtick doubled. Null or empty input is returned unchanged.
        /// </summary>
        private static string QuoteTableNames(string tableNameStr)
        {
            if (string.IsNullOrEmpty(tableNameStr)) return tableNameStr;
            return string.Join(",", tableNameStr.Split(',')
                .Select(t => string.Join(".", t.Trim().Split('.')
                    .Select(p => "`" + p.Trim().Trim('`').Replace("`", "``") + "`"))));
        }

        /// <summary>
        /// Keeps only letters, underscores and spaces, so "QUICK;" becomes "QUICK". Null is
        /// returned as null.
        /// </summary>
        private static string CleanPattern(string pattern)
        {
            if (pattern == null) return pattern;
            return new string(pattern.Where(c => char.IsLetter(c) || c == '_' || c == ' ').ToArray());
        }
    }
}
