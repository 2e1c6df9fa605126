/*
 * Declares add, delete and listing of WifiBoardGroup records used as program groups.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// WiFi画板节目分组DAO接口
    /// </summary>
    public interface IWifiBoardProgramGroup
    {
        int Add(DbConnection conn, WifiBoardGroup m);

        int Delete(DbConnection conn, WifiBoardGroup m);

        IList<WifiBoardGroup> GetAll(DbConnection conn);

        /// <summary>
        /// Lists the WifiBoardProgram items for an int group id.
        /// </summary>
        IList<WifiBoardProgram> GetGroupPrograms(DbConnection con, int id);
    }
}
