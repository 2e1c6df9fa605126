/*
 * Maintains rows of the cacheserver_resource table, each keyed by the pair rsid and csid and
 * carrying an integer status. Write methods return the raw affected-row count from
 * DbHelper.ExecuteNonQuery rather than a boolean, so callers judge success themselves. The SQL
 * text goes to DbHelper as built, without the PrepareSql step that the category methods use. Read
 * methods rebuild each row by unboxing its columns, so rsid and csid must arrive as Int64 and
 * status as Int32. A null or differently typed column throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using RendaDex.Media.Model.DB;
using RendaDex.DBUtility;

namespace RendaDex.Media.DBDAO
{
    public class cacheserver_resourceDAO : BaseDAO, IDAO.Icacheserver_resourceDAO
    {
        /// <summary>
        /// Adds one row with its status and returns the affected-row count.
        /// </summary>
        public int Insert(cacheserver_resource model, DbConnection connection)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("insert into cacheserver_resource ");
            sql.Append("(rsid,csid,status) ");
            sql.Append("values(@rsid,@csid,@status) ");
            DbParameter[] parameters = { 
					DbHelper.MakeInParameter("@rsid", DbType.Int64,64,model.rsID),
                    DbHelper.MakeInParameter("@csid", DbType.Int64,64,model.csID),
                    DbHelper.MakeInParameter("@status", DbType.Int32,64,model.Status)
		    };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql.ToString(), parameters);
        }

        /// <summary>
        /// Changes only status, with rsid and csid together selecting the row. Returns 0 when no
        /// row has that pair, so a caller can tell an update from a missing row.
        /// </summary>
        public int Update(cacheserver_resource model, DbConnection connection)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("update cacheserver_resource set status=@status where rsid=@rsid and csid=@csid");
            DbParameter[] parameters = { 
                    DbHelper.MakeInParameter("@status", DbType.Int32,64,model.Status),
                    DbHelper.MakeInParameter("@rsid", DbType.Int64,64,model.rsID),
                    DbHelper.MakeInParameter("@csid", DbType.Int64,50,model.csID)
		    };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql.ToString(), parameters);
        }

        /// <summary>
        /// Removes every row for this rsid, whatever its csid, and returns how many were deleted,
        /// or 0 if none.
        /// </summary>
        public int Delete_rsID(long rsID, DbConnection connection)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("delete from cacheserver_resource where rsid=@rsid");
            DbParameter[] parameters = { 
                DbHelper.MakeInParameter("@rsid", DbType.Int64,64,rsID)
		    };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql.ToString(), parameters);
        }

        /// <summary>
        /// Removes every row for this csid, whatever its rsid, and returns how many were deleted,
        /// or 0 if none.
        /// </summary>
        public int Delete_csID(long csID, DbConnection connection)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("delete from cacheserver_resource where csid=@csid");
            DbParameter[] parameters = { 
                DbHelper.MakeInParameter("@csid", DbType.Int64,64,csID)
		    };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql.ToString(), parameters);
        }

        /// <summary>
        /// Lists every row with this rsid, or returns an empty list when none exist.
        /// </summary>
        public List<cacheserver_resource> Find_rsID(long rsID, DbConnection connection)
        {
            List<cacheserver_resource> models = new List<cacheserver_resource>();
            StringBuilder sql = new StringBuilder();
            sql.Append("select * from cacheserver_resource where rsid=@rsid");
            DbParameter[] parameters = { 
                DbHelper.MakeInParameter("@rsid", DbType.String, 64, rsID)
		    };
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, sql.ToString(), parameters))
            {
                while (dr.Read())
                {
                    cacheserver_resource model = new cacheserver_resource();
                    model.rsID = (Int64)dr["rsid"];
                    model.csID = (Int64)dr["csID"];
                    model.Status = (int)dr["status"];
                    models.Add(model);
                }
            }
            return models;
        }

        /// <summary>
        /// Lists every row with this csid, or returns an empty list when none exist.
        /// </summary>
        public List<cacheserver_resource> Find_csID(long csID, DbConnection connection)
        {
            List<cacheserver_resource> models = new List<cacheserver_resource>();
            StringBuilder sql = new StringBuilder();
            sql.Append("select * from cacheserver_resource where csid=@csid");
            DbParameter[] parameters = { 
                DbHelper.MakeInParameter("@csid", DbType.String, 64, csID)
		    };
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, sql.ToString(), parameters))
            {
                while (dr.Read())
                {
                    cacheserver_resource model = new cacheserver_resource();
                    model.rsID = (Int64)dr["rsid"];
                    model.csID = (Int64)dr["csID"];
                    model.Status = (int)dr["status"];
                    models.Add(model);
                }
            }
            return models;
        }

        /// <summary>
        /// Returns the row for the exact rsid/csid pair, or null when there is none. The loop reads
        /// every returned row and keeps only the last, so when several rows match, the final one
        /// read is the one returned.
        /// </summary>
        public cacheserver_resource TryGetBycsID_rsID(long rsid, long csid, DbConnection connection)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select * from cacheserver_resource where  rsid=@rsid and csid=@csid");
            DbParameter[] parameters = { 
	            DbHelper.MakeInParameter("@rsid", DbType.Int64,64,rsid),DbHelper.MakeInParameter("@csid", DbType.Int64,64,csid)
		    };
            cacheserver_resource model = null;
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, sql.ToString(), parameters))
            {
                while (dr.Read())
                {
                    model = new cacheserver_resource();
                    model.rsID = (Int64)dr["rsid"];
                    model.csID = (Int64)dr["csID"];
                    model.Status = (int)dr["status"];
                }
            }
            return model;
        }
    }
}
