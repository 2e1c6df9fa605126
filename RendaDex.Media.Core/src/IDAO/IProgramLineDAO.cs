/*
 * Declares the data-access contract for ProgramLineModel records. Every method runs on a
 * DbConnection the caller passes in, so opening, closing and any transaction stay with the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 节目上下线DAO接口
    /// </summary>
    public interface IProgramLineDAO
    {
        List<ProgramLineModel> FindAll(DbConnection connection);

        ProgramLineModel FindByProgramId(string programId, DbConnection connection);

        string Add(ProgramLineModel model, DbConnection connection);

        bool ModifyProgramData(ProgramLineModel model, DbConnection connection);

        bool Delete(ProgramLineModel model, DbConnection connection);

        bool ModifyProgramName(string programId, string programName, DbConnection connection);

        /// <summary>
        /// Both lookups here return a single model: FindById takes the record's id and
        /// FindByProgramId takes a program id.
        /// </summary>
        ProgramLineModel FindById(string id, DbConnection connection);
    }
}
