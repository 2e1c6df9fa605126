/*
 * Reads and writes rows of the time_part table, each mapped to a TimePartModel, through DbHelper
 * on a connection passed in by the caller. Every statement is built as text, run through
 * PrepareSql and executed with named parameters, so caller values are bound as parameters rather
 * than spliced into the SQL string. Parts are looked up by their id, by timeline (the lineId
 * column), or by user through the link table timesolt_recipe_user_ref. Writes report success by
 * comparing the affected row count with an expected value. The class declares no fields of its
 * own.
 */
using RendaDex.DBUtility;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data;  
using System.Data.Common;
using System.Linq;
  
using System.Text;

namespace RendaDex.Media.DBDAO
{
    public class TimePartDAO : BaseDAO, ITimePartDAO
    {
        /// <summary>
        /// Returns every part whose lineId equals timelineId, in whatever order the database yields
        /// them, since the query has no order by. A timeline with no parts gives an empty list,
        /// never null.
        /// </summary>
        public List<RendaDex.Media.Model.DB.TimePartModel> FindByTimeLine(string timelineId, DbConnection connection)
        {
            List<RendaDex.Media.Model.DB.TimePartModel> list = new List<RendaDex.Media.Model.DB.TimePartModel>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from time_part where lineId=@lineId");
            DbParameter[] parameters ={
				DbHelper.MakeInParameter("@lineId",DbType.String,200, timelineId)
			};
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                while (dr.Read())
                {
                    // Rows the mapper turns into null are skipped, so the list can be shorter than
                    // the result set.
                    RendaDex.Media.Model.DB.TimePartModel model = DbHelper.MappingModel<RendaDex.Media.Model.DB.TimePartModel>(dr);
                    if (model != null)
                    {
                        list.Add(model);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 根据主键ID返回时间片对象
        /// </summary>
        /// <param name="id">主键值</param>
        /// <returns>实体类对象</returns>
        public RendaDex.Media.Model.DB.TimePartModel FindByID(string id, DbConnection connection)
        {
            // Stays null unless a row is found, so a missing id returns null rather than throwing.
            RendaDex.Media.Model.DB.TimePartModel model = null;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from time_part where id=@id");
            DbParameter[] param ={                 
                DbHelper.MakeInParameter("@id",DbType.String,200,id)                
                                  };
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), param))
            {
                // Only the first row is read; id is the key, so at most one row is expected.
                if (dr.Read())
                {
                    model = DbHelper.MappingModel<RendaDex.Media.Model.DB.TimePartModel>(dr);
                }
            }

            return model;
        }



