/*
 * Stores named values in the Rss table, keyed by RssName, on a connection supplied by the caller.
 * Add and UpdateRssValue first call selectByRssName, so an insert happens only for a new name and
 * an update only for an existing one, each returning false otherwise instead of throwing.
 * FindByName reads a single value back by name, and LoadAll reads every row, parsing the id and
 * the timestamp from their string forms.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;
using RendaDex.DBUtility;
using System.Data.Common;
using System.Data;
using RendaDex.Media.Model.SecondaryDB;

namespace RendaDex.Media.DBDAO
{
    public class RssDAO : BaseDAO, IRssDAO
    {
        #region IRssDAO 成员

        public bool Add(RssModel model, DbConnection connection)
        {
            // A name that already exists makes Add return false without touching the table, so it
            // never overwrites a value; UpdateRssValue changes existing values.
            if (!selectByRssName(model.RssName,connection))
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into Rss ");
                strSql.Append("(RssName,RssValue,UpdateTime) ");
                strSql.Append("values (@RssName,@RssValue,@UpdateTime)");

                DbParameter[] parameters = {
					        DbHelper.MakeInParameter("@RssName", DbType.String,64,model.RssName),
					        DbHelper.MakeInParameter("@RssValue", DbType.String,64,model.RssValue),
					        DbHelper.MakeInParameter("@UpdateTime", DbType.DateTime, 0,model.UpdateTime)
			                };
                // True only when the insert affects exactly one row.
                return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters) == 1;
            }
            else
            {
                return false;
            }
  
        }

        public bool Delete(string RssName, DbConnection connection)
        {
            string strSql = "delete from Rss where RssName =@RssName ";
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@RssName", DbType.String,64,RssName)};

            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters) > 0;
        }

        public bool selectByRssName(string RssName, DbConnection connection)
        {
            // ExecuteScalar yields the first column of the first matching row; that value
            // converted to int must be 1 or more to count as existing, and a null result converts
            // to 0 and so gives false.
            string strSql = "select * from Rss where RssName =@RssName ";
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@RssName", DbType.String,64,RssName)};
            // 判断是否存在
           return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, strSql, parameters)) >= 1; 
        }


        public List<RssModel> LoadAll(DbConnection connection)
        {
            string strSql = "select * from Rss ";
            List<RssModel> list = new List<RssModel>();


            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, strSql))
            {
                while (dr.Read())
                {

                    RssModel model = new RssModel();
                    // Values are parsed from their string forms using the current culture; a NULL
                    // UpdateTime becomes an empty string, which DateTime.Parse rejects with a
                    // FormatException.
                    model.RssID = int.Parse(dr["RssID"].ToString());
                    model.RssName = dr["RssName"].ToString();
                    model.RssValue = dr["RssValue"].ToString();
                    model.UpdateTime = DateTime.Parse(dr["UpdateTime"].ToString());
                    list.Add(model);
                }
            }
            return list;
        }

        public bool UpdateRssValue(RssModel model, DbConnection connection)
        {
            // Only an existing name is updated; RssName selects the row, and only RssValue and
            // UpdateTime change.
            if (selectByRssName(model.RssName, connection))
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("UPDATE Rss SET ");
                strSql.Append("RssValue=@RssValue, UpdateTime=@UpdateTime");
                strSql.Append(" WHERE RssName=@RssName");
                DbParameter[] parameters = {	                       
					        DbHelper.MakeInParameter("@RssName", DbType.String,64,model.RssName),
					        DbHelper.MakeInParameter("@RssValue", DbType.String,64,model.RssValue),
					        DbHelper.MakeInParameter("@UpdateTime", DbType.DateTime,0,model.UpdateTime)
			                };

                return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters) == 1;
            }
            else
            {
                return false;
            }
        }

        public string FindByName(string RssName, DbConnection connection)
        {
            string RssValue = "";
            string strSql = "select RssValue from Rss where RssName =@RssName ";
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@RssName", DbType.String,64,RssName)};

            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, strSql, parameters))
            {
                // If several rows share the name, the last one read wins; with no row the result
                // stays the empty string.
                while (dr.Read())
                {
                    RssValue = dr["RssValue"].ToString();
                }
            }
            return RssValue;
        }

        #endregion
    }
}
