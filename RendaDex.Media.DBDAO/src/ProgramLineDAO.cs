/*
 * Stores rows of the program_line table, each holding a program id and name, begin and end times,
 * a weeks value and device ids, on a connection the caller supplies. Reads map rows with
 * DbHelper.MappingModel. Writes build parameterized SQL and report success only when exactly one
 * row is affected. Add fills these columns under a new id. ModifyProgramData later rewrites the
 * schedule columns plus playerIds and keeps programId and programName. ModifyProgramName renames
 * every row of one program.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using RendaDex.DBUtility;
using RendaDex.Media.Model.DB;
using RendaDex.Media.IDAO;
using RendaDex.Media.Constant;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// 节目数据操作
    /// </summary>
    public class ProgramLineDAO : BaseDAO, IProgramLineDAO
    {

        public List<ProgramLineModel> FindAll(DbConnection connection)
        {
            // Returns every row. A row for which MappingModel gives null is skipped, and an empty
            // table yields an empty list.
            var result = new List<ProgramLineModel>();

            StringBuilder sqlstr = new StringBuilder();
            sqlstr.Append("select * from program_line");

            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sqlstr)))
            {
                while (reader.Read())
                {
                    ProgramLineModel model = DbHelper.MappingModel<ProgramLineModel>(reader);
                    if (null != model)
                    {
                        result.Add(model);
                    }
                }
            }
            return result;
        }

        public ProgramLineModel FindByProgramId(string programId, DbConnection connection)
        {
            // The loop maps every matching row but keeps only the last. With several lines for one
            // program, the row read last is returned; with no match, the result is null.
            ProgramLineModel model = null;

            StringBuilder sqlstr = new StringBuilder();
            sqlstr.Append("select * from program_line where programId=@programId");
            DbParameter[] parameters = {
									       DbHelper.MakeInParameter("@programId", DbType.String, 200, programId)
			                        };
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sqlstr), parameters))
            {
                while (reader.Read())
                {
                    model = DbHelper.MappingModel<ProgramLineModel>(reader);
                }
            }
            return model;
        }

        public string Add(ProgramLineModel model, DbConnection connection)
        {
            // Inserts under a fresh id from NewID rather than model.ID and returns it, or
            // string.Empty when the insert did not affect exactly one row. playerIds is not among
            // the inserted columns, so it is first set through ModifyProgramData.
            string newGUID = NewID();
            StringBuilder sqlstr = new StringBuilder();
            sqlstr.Append("insert into program_line(");
            sqlstr.Append("id,programId,programName,begintime,endtime,weeks,deviceids");
            sqlstr.Append(")");
            sqlstr.Append(" values(");
            sqlstr.Append("@id,@programId,@programName,@begintime,@endtime,@weeks,@deviceids");
            sqlstr.Append(")");
            DbParameter[] parameters = {                        
                                           DbHelper.MakeInParameter("@id", DbType.String, 50, newGUID),
                                           DbHelper.MakeInParameter("@programId", DbType.String, 50, model.ProgramId),
                                           DbHelper.MakeInParameter("@programName", DbType.String, 50, model.ProgramName),
                                           DbHelper.MakeInParameter("@begintime", DbType.DateTime, 50, model.BeginTime),
                                           DbHelper.MakeInParameter("@endtime", DbType.DateTime, 50, model.EndTime),
                                           DbHelper.MakeInParameter("@weeks", DbType.String, 50, model.Weeks),
                                           DbHelper.MakeInParameter("@deviceids", DbType.String, 50, model.DeviceIds),
                                       };

            if (1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sqlstr), parameters))
            {
                return newGUID;
            }
            else
            {
                return string.Empty;
            }
        }

        public bool ModifyProgramData(ProgramLineModel model, DbConnection connection)
        {
            // Rewrites the begin and end times, weeks, deviceids and playerIds of the row with
            // model.ID, leaving programId and programName as they were. Returns false when no row
            // matched the id.
            StringBuilder sqlstr = new StringBuilder();
            sqlstr.Append("update program_line set ");
            sqlstr.Append("begintime=@begintime,");
            sqlstr.Append("endtime=@endtime,weeks=@weeks,deviceids=@deviceids,playerIds=@playerIds ");
            sqlstr.Append("where id=@id");
            DbParameter[] parameters = {
                                           DbHelper.MakeInParameter("@id", DbType.String, 50, model.ID),
                                           DbHelper.MakeInParameter("@begintime", DbType.DateTime, 50, model.BeginTime),
                                           DbHelper.MakeInParameter("@endtime", DbType.DateTime, 50, model.EndTime),
                                           DbHelper.MakeInParameter("@weeks", DbType.String, 50, model.Weeks),
                                           DbHelper.MakeInParameter("@deviceids", DbType.String, 50, model.DeviceIds),
                                           DbHelper.MakeInParameter("@playerIds", DbType.String, 50, model.PlayerIds),
                                       };
            return (1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sqlstr), parameters));
        }

        public bool Delete(ProgramLineModel model, DbConnection connection)
        {
            // Only model.ID is read from the model; true means exactly one row was removed.
            string sqlstr = "delete from program_line where id=@id";
            DbParameter[] parameters = {
				                           DbHelper.MakeInParameter("@id", DbType.String, 200, model.ID)
			                           };
            return (1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sqlstr), parameters));
        }

        /// <summary>
        /// 修改节目名称
        /// </summary>
        /// <param name="programId"></param>
        /// <param name="programName"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool ModifyProgramName(string programId, string programName,DbConnection connection)
        {
            // Renames every row that has the programId, but returns true only when exactly one row
            // changed. A program with two lines is renamed in both and still reports false, and an
            // unknown programId also gives false.
            string sqlstr = "update program_line set programName=@programName where programId=@programId";
            DbParameter[] parameters = {
                                           DbHelper.MakeInParameter("@programName", DbType.String, 64, programName),
                                           DbHelper.MakeInParameter("@programId", DbType.String, 64, programId)
                                       };
            return (1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sqlstr), parameters));
        }

        /// <summary>
        /// 根据节目上下线单的id获取
        /// </summary>
        /// <param name="id">节目上下线单id</param>
        /// <param name="connection"></param>
        /// <returns>节目上下线对象</returns>
        public ProgramLineModel FindById(string id, DbConnection connection)
        {
            // Looks up one schedule row by its own id. As in FindByProgramId, the last mapped row
            // wins, and null is returned when no row has that id.
            ProgramLineModel model = null;

            StringBuilder sqlstr = new StringBuilder();
            sqlstr.Append("select * from program_line where id=@id");
            DbParameter[] parameters = {
									       DbHelper.MakeInParameter("@id", DbType.String, 200, id)
			                        };
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sqlstr), parameters))
            {
                while (reader.Read())
                {
                    model = DbHelper.MappingModel<ProgramLineModel>(reader);
                }
            }
            return model;
        }
    }
}