        #region 添加
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="model">实体类对象</param>
        /// <returns>返回ID,空串表示未插入数据</returns>
        public string Add(RendaDex.Media.Model.DB.TimePartModel model, DbConnection connection)
        {
            // A null model fails before any SQL is built or sent.
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            // A blank or whitespace ID is replaced with NewID() and written back into the caller's
            // model, so afterwards model.ID holds that key even if the insert does not succeed.
            if (string.IsNullOrWhiteSpace(model.ID))
            {
                model.ID =NewID();
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into time_part(");
            strSql.Append("id,lineId,name,isTiming,begintime,length,mode,remark");
            strSql.Append(")");
            strSql.Append(" values(");
            strSql.Append("@id,@lineId,@name,@isTiming,@begintime,@length,@mode,@remark");
            strSql.Append(")");
            // Each parameter matches one placeholder in the values list above; length is bound as
            // Int32 and every other column as a string.
            DbParameter[] parameters ={
				DbHelper.MakeInParameter("@id",DbType.String,50,model.ID) ,
                 DbHelper.MakeInParameter("@lineId",DbType.String,50,model.LineId) ,
                 DbHelper.MakeInParameter("@name",DbType.String,50,model.Name) ,
                 DbHelper.MakeInParameter("@isTiming",DbType.String,50,model.IsTiming) ,
                 DbHelper.MakeInParameter("@begintime",DbType.String,50,model.Begintime) ,
                 DbHelper.MakeInParameter("@length",DbType.Int32,50,model.Length) ,
                 DbHelper.MakeInParameter("@mode",DbType.String,50,model.Mode) ,
                 DbHelper.MakeInParameter("@remark",DbType.String,50,model.Remark) 
			    }; 
            int rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);              
            // Exactly one affected row counts as success and returns the ID; any other count
            // returns string.Empty, the documented signal for nothing inserted. Database errors
            // are not caught here and reach the caller.
            if (rows == 1)
              return model.ID;      
            else
                return string.Empty;
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model">实体类</param>
        /// <returns>是否成功</returns>
        public bool Modify(RendaDex.Media.Model.DB.TimePartModel model, DbConnection connection)
        {
            // Overwrites every column except id with the model's values, so a caller changing one
            // field must pass a fully loaded model or the other columns take whatever the model
            // holds.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update time_part set ");

            strSql.Append("lineId=@lineId,name=@name,isTiming=@isTiming,");
            strSql.Append("begintime=@begintime,length=@length,mode=@mode,remark=@remark ");

            strSql.Append("where id=@id");
            DbParameter[] parameters ={
				DbHelper.MakeInParameter("@id",DbType.String,50,model.ID) ,
                DbHelper.MakeInParameter("@lineId",DbType.String,50,model.LineId) ,
                 DbHelper.MakeInParameter("@name",DbType.String,50,model.Name) ,
                 DbHelper.MakeInParameter("@isTiming",DbType.String,50,model.IsTiming) ,
                 DbHelper.MakeInParameter("@begintime",DbType.String,50,model.Begintime) ,
                 DbHelper.MakeInParameter("@length",DbType.Int32,50,model.Length) ,
                 DbHelper.MakeInParameter("@mode",DbType.String,50,model.Mode) ,
                 DbHelper.MakeInParameter("@remark",DbType.String,50,model.Remark) 
			    };
            // True only when exactly one row changed; an id with no stored row gives false.
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="model">实体类</param>
        /// <returns>是否成功</returns>
        public bool Delete(RendaDex.Media.Model.DB.TimePartModel model, DbConnection connection)
        {
            // Only model.ID is used; the other properties of the model play no part in the delete.
            string strSql = "delete from time_part where id=@id";
            DbParameter[] param ={                 
                DbHelper.MakeInParameter("@id",DbType.String,200,model.ID)                
                                  };
            // A missing id deletes nothing and returns false.
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), param);
        }
        /// <summary>
        /// 根据实体类ID删除对象
        /// </summary>
        /// <param name="id">实体类ID</param>
        /// <returns>是否成功</returns>
        public bool DeleteById(string id, DbConnection connection)
        {
            string strSql = "delete from time_part where id=@id";
            DbParameter[] param ={
                                     DbHelper.MakeInParameter("@id",DbType.String,200,id)                
                                  };
            // Same rule as Delete: true only when exactly one row was removed.
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), param);
        }
        #endregion

        /// <summary>
        /// Removes all parts of one timeline in a single statement, unlike Delete and DeleteById,
        /// which expect exactly one row.
        /// </summary>
        public bool DeleteByTimeLine(string timeline, DbConnection connection)
        {
            string strSql = "delete from time_part where lineId=@lineId";
            DbParameter[] param ={
                  DbHelper.MakeInParameter("@lineId",DbType.String,200,timeline)                
                                  };
            // True once the delete has run, whether the timeline had no, one or several parts.
            return 0 <= DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), param);
        }


        /// <summary>
        /// Returns the parts linked to userId, reading only time_part columns (b.*) through an
        /// inner join on the link table's timeSlotId. Each link row yields one entry, so a part
        /// linked twice to the same user appears twice, and a link whose part row is gone yields
        /// nothing.
        /// </summary>
        public List<TimePartModel> FindByUser(string userId, DbConnection connection)
        {
            List<TimePartModel> list = new List<TimePartModel>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select b.* from timesolt_recipe_user_ref a inner join time_part b on a.timeSlotId=b.id where a.userId=@userId");
           
            DbParameter[] parameters ={
				DbHelper.MakeInParameter("@userId",DbType.String,200, userId)
			};
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                while (dr.Read())
                {
                    RendaDex.Media.Model.DB.TimePartModel model = DbHelper.MappingModel<RendaDex.Media.Model.DB.TimePartModel>(dr);
                    if (model != null)
                    {
                        list.Add(model);
                    }
                }
            }
            return list;
        }
    }
}
