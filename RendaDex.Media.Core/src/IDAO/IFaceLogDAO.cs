/*
 * Declares storage and reporting for face-log records. NewMemoryTable returns a DataTable for
 * Insert to write in one batch. TableName maps a date to a table name that CreateTable and
 * NewMemoryTable(name) can both take. Reads come in three families (Statistic, Detail, Stat), each
 * with a count, a full list and a paged list, all filtered by devices, dates and an age range.
 */
using RendaDex.Media.Model;
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 人脸日志DAO接口
    /// </summary>
    public interface IFaceLogDAO
    {
        DataTable NewMemoryTable();
        /// <summary>
        /// The named overload lets the memory table carry a name, such as the one TableName returns
        /// for a given date.
        /// </summary>
        DataTable NewMemoryTable(string name);
        bool Insert(DataTable data, DbConnection connection);
        bool CreateTable(string name, DbConnection connection);
        /// <summary>
        /// Takes only a DateTime and no connection, so the name comes from the date alone and two
        /// calls with the same date give the same name.
        /// </summary>
        string TableName(DateTime date);
        /// <summary>
        /// The count methods take the same filters as their list counterparts minus start and
        /// limit. A caller can therefore pass one set of arguments to the count for a total and to
        /// the paged list for one window.
        /// </summary>
        int GetStatisticCount(List<string> deviceIds, string type, DateTime startDate, DateTime endDate, int minAge, int maxAge, DbConnection connection);
        int GetDetailCount(List<string> deviceIds, string type, DateTime startDate, DateTime endDate, int minAge, int maxAge, DbConnection connection);
        /// <summary>
        /// The Stat family filters by a list of resources instead of a single type string.
        /// </summary>
        int GetStatCount(List<string> deviceIds, List<string> resources, DateTime startDate, DateTime endDate, int minAge, int maxAge, DbConnection connection);
        List<FaceLogStatModel> FindStat(List<string> deviceIds, List<string> resources, DateTime startDate, DateTime endDate, int minAge, int maxAge, DbConnection connection);
        /// <summary>
        /// The Page variants add int start and int limit to the full-list arguments, selecting a
        /// window of the same result.
        /// </summary>
        List<FaceLogStatModel> FindStatPage(List<string> deviceIds, List<string> resources, DateTime startDate, DateTime endDate, int minAge, int maxAge, int start, int limit, DbConnection connection);
        List<FaceLogStatisticModel> FindStatistic(List<string> deviceIds, string type, DateTime start, DateTime end, int minAge, int maxAge, DbConnection connection);
        List<FaceLogStatisticModel> FindStatisticPage(List<string> deviceIds, string type, DateTime startDate, DateTime endDate, int minAge, int maxAge, int start, int limit, DbConnection connection);
        List<FaceLogModel> FindDetail(List<string> deviceIds, string type, DateTime startDate, DateTime endDate, int minAge, int maxAge, DbConnection connection);
        List<FaceLogModel> FindDetailPage(List<string> deviceIds, string type, DateTime startDate, DateTime endDate, int minAge, int maxAge, int start, int limit, DbConnection connection);
        int GetAllRecordCount(DbConnection connection);
        /// <summary>
        /// The FaceStat methods take only devices and a date range, with no age filter, and return
        /// aggregate StatModel lists.
        /// </summary>
        List<StatModel> FaceStatAge(List<string> deviceIds, DateTime startDate, DateTime endDate, DbConnection connection);
        List<StatModel> FaceStatPlayer(List<string> deviceIds, DateTime startDate, DateTime endDate, DbConnection connection);
        List<StatModel> FaceStatTimeGroup(List<string> deviceIds, DateTime startDate, DateTime endDate, DbConnection connection);
        List<StatModel> FaceStatItemType(List<string> deviceIds, DateTime startDate, DateTime endDate, DbConnection connection);
    }
}
