/*
 * Declares storage of program content as a plain string keyed by program id: add, read and delete.
 */
using System;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 节目内容DAO接口
    /// </summary>
    public interface IProgramContentDAO
    {
        Boolean Add(String programId, String content, DbConnection connection);

        String Find(String programId, DbConnection connection);

        Boolean Delete(String programId, DbConnection connection);
    }
}
