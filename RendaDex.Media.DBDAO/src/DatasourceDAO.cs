/*
 * Maps the datasource table to DatasourceModel objects through parameterized SQL that DbHelper
 * runs on a connection the caller supplies. Add, Modify and the two Delete overloads bind every
 * column as a string parameter. List, FindById and GetPage copy each column of a row into a new
 * model through ToString. Every query text in this class passes through PrepareSql from BaseDAO
 * before it runs. GetCount and GetPage take raw SQL condition text plus matching parameters, so
 * the caller decides the filter and binds its values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using RendaDex.Media.Model.DB;
using System.Data.Common;
using RendaDex.DBUtility;
using System.Data;
using RendaDex.Media.IDAO;

namespace RendaDex.Media.DBDAO
{
    public class DatasourceDAO : BaseDAO, IDatasourceDAO
    {
        #region IDatasource 成员
        /// <summary>
        /// Returns the affected-row count as text, so a successful single insert yields "1". The
        /// caller must set model.Id, since nothing here generates one.
        /// </summary>
        public string Add(DatasourceModel model, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder(100);
            strSql.Append("insert into datasource (id,name,src,remarks,type,status,time)");
            strSql.Append(" values (@id,@name,@src,@remarks,@type,@status,@time)");
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@id", DbType.String, 64,model.Id),
				DbHelper.MakeInParameter("@name", DbType.String, 128,model.Name),
				DbHelper.MakeInParameter("@src", DbType.String, 128,model.Src),
				DbHelper.MakeInParameter("@remarks", DbType.String,500 ,model.Remarks),
				DbHelper.MakeInParameter("@type", DbType.String, 128,model.Type),
				DbHelper.MakeInParameter("@status", DbType.String, 32,model.Status),
				DbHelper.MakeInParameter("@time", DbType.String, 64,model.Time)
			};

            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters).ToString();
        }

        /// <summary>
        /// True only when exactly one row matched the id, so an id that is not stored gives false.
        /// </summary>
        public bool Delete(string id, DbConnection connection)
        {
            string strSql = "delete from datasource where id=@id";
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@id", DbType.String,64 , id)
					};

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
        }

        /// <summary>
        /// Deletes all ids in one statement. The list is joined with commas, so ["a","b"] becomes
        /// "a,b", and MySQL's FIND_IN_SET matches each row's id against that set. Ids therefore
        /// must not contain commas, and the joined text is declared with size 1000. Returns true
        /// when at least one row was removed.
        /// </summary>
        public bool Delete(List<string> ids, DbConnection connection)
        {
            string strSql = "delete from datasource where FIND_IN_SET(id, @ids) ";
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@ids", DbType.String,1000 ,string.Join(",",ids.ToArray()))
			};

            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
        }

        /// <summary>
        /// Reads the whole table with no filter or order. A NULL column becomes an empty string,
        /// because DBNull.ToString returns an empty string.
        /// </summary>
        public List<DatasourceModel> List(DbConnection connection)
        {
            string strSql = "select * from datasource";
            List<DatasourceModel> list = new List<DatasourceModel>();
            using (DbDataReader sdr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql)))
            {
                while (sdr.Read())
                {
                    DatasourceModel model = new DatasourceModel();
                    model.Id = sdr["id"].ToString();
                    model.Name = sdr["name"].ToString();
                    model.Src = sdr["src"].ToString();
                    model.Remarks = sdr["remarks"].ToString();
                    model.Type = sdr["type"].ToString();
                    model.Status = sdr["status"].ToString();
                    model.Time = sdr["time"].ToString();
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        public bool Modify(DatasourceModel model, DbConnection connection)
        {
            // Overwrites every non-key column from the model, so a field left empty on the model
            // replaces the stored value. Returns true only when the update reports exactly one
            // affected row.
            string strSql = "update datasource set name=@name,src=@src,remarks=@remarks,type=@type,status=@status,time=@time where id=@id";
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@id", DbType.String, 64,model.Id),
				DbHelper.MakeInParameter("@name", DbType.String,64 ,model.Name),
				DbHelper.MakeInParameter("@src", DbType.String, 64,model.Src),
				DbHelper.MakeInParameter("@remarks", DbType.String, 200,model.Remarks),
				DbHelper.MakeInParameter("@type", DbType.String, 30,model.Type),
				DbHelper.MakeInParameter("@status", DbType.String,10 ,model.Status),
				DbHelper.MakeInParameter("@time", DbType.String,64 ,model.Time)
			};

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
        }

        /// <summary>
        /// Returns null when no row has this id. If several rows matched, only the first one read
        /// is mapped.
        /// </summary>
        public DatasourceModel FindById(string id, DbConnection connection)
        {
            string strSql = "select * from datasource where id=@id";
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@id", DbType.String,64 ,  id)
					};
            DatasourceModel model = null;
            using (DbDataReader sdr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                if (sdr.Read())
                {
                    model = new DatasourceModel();
                    model.Id = sdr["id"].ToString();
                    model.Name = sdr["name"].ToString();
                    model.Src = sdr["src"].ToString();
                    model.Remarks = sdr["remarks"].ToString();
                    model.Type = sdr["type"].ToString();
                    model.Status = sdr["status"].ToString();
                    model.Time = sdr["time"].ToString();
                }
            }
            return model;
        }


        #region IDataBase 成员

        /// <summary>
        /// 获取符合条件的数据总数
        /// </summary>
        /// <param name="condition">条件</param>
        /// <param name="parameters">数据库SQL中的参数</param>
        /// <param name="connection">数据库连接对象</param>
        public int GetCount(DbConnection connection, string condition, DbParameter[] parameters)
        {
            //条件是否为空
            StringBuilder strSql = new StringBuilder("select count(*) from datasource ");
            // The condition is appended after "where" verbatim, so it must be a bare predicate
            // such as "status=@status", with @status supplied in parameters. A null or empty
            // condition counts every row.
            if (!String.IsNullOrEmpty(condition)) strSql.Append("where " + condition);

            // ExecuteScalar returns the count as an object, which is converted to int.
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(strSql), parameters));
        }

        /// <summary>
        /// 分页获取
        /// </summary>
        public IList<DatasourceModel> GetPage(int start, int limit, string sort, string direction, string filter, DbParameter[] parameters, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append("select * ");
            // The table name is written in braces here, unlike the other queries in this class,
            // and goes through PrepareSql like them.
            strSql.Append(" from {datasource} ");

            //过滤条件判断
            if (!String.IsNullOrEmpty(filter)) strSql.Append("where " + filter + " ");

            //排序判断
            if (!String.IsNullOrEmpty(sort) && Regex.IsMatch(sort, @"^[A-Za-z0-9_`.]+$"))
            {
                // Sort is added to the SQL only when it consists solely of letters, digits,
                // underscores, backticks and dots, for example "time" or "`name`". Any other value
                // drops the order clause. After trimming, direction maps to desc only for "desc"
                // in any letter case, so "DESC " gives desc, while null or "down" gives asc.
                string order = "desc".Equals((direction ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase) ? "desc" : "asc";
                strSql.Append(string.Format("order by {0} {1} ", sort, order));
            }

            //获取指定区域的数据
            if (limit != 0)
            {
                // Only the zero test on limit is used here; the start and limit arguments are not
                // bound. The parameters array must therefore carry @start and @limit. A limit of 0
                // returns every filtered row.
                strSql.Append("limit @start,@limit");
            }

            List<DatasourceModel> list = new List<DatasourceModel>();
            // Rows map to models the same way as in List.
            using (DbDataReader sdr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                while (sdr.Read())
                {
                    DatasourceModel model = new DatasourceModel();
                    model.Id = sdr["id"].ToString();
                    model.Name = sdr["name"].ToString();
                    model.Src = sdr["src"].ToString();
                    model.Remarks = sdr["remarks"].ToString();
                    model.Type = sdr["type"].ToString();
                    model.Status = sdr["status"].ToString();
                    model.Time = sdr["time"].ToString();
                    list.Add(model);
                }
            }
            return list;
        }
        #endregion
        #endregion
    }
}
