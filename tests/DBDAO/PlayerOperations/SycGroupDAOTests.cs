/*
 * Exercises the sync group DAO, which stores group rows and member rows with one model. A group
 * row carries the group name in Name and receives a TagKey starting with "SycGroup-". A member row
 * holds a device id in Value and the group's TagKey in Name. The first test runs a group and its
 * members through add, lookup, state change and delete. The second pages members joined to player
 * names and reads each member's address from player attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.PlayerOperations
{
    public class SycGroupDAOTests
    {
        readonly SycGroupDAO dao = new SycGroupDAO();

        /// <summary>
        /// The same builder serves both row kinds through Value, Name and State. The fixed create
        /// and modify times are read back to check the date columns.
        /// </summary>
        static SycGroupModel Row(string value, string name, string state)
        {
            return new SycGroupModel { Value = value, Name = name, State = state, Remark = "r", CreateUserId = "u", ModifyUserId = "u",
                CreateTime = new DateTime(2022, 2, 3), ModifyTime = new DateTime(2022, 2, 4) };
        }

        [Fact]
        public void AGroupAndItsPlayersAreStoredFoundChangedAndDeleted()
        {
            string tag = Rows.NewTag();
            using (var connection = Db.Open())
            {
                var group = Row("", tag + "group", "0");
                // AddSycGroup fills TagKey on the passed model, and the later calls use it as the
                // group id.
                Assert.True(dao.AddSycGroup(group, connection));
                Assert.StartsWith("SycGroup-", group.TagKey);
                Assert.True(dao.IsExistGroupName(tag + "group", connection));
                Assert.Contains(dao.FindAllSycGroup(connection), g => g.TagKey == group.TagKey);
                var found = dao.FindSycGroupByGroupId(group.TagKey, connection);
                // Create and modify times survive the round trip at the days set in Row.
                Assert.Equal(tag + "group 2022-02-03 2022-02-04", found.Name + " " + found.CreateTime.ToString("yyyy-MM-dd") + " " + found.ModifyTime.ToString("yyyy-MM-dd"));

                foreach (var key in new[] { "a", "b", "c" })
                    Assert.True(dao.SaveSycGroup(Row(tag + "d" + key, group.TagKey, "0"), connection));
                // Only member db moves to state 1.
                Assert.True(dao.UpdateSycGroupState(group.TagKey, tag + "db", "1", connection));
                var players = dao.FindPlayersByGroupId(group.TagKey, connection);
                // The group has three members, and db is listed first.
                Assert.Equal(tag + "db 3", players[0].Value + " " + players.Count);
                Assert.Equal("1", dao.FindPlayerByDeviceId(tag + "db", connection).State);
                // Only ids that are members of the given group come back, so dz is left out.
                Assert.Equal(new[] { tag + "da" }, dao.FindExistPlayers(group.TagKey, new List<string> { tag + "da", tag + "dz" }, connection).Select(p => p.Value));
                // A different group id finds nothing. An empty id list yields an empty result
                // rather than an error.
                Assert.Empty(dao.FindExistPlayers(tag + "other", new List<string> { tag + "da" }, connection));
                Assert.Empty(dao.FindExistPlayers(group.TagKey, new List<string>(), connection));

                Assert.True(dao.DeletePlayerByDeviceIds(group.TagKey, new List<string> { tag + "da" }, connection));
                // After da is removed two members remain, and the empty filter counts them all.
                Assert.Equal(2, dao.GetCountByGroupId(group.TagKey, "", connection));
                Assert.True(dao.DeletePlayerByGroupId(group.TagKey, connection));
                Assert.Empty(dao.FindPlayersByGroupId(group.TagKey, connection));
                // Deleting the group row frees its name again.
                Assert.True(dao.DeleteSycGroupByGroupId(group.TagKey, connection));
                Assert.False(dao.IsExistGroupName(tag + "group", connection));
            }
        }

        [Fact]
        public void PlayersOfAGroupPageWithTheirPlayerNamesAndLocalAddresses()
        {
            // Members reference this group id without any group row being added.
            string tag = Rows.NewTag(), group = "SycGroup-" + tag;
            using (var connection = Db.Open())
            {
                Rows.Player(connection, tag, "a", 1);
                Rows.Player(connection, tag, "b", 1);
                // The local address comes first, the address of the ip attribute second.
                foreach (var attribute in new[] { "a ip 10.0.0.2", "a player_local_ip 192.168.0.2", "b ip 10.0.0.3" })
                {
                    // Each entry is key, attribute name and value. The attribute id joins tag,
                    // name and key, and the attribute belongs to player tag+key.
                    var parts = attribute.Split(' ');
                    Db.Run(connection, "INSERT INTO player_attribute (id, playerId, name, value) VALUES (@p0, @p1, @p2, @p3)", tag + parts[1] + parts[0], tag + parts[0], parts[1], parts[2]);
                }
                foreach (var key in new[] { "a", "b", "x" })
                {
                    var row = Row(tag + "d" + key, group, "0");
                    row.CreateUserId = row.ModifyUserId = null;
                    // Member dx has no player row, so it has neither a player name nor an address.
                    dao.SaveSycGroup(row, connection);
                }

                // The filter is raw SQL appended to the query, and it excludes member db.
                string filter = "and `value` <> '" + tag + "db'";
                // Excluding db leaves da and dx.
                Assert.Equal(2, dao.GetCountByGroupId(group, filter, connection));
                // Sorted by value descending, dx comes before da, so offset 1 leaves da alone.
                var page = dao.FindPlayerPageByGroupId(group, 1, 5, "s.`value`", "desc", filter, connection).Single();
                Assert.Equal(tag + "a " + tag + "a 2022-02-03 2022-02-04", page.PlayerId + " " + page.PlayerName + " " + page.CreateTime.ToString("yyyy-MM-dd") + " " + page.ModifyTime.ToString("yyyy-MM-dd"));
                // Each key is the member's device id without the tag prefix.
                var addresses = dao.FindSyncMedicalPlayersByGroupId(group, connection).ToDictionary(p => p.Value.Substring(10), p => p.PlayerIP);
                // da has both attributes and yields its local address. db has only ip and yields
                // that. dx yields an empty string, hence the trailing space.
                Assert.Equal("192.168.0.2 10.0.0.3 ", addresses["da"] + " " + addresses["db"] + " " + addresses["dx"]);

                dao.DeletePlayerByGroupId(group, connection);
                Rows.Remove(connection, tag);
            }
        }
    }
}
