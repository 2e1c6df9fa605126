/*
 * Reads and writes time_line rows, which link a program line (plineId) to elements (eleId,
 * eleName), on a connection the caller supplies. Queries map each reader row to a TimeLineModel
 * through DbHelper.MappingModel. Add assigns an id when the model lacks one and hands that id
 * back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using RendaDex.DBUtility;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// 添加时间线操作类
    /// </summary>
    public class TimeLineDAO:BaseDAO,IDAO.ITimeLineDAO
    {

        /// <summary>
        /// Returns all time_line rows for one program line. The list is empty rather than null when
        /// none exist.
        /// </summary>
        public List<TimeLineModel> FindByProgramLine(String programLineId, DbConnection connection)
        {
            List<TimeLineModel> list = new List<TimeLineModel>();
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select * from time_line where plineId=@plineId");
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@plineId", DbType.String,200 , programLineId),
			};
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), parameters))
            {
                while (reader.Read())
                {
                    TimeLineModel model = DbHelper.MappingModel<TimeLineModel>(reader);
                    // Rows that MappingModel returns as null are dropped rather than added to the
                    // list.
                    if (model != null)
                    {
                        list.Add(model);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 传id说明是代码里生成的id
        /// </summary>
        /// <param name="model"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public String Add(TimeLineModel model, DbConnection connection)
        {
            // A blank or whitespace ID is replaced with NewID() on the caller's own model object,
            // so the caller sees the generated id even if the insert fails.
            if (String.IsNullOrWhiteSpace(model.ID))
            {
                model.ID = NewID();
            }
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into time_line(");
            sbSql.Append("id,plineId,eleId,eleName");
            sbSql.Append(")");
            sbSql.Append(" values(");
            sbSql.Append("@id,@plineId,@eleId,@eleName");
            sbSql.Append(")");
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@id", DbType.String,50 , model.ID),
				DbHelper.MakeInParameter("@plineId", DbType.String,50 , model.PlineId),
				DbHelper.MakeInParameter("@eleId", DbType.String,50 , model.EleId),
				DbHelper.MakeInParameter("@eleName", DbType.String,50 , model.EleName),
				};
            // Success means exactly one inserted row, and then the id is returned. Any other count
            // returns String.Empty, so callers test for an empty string rather than null.
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters) ? model.ID: String.Empty;
        }

        /// <summary>
        /// Deletes by model.ID and reports true only when exactly one row was removed. Zero
        /// matches, or more than one, give false.
        /// </summary>
        public bool Delete(TimeLineModel model, DbConnection connection)
        {
            String sql = "delete from time_line where id=@id";
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@id", DbType.String, 200, model.ID)
            };
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters);

        }

        /// <summary>
        /// Removes every row of the program line and returns true if at least one was deleted. A
        /// line with no rows returns false.
        /// </summary>
        public bool DeleteByProgramLine(String plineId, DbConnection connection)
        {
             String sql = "delete from time_line where plineId=@plineId";
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@plineId", DbType.String, 200, plineId)
            };
            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters);
        }

        /// <summary>
        /// Returns null when no row has this id. If more than one row matched, each one replaces
        /// the last, so the final row read is returned.
        /// </summary>
        public TimeLineModel FindByID(String id, DbConnection connection)
        {
            TimeLineModel model = null;
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select * from time_line where id=@id");
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@id", DbType.String,200 , id),
			};
            using (DbDataReader reader=DbHelper.ExecuteReader(connection,CommandType.Text,PrepareSql(sbSql) ,parameters))
            {
                while (reader.Read())
                {
                    model = DbHelper.MappingModel<TimeLineModel>(reader);
                }
            }
            return model;
        }
    }
}
