/*
 * Maps the wifiboard_program table to WifiBoardProgram models through parameterized SQL that
 * DbHelper runs on a connection the caller supplies. Add inserts the identifying and category
 * columns. Update rewrites the editable columns of the row whose id matches the model. Get reads
 * one row by id and Delete removes one. Search returns one page of rows with an optional name
 * substring filter, and reports the total number of matches across all pages. Delete is the only
 * method that opens a closed connection itself; the others expect the connection to be ready as
 * passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Text;
using RendaDex.DBUtility;
using SqlParameter = System.Data.SqlClient.SqlParameter;

namespace RendaDex.Media.DBDAO
{
    public class WifiBoardProgramDAO : BaseDAO, RendaDex.Media.IDAO.IwifiboardProgramDAO
    {

        /// <summary>
        /// 新建wifiboard数字信号板节目
        /// </summary>
        public int Add(Model.DB.WifiBoardProgram p, DbConnection conn)
        {
            // Only five columns are written, so the rest of the new row takes whatever defaults
            // the table defines. The @category placeholder carries the model's categoryName.
            StringBuilder sql = new StringBuilder("INSERT INTO wifiboard_program(id,name,modifyTime,categoryName,categoryid) VALUES");
            sql.Append(" ( @id,@name,@modifyTime,@category,@categoryid)");
            List<DbParameter> d_params = new List<DbParameter>
                {
                    DbHelper.MakeInParameter("@id",     DbType.String,255,   p.id),
                    DbHelper.MakeInParameter("@name",   DbType.String,255,   p.name),
                    DbHelper.MakeInParameter("@modifyTime",DbType.DateTime,64,p.modifyTime),
                    DbHelper.MakeInParameter("@category",DbType.String,255,p.categoryName),
                    DbHelper.MakeInParameter("@categoryid",DbType.String,255,p.categoryid)
                };
            string sqlstr = sql.ToString();
            // Returns DbHelper's affected-row count for the single-row insert.
            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sqlstr, d_params.ToArray());
        }

        public int Delete(string id, DbConnection conn)
        {
            // A null or empty id returns 0 rows deleted without touching the database.
            if (string.IsNullOrEmpty(id)) return 0;
            string sql = "DELETE FROM wifiboard_program WHERE id=@id";
            DbParameter[] dp = new DbParameter[]{
                DbHelper.MakeInParameter("@id",DbType.String,50, id)
            };
            // This is the only method in the class that opens a closed connection before it
            // executes.
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }
            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, dp);
        }

        public Model.DB.WifiBoardProgram Get(string id, DbConnection conn)
        {
            // A null or empty id returns null, which is the same result as an id with no matching
            // row.
            if (string.IsNullOrEmpty(id)) return null;
            string sql = "SELECT * FROM wifiboard_program WHERE id=@id LIMIT 1";
            DbParameter d_param = DbHelper.MakeInParameter("@id", System.Data.DbType.String, 255, id);
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, PrepareSql(sql), d_param))
            {
                RendaDex.Media.Model.DB.WifiBoardProgram model = null;
                // With no row, model stays null and is returned as null. Each column is cast or
                // read directly, so a NULL in any of these columns throws instead of mapping to
                // null.
                if (reader.Read())
                {
                    model = new Model.DB.WifiBoardProgram();
                    model.id = (string)reader["id"];
                    model.T2 = reader.GetInt32(reader.GetOrdinal("T2"));
                    model.T1 = reader.GetInt32(reader.GetOrdinal("T1"));
                    model.bak = (string)reader["bak"];
                    model.remark = (string)reader["remark"];
                    model.modifyTime = reader.GetDateTime(reader.GetOrdinal("modifyTime"));
                    model.modifyUserId = (string)reader["modifyUserId"];
                    model.name = (string)reader["name"];
                    model.type = reader.GetInt32(reader.GetOrdinal("type"));
                }
                return model;
            }
        }

        public IList<Model.DB.WifiBoardProgram> Search(string name, int start, int limit, out int total, DbConnection conn)
        {

            StringBuilder sql = new StringBuilder("SELECT * FROM wifiboard_program ");
            DbParameter[] dp = null;
            // Without a name, dp stays null, so both the total count and the page query run
            // unfiltered.
            if (!string.IsNullOrEmpty(name))
            {
                sql.Append("WHERE name LIKE CONCAT('%', @name,'%') ");
                dp = new DbParameter[] { DbHelper.MakeInParameter("@name", DbType.String, 255, name) };
            }
            // start and limit are formatted in as the MySQL offset and row count. For example,
            // start 20 and limit 10 gives LIMIT 20,10, which is rows 21 to 30.
            sql.AppendFormat("LIMIT {0},{1}", start, limit);
            // The count uses the same LIKE condition but no LIMIT, so total covers every matching
            // row and not just this page.
            total = GetTotal(conn, "wifiboard_program", dp == null ? null : "name LIKE CONCAT('%', @name,'%')", dp);
            return FillCollection<Model.DB.WifiBoardProgram>(conn, CommandType.Text, PrepareSql(sql.ToString()), dp);
        }

        public int Update(Model.DB.WifiBoardProgram p, DbConnection conn)
        {
            // A null model returns 0 without building or running SQL.
            if (p == null) return 0;

            StringBuilder sb = new StringBuilder(@"
UPDATE wifiboard_program SET

");
            // index stays 0, so every placeholder ends in _0, for example @name_0. Parameters are
            // bound to placeholders by name, so their order in d_params does not matter.
            int index = 0;
            List<DbParameter> d_params = new List<DbParameter>(11);
            string p_name = string.Format("@name_{0}", index);
            string p_type = string.Format("@type_{0}", index);
            string p_modifyTime = string.Format("@modifyTime_{0}", index);
            string p_modifyUserId = string.Format("@modifyUserId_{0}", index);
            string p_remark = string.Format("@remark_{0}", index);

            string p_t1 = string.Format("@T1_{0}", index);
            string p_t2 = string.Format("@T2_{0}", index);
            string p_t3 = string.Format("@T3_{0}", index);
            string p_bak = string.Format("@bak_{0}", index);

            string p_categoryname = string.Format("@categoryname_{0}", index);
            string p_categoryid = string.Format("@categoryid_{0}", index);
            // Every listed column is overwritten, so any field left unset on the model replaces
            // the value stored in the row.
            sb.AppendFormat("`name`={0}, type={1},modifyTime={2},modifyUserId={3},remark={4},T1={5},T2={6},T3={7},bak={8},categoryname={9},categoryid={10}"
                , p_name, p_type, p_modifyTime, p_modifyUserId, p_remark, p_t1, p_t2, p_t3, p_bak, p_categoryname, p_categoryid);

            d_params.Add(DbHelper.MakeInParameter("@id", DbType.String, 255, p.id));
            d_params.Add(DbHelper.MakeInParameter(p_name, DbType.String, 255, p.name));
            d_params.Add(DbHelper.MakeInParameter(p_type, DbType.Int32, 255, p.type));
            d_params.Add(DbHelper.MakeInParameter(p_modifyTime, DbType.DateTime, 64, p.modifyTime));
            d_params.Add(DbHelper.MakeInParameter(p_modifyUserId, DbType.String, 255, p.modifyUserId));
            d_params.Add(DbHelper.MakeInParameter(p_remark, DbType.String, 255, p.remark));

            d_params.Add(DbHelper.MakeInParameter(p_t1, DbType.Int32, 255, p.T1));
            d_params.Add(DbHelper.MakeInParameter(p_t2, DbType.Int32, 255, p.T2));
            d_params.Add(DbHelper.MakeInParameter(p_t3, DbType.Int32, 255, p.T3));
            d_params.Add(DbHelper.MakeInParameter(p_bak, DbType.String, 255, p.bak));

            d_params.Add(DbHelper.MakeInParameter(p_categoryname, DbType.String, 255, p.categoryName));
            d_params.Add(DbHelper.MakeInParameter(p_categoryid, DbType.Int32, 255, p.categoryid));

            // id is the only filter; if no row has p.id, nothing changes and 0 is returned.
            sb.Append(" WHERE id=@id");
            string sql = sb.ToString();
            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, d_params.ToArray());
        }
    }
}
