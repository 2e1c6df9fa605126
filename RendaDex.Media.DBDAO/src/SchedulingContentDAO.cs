/*
 * Keeps scheduling_content rows holding a schedulingId, a programId, a name and a begin and end
 * time, and maps them to SchedulingContentModel on a connection the caller supplies. Writes return
 * a new id or a success flag from the affected-row count. Reads turn columns into strings and
 * times into DateTime, putting DateTime.Now in place of empty times. FindBySchedulingId runs two
 * queries on the same connection, one over all rows of the scheduling to give the total and one
 * limited to the requested page.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RendaDex.Media.Model.DB;
using RendaDex.DBUtility;
using System.Data.Common;
using System.Data;
using RendaDex.Media.IDAO;

namespace RendaDex.Media.DBDAO
{
    public class SchedulingContentDAO : BaseDAO, ISchedulingContentDAO
    {
        #region ISchedulingContentDAO 成员

        public string Add(SchedulingContentModel model, DbConnection connection)
        {
            if (model == null)
                throw new ArgumentNullException("model");
            // The id is set on the caller's model before the insert, so it stays set even when
            // this method returns string.Empty.
            model.Id = NewID();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into scheduling_content  ");
            strSql.Append("(id,schedulingId,programId,name,beginTime,endTime) ");
            strSql.Append("values (@id,@schedulingId,@programId,@name,@beginTime,@endTime) ");
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@id", DbType.String,64,model.Id),
					DbHelper.MakeInParameter("@schedulingId", DbType.String,64,model.SchedulingId),
					DbHelper.MakeInParameter("@programId", DbType.String,64,model.ProgramId),
					DbHelper.MakeInParameter("@name", DbType.String,128,model.Name),
					DbHelper.MakeInParameter("@beginTime", DbType.DateTime,64,model.BeginTime),
					DbHelper.MakeInParameter("@endTime", DbType.DateTime,64,model.EndTime)
			};
           // Exactly one affected row returns the new id; anything else returns an empty string.
           return DbHelper.ExecuteNonQuery(connection, CommandType.Text,strSql.ToString(), parameters) == 1 ? model.Id : string.Empty;
        }

        public bool Delete(List<string> ids, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from scheduling_content ");
            // The ids are joined with commas and matched by FIND_IN_SET, so ids must not contain
            // commas: ids a and b are sent as a,b. An empty list sends an empty string, which
            // matches nothing, so the method returns false.
            strSql.Append("where FIND_IN_SET(id, @ids) ");
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@ids", DbType.String,1000,string.Join(",",ids.ToArray()))
			};
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters) > 0;
        }

        public bool DeleteBySchedulingId(string schedulingId, DbConnection connection)
        {
            string strSql = "delete from scheduling_content where schedulingId = @schedulingId ";
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@schedulingId", DbType.String,64,schedulingId)
			};
            // False when the scheduling had no content rows, which is not an error by itself.
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql, parameters) > 0;
        }

        public bool Modify(SchedulingContentModel model, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update scheduling_content set ");
            // id is set to its own value, so the row's id never changes; the where clause selects
            // the row by model.Id.
            strSql.Append("id=@id,schedulingId=@schedulingId,programId=@programId,name=@name,beginTime=@beginTime,endTime=@endTime ");
            strSql.Append("where id=@id ");
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@id", DbType.String,64,model.Id),
					DbHelper.MakeInParameter("@schedulingId", DbType.String,64,model.SchedulingId),
					DbHelper.MakeInParameter("@programId", DbType.String,64,model.ProgramId),
					DbHelper.MakeInParameter("@name", DbType.String,128,model.Name),
					DbHelper.MakeInParameter("@beginTime", DbType.DateTime,64,model.BeginTime),
					DbHelper.MakeInParameter("@endTime", DbType.DateTime,64,model.EndTime)
			};
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters) == 1;
        }

        public List<SchedulingContentModel> FindAll(DbConnection connection)
        {
            List<SchedulingContentModel> models = new List<SchedulingContentModel>();
            string strSql = "select id,schedulingId,programId,name,beginTime,endTime from scheduling_content ";
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, strSql))
            {
                while (dr.Read())
                {
                    SchedulingContentModel model = new SchedulingContentModel();
                   
                    model.Id = dr["id"].ToString();
                    model.SchedulingId = dr["schedulingId"].ToString();
                    model.ProgramId = dr["programId"].ToString();
                    model.Name = dr["name"].ToString();
                    // An empty or NULL time is replaced by the current time instead of failing, so
                    // such a row reads back as if it began or ended at the moment of reading; any
                    // other value goes through DateTime.Parse.
                    model.BeginTime = string.IsNullOrEmpty(dr["beginTime"].ToString()) ? DateTime.Now : DateTime.Parse(dr["beginTime"].ToString());
                    model.EndTime = string.IsNullOrEmpty(dr["endTime"].ToString()) ? DateTime.Now : DateTime.Parse(dr["endTime"].ToString());
                    models.Add(model);
                }
            }
            return models;
        }

        public List<SchedulingContentModel> FindBySchedulingId(string schedulingId, int start, int limit, out int total, DbConnection connection)
        {
           List<SchedulingContentModel> models = new List<SchedulingContentModel>();

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,schedulingId,programId,name,beginTime,endTime from scheduling_content ");
            // start and limit are ints, so concatenating them into limit offset,count only ever
            // inserts numbers. There is no order by, so the rows on a given page follow the
            // database's row order.
            strSql.Append("where schedulingId=@schedulingId limit " + start + "," + limit + "");
            string totalSql = "select id,schedulingId,programId,name,beginTime,endTime from scheduling_content ";
            totalSql += "where schedulingId=@schedulingId ";
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@schedulingId", DbType.String, 64, schedulingId)			
			};
            List<SchedulingContentModel> totalModels = new List<SchedulingContentModel>();
            // This first query reads every row of the scheduling only so that they can be counted.
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(totalSql), parameters))
            {
                while (dr.Read())
                {
                    SchedulingContentModel model = new SchedulingContentModel();
                    model.Id = dr["id"].ToString();
                    model.SchedulingId = dr["schedulingId"].ToString();
                    model.ProgramId = dr["programId"].ToString();
                    model.Name = dr["name"].ToString();
                    model.BeginTime = string.IsNullOrEmpty(dr["beginTime"].ToString()) ? DateTime.Now : DateTime.Parse(dr["beginTime"].ToString());
                    model.EndTime = string.IsNullOrEmpty(dr["endTime"].ToString()) ? DateTime.Now : DateTime.Parse(dr["endTime"].ToString());
                    totalModels.Add(model);
                }
            }

            // The same parameters array is passed again, so both queries filter by the same
            // schedulingId.
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                while (dr.Read())
                {
                    SchedulingContentModel model = new SchedulingContentModel();
                    model.Id = dr["id"].ToString();
                    model.SchedulingId = dr["schedulingId"].ToString();
                    model.ProgramId = dr["programId"].ToString();
                    model.Name = dr["name"].ToString();
                    model.BeginTime = string.IsNullOrEmpty(dr["beginTime"].ToString()) ? DateTime.Now : DateTime.Parse(dr["beginTime"].ToString());
                    model.EndTime = string.IsNullOrEmpty(dr["endTime"].ToString()) ? DateTime.Now : DateTime.Parse(dr["endTime"].ToString());
                    models.Add(model);
                }
            }

            // total counts all rows of the scheduling, not just the page: 25 rows with start 10
            // and limit 10 give a total of 25 and a list of the 11th to 20th rows.
            total = totalModels.Count;
            return models;
        }

        #endregion
    }
}
