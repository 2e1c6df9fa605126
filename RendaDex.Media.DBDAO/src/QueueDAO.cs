/*
 * Reads and writes rows of the queue_send table as QueueModel objects, with every call running on
 * the DbConnection the caller passes in. Add works as an upsert: it looks the row up through
 * FindByID, then either rewrites every column or inserts a new row. PageFind, FindUnSend and
 * GetQueueData join player on deviceId to fill PlayerName and map each column the same way. isSend
 * is stored as "y" or "n", and the send-state and count updates take a batch of ids as one
 * comma-separated string matched with FIND_IN_SET.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RendaDex.DBUtility;
using System.Data.Common;
using System.Data;
using RendaDex.Media.Model.SecondaryDB;
using RendaDex.Media.IDAO;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// Every statement here passes its SQL through PrepareSql before execution, and the caller's
    /// connection is used as given; this class never opens or closes it.
    /// </summary>
    internal class QueueDAO : BaseDAO, IQueueDAO
    {
        public QueueModel FindByID(string id, DbConnection connection)
        {
            // A null or empty id returns null without querying. Otherwise the numeric and date
            // columns go through int.Parse and DateTime.Parse on their string form, so a DBNull
            // value (which turns into an empty string) throws FormatException instead of yielding
            // a default.
            if (string.IsNullOrEmpty(id)) return null;
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select * from queue_send where id = @id");
            using (DbDataReader reader = DbHelper.ExecuteReader(connection,
                CommandType.Text, 
                PrepareSql(sbSql),
                DbHelper.MakeInParameter("@id", DbType.String, 64, id)))
            {
                // This loop acts as an if: the return inside ends the method on the first row, and
                // null is returned only when no row matches.
                while (reader.Read())
                {
                    QueueModel model = new QueueModel();
                    model.Id = reader["id"].ToString();
                    model.DeivceId = reader["deviceId"].ToString();
                    model.AllCount = int.Parse(reader["allCount"].ToString());
                    model.Business = reader["business"].ToString();
                    model.BusinessCount = int.Parse(reader["businessCount"].ToString());
                    model.CreateTime = DateTime.Parse(reader["createTime"].ToString());
                    // Only the exact string "y" counts as sent; "n", empty or any other stored
                    // value maps to false.
                    model.IsSend = (reader["isSend"].ToString() == "y");
                    model.Number = reader["number"].ToString();
                    model.Window = reader["window"].ToString();
                    return model;
                }
                return null;
            }
        }

        /// <summary>
        /// Upsert keyed on Id. A missing Id is filled in with NewID on the caller's own model, so
        /// the caller can read the new id afterwards. The return value is that id when exactly one
        /// row was affected, and string.Empty otherwise.
        /// </summary>
        public string Add(QueueModel model, DbConnection connection)
        {
            if (string.IsNullOrEmpty(model.Id))
            {
                model.Id = this.NewID();
            }
            StringBuilder sbSql = new StringBuilder();
            int row = 0;
            // The existence check and the write are two separate statements on the same
            // connection; whether a row with this id exists decides between the update and the
            // insert branch.
            QueueModel existModel = FindByID(model.Id, connection);
            if (existModel != null)
            {
                // Copies every incoming value onto the loaded record. The update parameters below
                // read from existModel, which now holds model's values, and its Id already equals
                // model.Id.
                existModel.IsSend = model.IsSend;
                existModel.Number = model.Number;
                existModel.CreateTime = model.CreateTime;
                existModel.Business = model.Business;
                existModel.Window = model.Window;
                existModel.BusinessCount = model.BusinessCount;
                existModel.AllCount = model.AllCount;
                existModel.DeivceId = model.DeivceId;
                //修改更新
                sbSql.Append(@"update queue_send set
                                deviceId=@deviceId, 
                                number=@number,
                                window=@window,
                                business=@business,
                                createTime=@createTime,
                                businessCount=@businessCount,
                                allCount=@allCount,
                                isSend=@isSend");
                sbSql.Append(" where id = @id");
                // Sizes follow the column widths used throughout this class: 64 for ids, 100 for
                // number, 20 for window and business. IsSend is encoded as "y"/"n" to match what
                // the readers compare against.
                DbParameter[] dbParams =  {
                    DbHelper.MakeInParameter("@id",DbType.String,64,existModel.Id),
                    DbHelper.MakeInParameter("@deviceId",DbType.String,64,existModel.DeivceId),
                    DbHelper.MakeInParameter("@number",DbType.String,100,existModel.Number),
                    DbHelper.MakeInParameter("@window",DbType.String,20,existModel.Window),
                    DbHelper.MakeInParameter("@business",DbType.String,20,existModel.Business),
                    DbHelper.MakeInParameter("@createTime",DbType.DateTime,50,existModel.CreateTime),
                    DbHelper.MakeInParameter("@businessCount",DbType.Int32,50,existModel.BusinessCount),
                    DbHelper.MakeInParameter("@allCount",DbType.Int32,50,existModel.AllCount),
                    DbHelper.MakeInParameter("@isSend",DbType.String,1,existModel.IsSend ? "y" : "n")
                    };
                // The row count decides the return value below, so an update that matches nothing
                // makes Add return an empty string.
                row = DbHelper.ExecuteNonQuery(connection, CommandType.Text,
                    PrepareSql(sbSql), dbParams);
            }
            else
            {
                //新增插入
                sbSql.Append("insert into queue_send ( ");
                sbSql.Append("id,deviceId,number,window,business,createTime,businessCount,allCount,isSend ");
                sbSql.Append(") ");
                sbSql.Append("values( ");
                sbSql.Append("@id,@deviceId,@number,@window,@business,@createTime,@businessCount,@allCount,@isSend ");
                sbSql.Append(")");
                // Insert values come straight from model, including an Id that NewID may have just
                // generated.
                DbParameter[] dbParams =  {
                                              DbHelper.MakeInParameter("@id",DbType.String,64,model.Id),
                                              DbHelper.MakeInParameter("@deviceId",DbType.String,64,model.DeivceId),
                                              DbHelper.MakeInParameter("@number",DbType.String,100,model.Number),
                                              DbHelper.MakeInParameter("@window",DbType.String,20,model.Window),
                                              DbHelper.MakeInParameter("@business",DbType.String,20,model.Business),
                                              DbHelper.MakeInParameter("@createTime",DbType.DateTime,50,model.CreateTime),
                                              DbHelper.MakeInParameter("@businessCount",DbType.Int32,50,model.BusinessCount),
                                              DbHelper.MakeInParameter("@allCount",DbType.Int32,50,model.AllCount),
                                              DbHelper.MakeInParameter("@isSend",DbType.String,1,model.IsSend ? "y" : "n")
                                          };
                row = DbHelper.ExecuteNonQuery(connection, CommandType.Text,
                    PrepareSql(sbSql), dbParams);
            }
            
            // Any count other than 1 gives string.Empty. For example, 0 means the update matched
            // no row, so callers test for success by checking for a non-empty result.
            if (row == 1) return model.Id;
            else return string.Empty;
        }

        /// <summary>
        /// True when at least one row was removed; an unknown id gives false rather than an
        /// exception.
        /// </summary>
        public bool Delete(string id, DbConnection connection)
        {
            string sql = "delete from queue_send where id=@id";
            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text,
                PrepareSql(sql),
                DbHelper.MakeInParameter("@id", DbType.String, 64, id));
        }

        /// <summary>
        /// Only rows whose deviceId has a matching player row are returned, because of the inner
        /// join. filter, sort and direction are pasted into the SQL text as they are, so callers
        /// must pass finished SQL fragments. start and limit become MySQL's "limit offset,count";
        /// for example, start 20 and limit 10 returns the 21st to 30th rows.
        /// </summary>
        public IList<QueueModel> PageFind(int start, int limit, string sort, string direction, string filter, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            // The playerName alias is what fills PlayerName; the other fields are read from the
            // same wide row by column name.
            sbSql.Append("select *,p.name as playerName from queue_send qs ");
            sbSql.Append("inner join player p ");
            sbSql.Append("on qs.deviceId = p.deviceId ");
            // No space is needed before "where" because the join text ends with one; the filter
            // text itself carries no leading "where".
            if (!string.IsNullOrEmpty(filter)) sbSql.Append("where " + filter);
            // The leading space keeps "order by" apart from a filter that does not end in a space;
            // direction is used only when sort is given.
            if (!string.IsNullOrEmpty(sort)) sbSql.Append(string.Format(" order by {0} {1}", sort, direction));
            // Always applied, so a page size must be given; a limit of 0 returns an empty list.
            sbSql.Append(string.Format(" limit {0},{1}", start, limit));
            List<QueueModel> list = new List<QueueModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, 
                CommandType.Text, 
                PrepareSql(sbSql)))
            {
                while (reader.Read())
                {
                    QueueModel model = new QueueModel();
                    model.Id = reader["id"].ToString();
                    model.DeivceId = reader["deviceId"].ToString();
                    model.PlayerName = reader["playerName"].ToString();
                    model.AllCount = int.Parse(reader["allCount"].ToString());
                    model.Business = reader["business"].ToString();
                    model.BusinessCount = int.Parse(reader["businessCount"].ToString());
                    model.CreateTime = DateTime.Parse(reader["createTime"].ToString());
                    model.IsSend = (reader["isSend"].ToString() == "y");
                    model.Number = reader["number"].ToString();
                    model.Window = reader["window"].ToString();
                    list.Add(model);
                }
                return list;
            }
        }

        /// <summary>
        /// 查找未发送的信息
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public IList<QueueModel> FindUnSend(string deviceId, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select *,p.name as playerName from queue_send qs ");
            sbSql.Append("inner join player p ");
            sbSql.Append("on qs.deviceId = p.deviceId ");
            // Only rows still marked 'n' for this one device are returned, oldest createtime
            // first, so items come back in the order they were queued.
            sbSql.Append("where qs.isSend = 'n' and qs.deviceId = @deviceId order by qs.createtime asc");
            DbParameter[] dbParams =
            {
                DbHelper.MakeInParameter("@deviceId",DbType.String,64,deviceId)
            };
            // The result is an empty list, never null, when the device has nothing pending.
            List<QueueModel> list = new List<QueueModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection,
                CommandType.Text, 
                PrepareSql(sbSql),
                dbParams))
            {
                while (reader.Read())
                {
                    QueueModel model = new QueueModel();
                    model.Id = reader["id"].ToString();
                    model.DeivceId = reader["deviceId"].ToString();
                    model.PlayerName = reader["playerName"].ToString();
                    model.AllCount = int.Parse(reader["allCount"].ToString());
                    model.Business = reader["business"].ToString();
                    model.BusinessCount = int.Parse(reader["businessCount"].ToString());
                    model.CreateTime = DateTime.Parse(reader["createTime"].ToString());
                    model.IsSend = (reader["isSend"].ToString() == "y");
                    model.Number = reader["number"].ToString();
                    model.Window = reader["window"].ToString();
                    list.Add(model);
                }
                return list;
            }
        }

        /// <summary>
        /// 设置为已发送状态
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool SetSendState(List<string> ids, DbConnection connection)
        {
            // Marks every listed id as sent in one statement. The ids are joined as "a,b,c" and
            // FIND_IN_SET matches each row's id against that list, so an id containing a comma can
            // never match. An empty list joins to "" and updates nothing. The parameter is
            // declared with size 1000; for example, fifteen 64-character ids take 974 characters.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update queue_send set isSend = 'y' ");
            sbSql.Append("where FIND_IN_SET(id, @ids) ");
            DbParameter[] dbParams = 
            {
                DbHelper.MakeInParameter("@ids",DbType.String,1000,string.Join(",", ids.ToArray()))
            };
            return 0 < DbHelper.ExecuteNonQuery(connection,
                CommandType.Text, PrepareSql(sbSql), dbParams);
        }

        /// <summary>
        /// The reverse of SetSendState: it puts the listed rows back to 'n' so that FindUnSend
        /// returns them again.
        /// </summary>
        private bool SetSendStateN(List<string> ids, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update queue_send set isSend = 'n' ");
            sbSql.Append("where FIND_IN_SET(id, @ids) ");
            DbParameter[] dbParams = 
            {
                DbHelper.MakeInParameter("@ids",DbType.String,1000,string.Join(",", ids.ToArray()))
            };
            return 0 < DbHelper.ExecuteNonQuery(connection,
                CommandType.Text, PrepareSql(sbSql), dbParams);
        }

        /// <summary>
        /// Only each model's Id is used, and the rows are reset to unsent ('n') through
        /// SetSendStateN. An empty list reaches the database as an empty id string and returns
        /// false.
        /// </summary>
        public bool UpdateSendState(List<QueueModel> modes, DbConnection connection)
        {
            List<string> ids = new List<string>();
            foreach (QueueModel model in modes)
            {
                ids.Add(model.Id);
            }
            return SetSendStateN(ids, connection);
        }

        /// <summary>
        /// Runs one UPDATE per model, so n models cost n round trips; an empty list returns false
        /// without touching the database.
        /// </summary>
        public bool UpdateBusinessCount(List<QueueModel> modes, DbConnection connection)
        {
            // Each row gets its own model's count; true when any row was updated.
            bool updated = false;
            foreach (QueueModel model in modes)
            {
                // The non-short-circuit |= still calls the update for every model after an earlier
                // one has succeeded.
                updated |= SetUpdateBusinessCountN(new List<string> { model.Id }, model.BusinessCount, connection);
            }
            return updated;
        }

        /// <summary>
        /// Sets the same businessCount on every id in the list; UpdateBusinessCount always passes a
        /// single id, so each row gets its own value.
        /// </summary>
        private bool SetUpdateBusinessCountN(List<string> ids, int businessCount, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update queue_send set businessCount = @v ");
            sbSql.Append("where FIND_IN_SET(id, @ids) ");
            DbParameter[] dbParams = 
            {
                DbHelper.MakeInParameter("@v",DbType.Int32,100,businessCount),
                DbHelper.MakeInParameter("@ids",DbType.String,1000,string.Join(",", ids.ToArray()))
            };
            return 0 < DbHelper.ExecuteNonQuery(connection,
                CommandType.Text, PrepareSql(sbSql), dbParams);
        }


        /// <summary>
        /// Newest rows first. Both values are bound as Int32 parameters into "limit offset,count",
        /// so lastIndex is a row count rather than an end position; for example, 0 and 20 return
        /// the 20 most recent rows.
        /// </summary>
        public List<QueueModel> GetQueueData(int startIndex, int lastIndex, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append(@"select *,p.name as playerName from queue_send qs inner join player p
            on qs.deviceId = p.deviceId order by qs.createTime desc limit @startIndex,@lastIndex");
            DbParameter[] dbParams = 
            {
                DbHelper.MakeInParameter("@startIndex",DbType.Int32,50,startIndex),
                DbHelper.MakeInParameter("@lastIndex",DbType.Int32,50,lastIndex)
            };
            // Rows are mapped exactly as in PageFind, and an empty page gives an empty list.
            List<QueueModel> list = new List<QueueModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection,
                CommandType.Text,
                PrepareSql(sbSql),
                dbParams))
            {
                while (reader.Read())
                {
                    QueueModel model = new QueueModel();
                    model.Id = reader["id"].ToString();
                    model.DeivceId = reader["deviceId"].ToString();
                    model.PlayerName = reader["playerName"].ToString();
                    model.AllCount = int.Parse(reader["allCount"].ToString());
                    model.Business = reader["business"].ToString();
                    model.BusinessCount = int.Parse(reader["businessCount"].ToString());
                    model.CreateTime = DateTime.Parse(reader["createTime"].ToString());
                    model.IsSend = (reader["isSend"].ToString() == "y");
                    model.Number = reader["number"].ToString();
                    model.Window = reader["window"].ToString();
                    list.Add(model);
                }
                return list;
            }
        }
    }
}
