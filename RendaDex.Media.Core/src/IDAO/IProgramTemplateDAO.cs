/*
 * Declares the data-access contract for template ProgramModel records: add, delete, lookups by
 * state, name and id, and paging. Every call runs on a DbConnection the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 节目模板DAO接口
    /// </summary>
    public interface IProgramTemplateDAO
    {
        bool DeleteTemplate(string id, DbConnection connection);

        string AddTemplate(ProgramModel model, DbConnection connection);

        IList<ProgramModel> FindTemplateByState(string state, DbConnection connection);

        IList<ProgramModel> FindTemplateByName(string name, DbConnection connection);

        ProgramModel FindTemplateById(string id, DbConnection connection);

        /// <summary>
        /// Unlike other paged queries in this layer, PageFind takes no filter, and Count takes no
        /// arguments beyond the connection.
        /// </summary>
        IList<ProgramModel> PageFind(int start, int limit, string sort, string direction, DbConnection conn);

        int Count(DbConnection connection);

        IList<ProgramModel> FindByState(string state, DbConnection connection);
    }
}
