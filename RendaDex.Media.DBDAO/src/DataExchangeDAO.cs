/*
 * Keeps pending data-exchange records in DataExchange and moves finished ones into
 * DataExchangeLog. Add creates a live record. SetState marks it finished (1) or failed (2), writes
 * a log copy, then deletes the live row. ClearTimeout finds state-0 records older than a cutoff
 * and fails them through SetState. Lookups read columns by position, so each SELECT's column order
 * must match its reader calls.
 */
using System;
using System.Collections.Generic;
using RendaDex.Media.Model.DB;
using System.Data;
using RendaDex.DBUtility;
using System.Data.Common;

namespace RendaDex.Media.DBDAO
{
    public class DataExchangeDAO : BaseDAO, IDAO.IDataExchangeDAO
    {
        private const string TABLENORMAL = "DataExchange";
        private const string TABLELOG = "DataExchangeLog";

        /// <summary>
        /// Fills in a new GUID when the model has no Id. This changes the caller's object, so the
        /// caller sees the generated Id too. Returns that Id on success, or an empty string when no
        /// row was inserted.
        /// </summary>
        public string Add(DataExchangeModel model, DbConnection connection)
        {
            if (string.IsNullOrEmpty(model.Id))
            {
                model.Id = Guid.NewGuid().ToString();
            }
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.AppendFormat("INSERT INTO {0}", TABLENORMAL);
            strSql.Append("(`Id`, `TargetId`,`Category`, `Type`, `InTime`, `State`, `OutTime`, `Content`)");
            strSql.Append(" VALUES (?id, ?tid, ?cat,?type, ?in, ?state, ?out, ?content)");

            DbParameter[] dbParameters = {
					DbHelper.MakeInParameter("?id", DbType.String,64,model.Id),
					DbHelper.MakeInParameter("?tid", DbType.String,64,model.TargetId),
                    DbHelper.MakeInParameter("?cat", DbType.Int32,4,model.Category),
                    DbHelper.MakeInParameter("?type",DbType.Int32,4,model.Type),
					DbHelper.MakeInParameter("?in",DbType.DateTime,0,model.InTime),
					DbHelper.MakeInParameter("?state", DbType.Int32,4,model.State),
					DbHelper.MakeInParameter("?out", DbType.DateTime,0,model.OutTime),
					DbHelper.MakeInParameter("?content", DbType.String, Int32.MaxValue,model.Content)
					};

            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), dbParameters) > 0 ? model.Id : string.Empty;
        }

        /// <summary>
        /// 设置交换数据状态
        /// </summary>
        /// <param name="state">0=action, 1=success, 2=fail</param>
        public void SetState(string id, int state, DbConnection connection)
        {
            // Loads the live row first. Its fields become the log copy, and a missing row throws
            // before anything changes.
            DataExchangeModel model = FindById(id, connection);
            if (model == null)
            {
                throw new ArgumentNullException("指定ID的交换数据不存在！");
            }
            String strSql;
            DbParameter[] dbParameters = null;
            DateTime outTime = DateTime.Now;

            // Only success writes back to the live row, stamping state and outTime now. Setting
            // model.OutTime too lets the log copy carry the same time.
            if (state == 1)
            {
                strSql = string.Format("update {0} set state=?state,outTime=?out where Id=?id", TABLENORMAL);
                dbParameters = new DbParameter[] { 
                        DbHelper.MakeInParameter("?state", DbType.Int32,4,state),
                        DbHelper.MakeInParameter("?id",DbType.String,64,id),
                        DbHelper.MakeInParameter("?out",DbType.DateTime,0,outTime)
                };
                DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql, dbParameters);
                model.OutTime = outTime;
            }

            // Any state other than 1 or 2 does nothing beyond the existence check above. For state
            // 2 the live row is not updated; the new state goes into the in-memory model only, so
            // it reaches the log.
            if (state == 2 || state == 1)
            {
                model.State = state;
                DataExchangeLogModel logModel = new DataExchangeLogModel(model);
                // The log insert runs before the delete, so a failing insert leaves the live row
                // in place rather than losing it. A failing delete after a good insert leaves the
                // record in both tables. Either exception is logged and not rethrown.
                try
                {
                    AddLog(logModel, connection);
                    DeleteById(id, connection);
                }
                catch (Exception e)
                {
                    nlog.Error(e);
                }
            }
        }

        /// <summary>
        /// 删除指定ID的交换数据
        /// </summary>
        public void DeleteById(string id, DbConnection connection)
        {
            string strSql = string.Format("delete from {0} where Id=?id", TABLENORMAL);
            DbParameter[] dbParameters ={ 
					DbHelper.MakeInParameter("?id", DbType.String,64,id)
			};
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql, dbParameters);
        }

        /// <summary>
        /// 查找指定ID的交换数据
        /// </summary>
        public DataExchangeModel FindById(string id, DbConnection connection)
        {
            // Returns null when no row has the id. The Id is taken from the argument, not read
            // back.
            DataExchangeModel model = null;

            string strSql = string.Format("select `TargetId`,`Category`,`Type`,`InTime`,`State`,`OutTime`,`Content` from {0} where Id=?id", TABLENORMAL);
            DbParameter[] dbParameters ={ 
					DbHelper.MakeInParameter("?id", DbType.String,64,id)
			};
            using (DbDataReader sdr = DbHelper.ExecuteReader(connection, CommandType.Text, strSql, dbParameters))
            {
                if (sdr.Read())
                {
                    model = new DataExchangeModel();
                    model.Id = id;
                    model.TargetId = sdr.GetString(0);
                    model.Category = sdr.GetInt32(1);
                    model.Type = sdr.GetInt32(2);
                    model.InTime = sdr.GetDateTime(3);
                    model.State = sdr.GetInt32(4);
                    // OutTime is the only column checked for NULL. A NULL in any other column
                    // makes its typed getter throw.
                    if (!sdr.IsDBNull(5))
                    {
                        model.OutTime = sdr.GetDateTime(5);
                    }
                    model.Content = sdr.GetString(6);
                }
            }
            return model;
        }

        /// <summary>
        /// 查找指定状态的所有交换数据
        /// </summary>
        public List<DataExchangeModel> FindByState(int state, DbConnection connection)
        {
            List<DataExchangeModel> ret = new List<DataExchangeModel>();
            // State is not selected; each model gets it from the argument. So column positions
            // here are shifted against FindById, with Id at 0 and Content still at 6.
            string strSql = string.Format("select `Id`,`TargetId`,`Category`,`Type`,`InTime`,`OutTime`,`Content` from {0} where `State`=?state", TABLENORMAL);
            DbParameter[] dbParameters ={ 
					DbHelper.MakeInParameter("?state", DbType.Int32,4,state)
			};
            using (DbDataReader sdr = DbHelper.ExecuteReader(connection, CommandType.Text, strSql, dbParameters))
            {
                DataExchangeModel model = null;
                while (sdr.Read())
                {
                    model = new DataExchangeModel();
                    model.Id = sdr.GetString(0);
                    model.TargetId = sdr.GetString(1);
                    model.Category = sdr.GetInt32(2);
                    model.Type = sdr.GetInt32(3);
                    model.InTime = sdr.GetDateTime(4);
                    model.State = state;
                    if (!sdr.IsDBNull(5))
                    {
                        model.OutTime = sdr.GetDateTime(5);
                    }
                    model.Content = sdr.GetString(6);
                    ret.Add(model);
                }
            }
            return ret;
        }

        /// <summary>
        /// 清除指定超时秒数的交换数据
        /// </summary>
        public void ClearTimeout(int timeoutSeconds, DbConnection connection)
        {
            // Only state-0 rows whose inTime is before now minus timeoutSeconds qualify. With 300
            // seconds at 12:00:00 the cutoff is 11:55:00.
            string strSql = string.Format("select id from {0} where state=?state and inTime<?dt", TABLENORMAL);
            DbParameter[] dbParameters ={ 
                    DbHelper.MakeInParameter("?state", DbType.Int32,4,0),
                    DbHelper.MakeInParameter("?dt",DbType.DateTime,0,DateTime.Now.AddSeconds(-timeoutSeconds))                    
					};
            // Ids are gathered and the reader closed before SetState runs, because SetState issues
            // its own commands on the same connection, which ADO.NET providers such as MySQL's
            // refuse while a reader is open.
            List<string> ids = new List<string>();
            using (DbDataReader sdr = DbHelper.ExecuteReader(connection, CommandType.Text, strSql, dbParameters))
            {
                while (sdr.Read())
                {
                    ids.Add(sdr.GetString(0));
                }
            }
            foreach (var id in ids)
            {
                // Each id goes through the full failure path: reload, log copy with state 2, then
                // delete.
                SetState(id, 2, connection);
            }
        }

        /// <summary>
        /// 添加一条交换数据日志
        /// </summary>
        public void AddLog(DataExchangeLogModel model, DbConnection connection)
        {
            // Writes the archived record, including LogTime, into the log table. Called by
            // SetState before the live row is removed.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.AppendFormat("INSERT INTO {0}", TABLELOG);
            strSql.Append("(`Id`, `TargetId`, `Category`,`Type`, `InTime`, `State`, `OutTime`, `Content`,`LogTime`)");
            strSql.Append(" VALUES (?id, ?tid,?cat, ?type, ?in, ?state, ?out, ?content,?ltime)");

            DbParameter[] dbParameters = {
					DbHelper.MakeInParameter("?id", DbType.String,64,model.Id),
					DbHelper.MakeInParameter("?tid", DbType.String,64,model.TargetId),
                    DbHelper.MakeInParameter("?cat",DbType.Int32,4,model.Category),
                    DbHelper.MakeInParameter("?type",DbType.Int32,4,model.Type),
					DbHelper.MakeInParameter("?in",DbType.DateTime,0,model.InTime),
					DbHelper.MakeInParameter("?state", DbType.Int32,4,model.State),
					DbHelper.MakeInParameter("?out", DbType.DateTime,0,model.OutTime),
					DbHelper.MakeInParameter("?content", DbType.String, Int32.MaxValue,model.Content),
                    DbHelper.MakeInParameter("?ltime",DbType.DateTime,0,model.LogTime)
					};

            DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), dbParameters);
        }
    }
}
