/*
 * Declares the data-access contract for SysConfigModel entries, which are addressed by
 * combinations of tagkey, value and name. Add, update, delete and find come in one variant per
 * combination, plus set delete and like-style tagkey forms. Every call runs on a DbConnection the
 * caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 系统配置DAO接口
    /// </summary>
    public interface ISysConfigDAO
    {
        bool Add(SysConfigModel model, DbConnection connection);

        bool UpdateByTagkey(SysConfigModel model, DbConnection connection);

        bool UpdateByValue(SysConfigModel model, DbConnection connection);

        bool UpdateByTagkeyAndValue(SysConfigModel model, DbConnection connection);

        bool UpdateByValueAndName(SysConfigModel model, DbConnection connection);

        bool DeleteByTagkey(String tagkey, DbConnection connection);

        /// <summary>
        /// Set form of DeleteByTagkey; it returns an int rather than a bool.
        /// </summary>
        int DeleteByTagkeySet(List<string> tagkeySet, DbConnection connection);

        bool DeleteByValue(String value, DbConnection connection);

        bool DeleteByName(String name, DbConnection connection);

        bool DeleteByTagkeyAndValue(String tagkey, String value, DbConnection connection);

        bool DeleteByValueAndName(String value, String name, DbConnection connection);

        /// <summary>
        /// Takes one tagkey string yet is paired with FindByStartLikeTagkey, which returns a list,
        /// so it can reach many entries.
        /// </summary>
        bool DeleteByStartLikeTagkey(string tagkey, DbConnection connection);

        /// <summary>
        /// Lookups that include tagkey return one SysConfigModel, while lookups by value, or by
        /// value and name, return lists.
        /// </summary>
        SysConfigModel FindByTagkey(String tagkey, DbConnection connection);

        List<SysConfigModel> FindByValue(String value, DbConnection connection);

        SysConfigModel FindByTagkeyAndValue(String tagkey, String value, DbConnection connection);

        List<SysConfigModel> FindByValueAndName(String value, String name, DbConnection connection);

        SysConfigModel FindByTagkeyAndValueAndName(String tagkey, String value, String name, DbConnection connection);

        List<SysConfigModel> FindByStartLikeTagkey(string tagkey, DbConnection connection);
    }
}
