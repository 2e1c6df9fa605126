using System;
using System.Data;
using System.Data.Common;
using RendaDex.DBUtility;

namespace RendaDex.Tests.DBDAO.PlayerOperations
{
    /// <summary>
    /// Rows of other DAOs' tables (players, groups, sends) that these tests need, written
    /// with plain SQL. Their ids start with a tag of the test, by which Remove takes them away again.
    /// </summary>
    static class Rows
    {
        public static string NewTag()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>A player with id tag+key, deviceId tag+"d"+key and name tag+key.</summary>
        public static void Player(DbConnection connection, string tag, string key, int state)
        {
            Db.Run(connection, "INSERT INTO player (id, deviceId, name, state, variation, createTime) VALUES (@p0, @p1, @p0, @p2, 0, NOW())", tag + key, tag + "d" + key, state);
        }

        public static void InGroup(DbConnection connection, string tag, string key, string groupId)
        {
            Db.Run(connection, "INSERT INTO group_player_ref (id, groupId, playerId) VALUES (@p0, @p1, @p2)", tag + "r" + key, groupId, tag + key);
        }

        public static void Remove(DbConnection connection, string tag)
        {
            foreach (var table in new[] { "player", "player_attribute", "`group`", "group_player_ref", "program_send" })
                Db.Run(connection, "DELETE FROM " + table + " WHERE id LIKE @p0", tag + "%");
        }
    }
}
