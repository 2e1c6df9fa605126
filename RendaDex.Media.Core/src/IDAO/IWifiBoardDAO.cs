/*
 * Declares WifiBoardModel access, with the connection always first: delete, paged listing,
 * replace, report, rename and group moves keyed by mac.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// WiFi画板DAO接口
    /// </summary>
    public interface IWifiBoardDAO
    {
        int Delete(DbConnection conn, WifiBoardModel m);

        int Delete(DbConnection conn, ICollection<string> macs);

        /// <summary>
        /// total comes back through out. start defaults to 0, count defaults to 1000 and mac is a
        /// params array, so GetAll(conn, out total) needs no further arguments.
        /// </summary>
        IList<WifiBoardModel> GetAll(DbConnection conn, out int total, int start = 0, int count = 1000, params string[] mac);

        int ReplaceInto(DbConnection conn, params WifiBoardModel[] model);

        int ReportOrNew(DbConnection conn, WifiBoardModel model);

        int Rename(DbConnection conn, string name, string mac);

        List<WifiBoardModel> GetByGroupid(DbConnection conn, int id, int start, int limit, out int total);

        int Report(DbConnection conn, WifiBoardModel m);

        int MoveGroup(DbConnection conn, string[] macs, int groupid);
    }
}
