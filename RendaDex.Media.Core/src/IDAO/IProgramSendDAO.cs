/*
 * Declares the data-access contract for ProgramSendModel rows. It covers single and batch inserts;
 * lookups by device, date range, batch and id; paging with caller-supplied sort and filter text;
 * and state changes applied to whole id lists. Every method runs on a DbConnection the caller
 * passes in.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 节目发送DAO接口
    /// </summary>
    public interface IProgramSendDAO
    {
        string Add(ProgramSendModel model, DbConnection connection);

        void DeleteAllProgramSendLog(DbConnection connection);

        List<string> GetAllProgramSendLogProgramId(DbConnection connection);

        /// <summary>
        /// AddS is the batch form of Add and returns nothing, so the caller gets no string back for
        /// any of the inserted models.
        /// </summary>
        void AddS(List<ProgramSendModel> modelS, DbConnection connection);

        List<ProgramSendModel> FindReservedByDeviceId(string deviceId, DbConnection connection);

        List<string> FindRetryDeviceIds(DbConnection connection);

        List<ProgramSendModel> FindByDateAndDeviceId(DateTime beginTime, DateTime endTime, string deviceId, DbConnection connection);

        bool UpdateSendState(string id, string sendState, DbConnection connection);

        int Count(DbConnection connection);

        IList<ProgramSendModel> Find(string sort, string direction, string filter, DbConnection connection);

        /// <summary>
        /// start and limit pick the page, and sort, direction and filter arrive as plain strings.
        /// Count takes no filter, so it cannot give the total of a filtered page.
        /// </summary>
        IList<ProgramSendModel> PageFind(int start, int limit, string sort, string direction, string filter, DbConnection connection);

        IList<ProgramSendModel> FindByBatch(List<string> batchSet, DbConnection connection);

        int FindByBatchAndProgram(string batch, string programId, DbConnection connection);

        /// <summary>
        /// The four ...ByIDSet state changes share one shape: an id list, the acting user id and a
        /// timestamp in, an int out.
        /// </summary>
        int UncheckByIDSet(List<string> idSet, string userID, DateTime dateTime, DbConnection connection);

        int CheckByIDSet(List<string> idSet, string userID, DateTime dateTime, DbConnection connection);

        int DismissByIDSet(List<string> idSet, string userID, DateTime dateTime, DbConnection connection);

        int CancelByIDSet(List<string> idSet, string userID, DateTime dateTime, DbConnection connection);

        int DeleteByIDSet(List<string> idSet, DbConnection connection);

        ProgramSendModel FindById(string id, DbConnection connection);

        bool DeleteByDeviceId(string deviceId, DbConnection connection);

        bool DeleteAll(DbConnection connection);

        List<ProgramSendModel> FindPlayingProgramByDeviceId(string deviceId, DbConnection connection);

        /// <summary>
        /// Unlike the other methods here, GetCurrentProgram and UpdateDownLoadStatus take the
        /// connection as their first argument.
        /// </summary>
        ProgramSendModel GetCurrentProgram(DbConnection conn, string deviceId);

        bool UpdateDownLoadStatus(DbConnection conn, string deviceId, string status);
    }
}
