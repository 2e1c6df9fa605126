/*
 * Declares data access for programs. It covers add (including a separate variant for sub-servers),
 * paged and filtered reads, existence checks, updates to name, remark, category and lock, and
 * delete by id.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 节目DAO接口
    /// </summary>
    public interface IProgramDAO
    {
        String Add(ProgramModel model, DbConnection connection);

        /// <summary>
        /// AddForSubServer takes the same model as Add and also returns a string.
        /// </summary>
        String AddForSubServer(ProgramModel model, DbConnection connection);

        /// <summary>
        /// PageFind and Count form a paging pair; PageFind orders by the sort and direction
        /// strings.
        /// </summary>
        IList<ProgramModel> PageFind(int start, int limit, string sort, string direction, DbConnection conn);

        int Count(DbConnection connection);

        Boolean UpdateCategoryId(string id, string categoryId, DbConnection connection);

        ProgramModel FindById(string id, DbConnection connection);

        List<ProgramModel> FindByCategoryId(string id, DbConnection connection);

        List<ProgramModel> FindAllSimple(DbConnection connection);

        IList<ProgramModel> FindByName(string name, DbConnection connection);

        /// <summary>
        /// Here the connection is the first parameter, unlike most members.
        /// </summary>
        bool IsExist(DbConnection connection, string id);

        Boolean Modify(ProgramModel model, DbConnection connection);

        bool ModifyProgramName(string id, String name, DbConnection connection);

        Boolean Delete(string id, DbConnection connection);

        IList<ProgramModel> FindByState(String state, DbConnection connection);

        /// <summary>
        /// Two FindByStateUserId overloads take either a list of user ids or a single one.
        /// </summary>
        IList<ProgramModel> FindByStateUserId(string state, List<string> userIds, DbConnection connection);

        IList<ProgramModel> FindByStateUserId(String state, String userId, DbConnection connection);

        /// <summary>
        /// Takes both the new and the old category id, so matching programs can be moved in one
        /// call.
        /// </summary>
        Boolean ModifyCategory(string newCategoryId, string oldCategoryId, DbConnection connection);

        bool ModifyProgramRemark(string id, string remark, DbConnection connection);

        /// <summary>
        /// The lock is written as a password string, and GetProgramLockById reads it back for one
        /// program id.
        /// </summary>
        bool ModifyProgramLock(string id, string lockPassword, DbConnection connection);

        string GetProgramLockById(string id, DbConnection connection);
    }
}
