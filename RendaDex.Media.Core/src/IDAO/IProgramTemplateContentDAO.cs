/*
 * Declares storage of one content string per program id, with add, read-back and delete, each on a
 * caller-supplied DbConnection.
 */
using System;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 节目模板内容DAO接口
    /// </summary>
    public interface IProgramTemplateContentDAO
    {
        bool Add(string programId, string content, DbConnection connection);

        string Find(string programId, DbConnection connection);

        bool Delete(string programId, DbConnection connection);
    }
}
