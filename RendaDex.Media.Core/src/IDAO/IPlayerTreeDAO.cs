/*
 * Declares reads of the player group tree. GetAllGroupTree returns the groups filtered by a state
 * string. FindPlayersByGroupIds returns the players in given groups.
 */
using RendaDex.Media.Model.Other;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 播放端分组树DAO接口
    /// </summary>
    public interface IPlayerTreeDAO
    {
        IList<GroupStatModel> GetAllGroupTree(string state, DbConnection conn);

        /// <summary>
        /// state and programId are optional parameters with default values, so callers may pass
        /// only the group ids and connection.
        /// </summary>
        List<PlayerTreeModel> FindPlayersByGroupIds(List<string> groupIds, DbConnection connection, string state = "", string programId = "");
    }
}
