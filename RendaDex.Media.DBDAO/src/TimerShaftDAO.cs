/*
 * Maintains the links between users and time slots held in timesolt_recipe_user_ref: it finds,
 * inserts, updates and deletes link rows, and builds a grid of the users on one slot. Each method
 * builds SQL text, passes it through PrepareSql and runs it through DbHelper with named parameters
 * on the caller's connection. Reads map rows into TimeSlotUserModel or TimeSlotUserGridModel and
 * skip rows the mapper returns as null. Writes succeed only when exactly one row is affected. The
 * timeSlotId column holds a time_part id, which is how the grid query reaches the part, timeline
 * and program line names.
 */
using RendaDex.Media.Web.BehindCode.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using RendaDex.DBUtility;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.DBDAO
{
    public class TimerShaftDAO : BaseDAO, ITimerShaftDAO
    {
        #region  与用户关联

        /// <summary>
        /// 查询时间片 根据userId
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public TimeSlotUserModel FindTimeSlotModelByUserId(string userId,string timeSlotId, DbConnection connection)
        {
            // Looks up the link for one user and one slot; only the first matching row is mapped,
            // and null comes back when the user is not linked to that slot.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from timesolt_recipe_user_ref where userId=@userId and timeSlotId=@timeSlotId");

            DbParameter[] parameters ={
				DbHelper.MakeInParameter("@userId",DbType.String,64, userId) ,
                DbHelper.MakeInParameter("@timeSlotId",DbType.String,64,timeSlotId) 
			};
            TimeSlotUserModel tusModel = null;
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql),parameters))
            {
                if (dr.Read())
                {
                     tusModel = DbHelper.MappingModel<TimeSlotUserModel>(dr);
                }
            }
            return tusModel;
        }
        /// <summary>
        /// 相关于用户
        /// </summary>
        /// <param name="rsu">实体类</param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool AssociatedUsers(TimeSlotUserModel rsu, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into timesolt_recipe_user_ref ");
            // order is bracketed because it is an SQL keyword; every statement here that names the
            // column quotes it the same way.
            strSql.Append("(id,userId,managerUserId,timeSlotId,[order],createTime,modifyTime) ");
            strSql.Append("values(@id,@userId,@managerUserId,@timeSlotId,@order,@createTime,@modifyTime)");

            // The id, both timestamps and the order all come from rsu; nothing is generated or
            // defaulted here, so the stored key is whatever rsu.Id holds.
            DbParameter[] parameters ={
				DbHelper.MakeInParameter("@id",DbType.String,64,rsu.Id) ,
                DbHelper.MakeInParameter("@userId",DbType.String,64,rsu.UserId) ,
                DbHelper.MakeInParameter("@managerUserId",DbType.String,64,rsu.ManagerUserId) ,
                DbHelper.MakeInParameter("@timeSlotId",DbType.String,64,rsu.TimeSlotId) ,
                DbHelper.MakeInParameter("@order",DbType.Int32,12,rsu.Order) ,
                DbHelper.MakeInParameter("@createTime",DbType.DateTime,40,rsu.CreateTime), 
                DbHelper.MakeInParameter("@modifyTime",DbType.DateTime,40,rsu.ModifyTime)
			    };
            // True only when exactly one row was inserted.
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
        }
        /// <summary>
        /// 根据Id解除关系
        /// </summary>
        /// <param name="id">关系Id</param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool DeleteAssociatedUsersById(string id, DbConnection connection)
        {
            // Removes one link by its own id, not by user or slot; true only when exactly one row
            // was removed.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from {timesolt_recipe_user_ref} where id=@id");

            DbParameter[] parameters = { DbHelper.MakeInParameter("@id", DbType.String, 64, id) };
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);

        }
        /// <summary>
        /// 根据Id修改
        /// </summary>
        /// <param name="tsu">实体类</param>
        /// <returns></returns>
        public bool ModifyAssociatedUsersById(TimeSlotUserModel tsu, DbConnection connection)
        {
            // Rewrites userId, timeSlotId, order and modifyTime of the link whose id is tsu.Id.
            // managerUserId and createTime are not in the statement and keep their stored values,
            // so ManagerUserId and CreateTime on the model have no effect.
            StringBuilder strSql = new StringBuilder();
            strSql.Append    ("update  {timesolt_recipe_user_ref}");
            strSql.Append(" set userId=@userId,timeSlotId=@timeSlotId,[order]=@order,modifyTime=@modifyTime");
            strSql.Append(" where id=@id");

            DbParameter[] parameters = {
				                           DbHelper.MakeInParameter("@id",DbType.String,64,tsu.Id) ,
                                           DbHelper.MakeInParameter("@userId",DbType.String,64,tsu.UserId), 
                                           DbHelper.MakeInParameter("@timeSlotId",DbType.String,64,tsu.TimeSlotId),
                                           DbHelper.MakeInParameter("@order",DbType.Int32,0,tsu.Order),
                                           DbHelper.MakeInParameter("@modifyTime",DbType.DateTime,0,tsu.ModifyTime)
			    };
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);

        }

        /// <summary>
        /// Sets the order of a single link. Only the first entry the dictionary enumerates is read:
        /// its key is taken as the link id and its value as the new order, and any further entries
        /// are ignored. For { "abc": "3" }, the link with id abc gets order 3. An empty dictionary
        /// passes null for both parameters.
        /// </summary>
        public bool ModifyOrderById(Dictionary<string, string> dic, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update  {timesolt_recipe_user_ref}");
            strSql.Append(" set [order]=@order");
            strSql.Append("  where id=@id");
           
            DbParameter[] parameters = {
				                           DbHelper.MakeInParameter("@id",DbType.String,64,dic.Keys.FirstOrDefault()) ,
                                           DbHelper.MakeInParameter("@order",DbType.String,64,dic.Values.FirstOrDefault())                                      
			    };
            // True only when exactly one link matched the id.
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);

        }

        /// <summary>
        /// 根据时间片Id得到关系
        /// </summary>
        /// <param name="timeSlotId">时间片Id</param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<TimeSlotUserModel> FindAssociatedUsersByTimeSlotId(string timeSlotId, DbConnection connection)
        {
            // Returns every link to the given slot; a slot with no links gives an empty list.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select *  from timesolt_recipe_user_ref where timeSlotId=@timeSlotId");

            DbParameter[] parameters ={
				                          DbHelper.MakeInParameter("@timeSlotId",DbType.String,64,timeSlotId)                                    
			                          };
            List<TimeSlotUserModel> listTimeSlotUserModel = new List<TimeSlotUserModel>();
            TimeSlotUserModel timeSlotUserModel = null;
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql),parameters))
            {
                while (dr.Read())
                {
                    timeSlotUserModel = DbHelper.MappingModel<TimeSlotUserModel>(dr);
                    if(timeSlotUserModel!=null)
                        listTimeSlotUserModel.Add(timeSlotUserModel);
                }
            }
            return listTimeSlotUserModel;
        }

        /// <summary>
        /// 根据时间片Id加载用户
        /// </summary>
        /// <param name="timePartId">时间片Id</param>
        /// <returns></returns>
        public List<TimeSlotUserGridModel> FindUsersByTimePartId(string timePartId, DbConnection connection)
        {
            var strSql = new StringBuilder();
            // distinct drops rows that are equal in all selected columns. For example, a user with
            // two recipes on the slot in states 1 and 2 gives two rows, while two recipes both in
            // state 1 give one.
            strSql.Append("select distinct trur.id,trur.userId,u.name as userName");
            strSql.Append(",rr.state,trur.managerUserId,trur.[order],trur.timeSlotId");
            strSql.Append(",trur.createTime,trur.modifyTime");
            strSql.Append(",pl.ProgramName as ProgramName,tp.name as timepartname");
            // Every join is a left join starting from the link table, so each link on the slot
            // appears even when its user, recipe, part, timeline or program line row is missing;
            // those columns then come back null.
            strSql.Append(" from timesolt_recipe_user_ref as trur");
            strSql.Append(" left join user as u on u.id = trur.userId");
            // A recipe matches when it was created by the linked user for the same slot; it
            // supplies the state column.
            strSql.Append(" left join resource_recipe as rr");
            strSql.Append(" on trur.userId = rr.createUserId and rr.timepartid=trur.timeslotid");
            // The chain from link to time_part, time_line and program_line supplies the part name
            // as timepartname and the program's ProgramName.
            strSql.Append(" left join time_part tp");
            strSql.Append(" on trur.timeSlotId=tp.id");
            strSql.Append("  left join time_line tl on tl.id=tp.lineid ");
            strSql.Append(" left join program_line pl on pl.id=tl.plineid");
            strSql.Append(" where trur.timeSlotId=@timeSlotId");

            DbParameter[] parameters ={
				                          DbHelper.MakeInParameter("@timeSlotId",DbType.String,64,timePartId)                                    
			                          };
            List<TimeSlotUserGridModel> listTimeSlotUserModel = new List<TimeSlotUserGridModel>();
            TimeSlotUserGridModel timeSlotUserModel = null;
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                while (dr.Read())
                {
                    timeSlotUserModel = DbHelper.MappingModel<TimeSlotUserGridModel>(dr);
                    if (timeSlotUserModel != null)
                        listTimeSlotUserModel.Add(timeSlotUserModel);
                }
            }
            return listTimeSlotUserModel;

           
        }

        #endregion
    }
}
