/*
 * Declares add, update, delete, lookup by id and search of WifiBoardProgram records.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// WiFi画板节目DAO接口
    /// </summary>
    public interface IwifiboardProgramDAO
    {
        int Add(WifiBoardProgram p, DbConnection conn);

        int Delete(string id, DbConnection conn);

        WifiBoardProgram Get(string id, DbConnection conn);

        /// <summary>
        /// Searches by name, paged by start and limit, and returns the total through out.
        /// </summary>
        IList<WifiBoardProgram> Search(string name, int start, int limit, out int total, DbConnection conn);

        int Update(WifiBoardProgram p, DbConnection conn);
    }
}
