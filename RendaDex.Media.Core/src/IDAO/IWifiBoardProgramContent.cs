/*
 * Declares add, fetch and delete of WifiBoardProgramContent, fetched by a program id string, with
 * the connection as the first argument.
 */
using RendaDex.Media.Model.DB;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// WiFi画板节目内容DAO接口
    /// </summary>
    public interface IWifiBoardProgramContent
    {
        int Delete(DbConnection conn, WifiBoardProgramContent m);

        WifiBoardProgramContent GetContent(DbConnection conn, string programid);

        int Add(DbConnection conn, WifiBoardProgramContent m);
    }
}
