using System;
using System.Data;
using System.Data.Common;
using RendaDex.DBUtility;

namespace RendaDex.Tests.DBDAO.Issue10
{
    /// <summary>
    /// Rows of other issues' tables (players, groups, sends) that the tests of issue 10 need, written
    /// with plain SQL. Their ids start with a tag of the test, by which Remove takes them away again.
    /// </summary>
    static class Rows
    {
        public static string NewTag()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>Runs sql with the values bound to @p0, @p1, ...</summary>
        public static int Run(DbConnection connection, string sql, params object[] values)
        {
            var parameters = new DbParameter[values.Length];
            for (int i = 0; i < values.Length; i++)
                parameters[i] = DbHelper.MakeInParameter("@p" + i, values[i] is int ? DbType.Int32 : values[i] is DateTime ? DbType.DateTime : DbType.String, 0, values[i]);
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql, parameters);
        }

        /// <summary>A player with id tag+key, deviceId tag+"d"+key and name tag+key.</summary>
        public static void Player(DbConnection connection, string tag, string key, int state)
        {
            Run(connection, "INSERT INTO player (id, deviceId, name, state, variation, createTime) VALUES (@p0, @p1, @p0, @p2, 0, NOW())", tag + key, tag + "d" + key, state);
        }

        public static void InGroup(DbConnection connection, string tag, string key, string groupId)
        {
            Run(connection, "INSERT INTO group_player_ref (id, groupId, playerId) VALUES (@p0, @p1, @p2)", tag + "r" + key, groupId, tag + key);
        }

        public static void Remove(DbConnection connection, string tag)
        {
            foreach (var table in new[] { "player", "player_attribute", "`group`", "group_player_ref", "program_send" })
                Run(connection, "DELETE FROM " + table + " WHERE id LIKE @p0", tag + "%");
        }
    }
}
