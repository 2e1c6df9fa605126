/*
 * Checks the group tree and group member queries of the player tree DAO on a live database. Each
 * test builds a group, tagged players and group links through the Rows and Db helpers, then reads
 * them back. GetAllGroupTree returns per-group totals and online counts under an optional state
 * filter. FindPlayersByGroupIds returns the players of the given groups, where the id defaultGroup
 * stands for players in no group. The result can be narrowed by state and by the program most
 * recently sent to each device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using Xunit;

namespace RendaDex.Tests.DBDAO.PlayerOperations
{
    public class PlayerTreeDAOTests
    {
        readonly PlayerTreeDAO dao = new PlayerTreeDAO();

        [Fact]
        public void GroupsCountTheirPlayersAndPlayersWithoutAGroupFallInTheDefaultGroup()
        {
            string tag = Rows.NewTag(), group = tag + "g";
            using (var connection = Db.Open())
            {
                // The group gets an empty parentId, code c and name n, which the node assertion
                // below reads back.
                Db.Run(connection, "INSERT INTO `group` (id, parentId, code, name) VALUES (@p0, '', 'c', 'n')", group);
                Rows.Player(connection, tag, "a", 1);
                // The last argument is the player's state: a and c get 1, b gets 0. The online
                // counts and the state filters below follow it.
                Rows.Player(connection, tag, "b", 0);
                Rows.Player(connection, tag, "c", 1);
                Rows.InGroup(connection, tag, "a", group);
                Rows.InGroup(connection, tag, "b", group);
                // Only player a gets a platform attribute, so b's platform comes back empty.
                Db.Run(connection, "INSERT INTO player_attribute (id, playerId, name, value) VALUES (@p0, @p1, 'platform', 'android')", tag + "t", tag + "a");

                var node = dao.GetAllGroupTree("", connection).Single(g => g.Id == group);
                // The group has two members, one of them online. That gives name n, code c,
                // TotalCount 2 and OnlineCount 1.
                Assert.Equal("n c 2 1", node.Name + " " + node.Code + " " + node.TotalCount + " " + node.OnlineCount);
                // The "offline" filter counts only b, so the same group totals 1.
                Assert.Equal(1, dao.GetAllGroupTree("offline", connection).Single(g => g.Id == group).TotalCount);
                // The tree carries a defaultGroup node even though this test never inserts one.
                Assert.Contains(dao.GetAllGroupTree("online", connection), g => g.Id == "defaultGroup");

                var players = dao.FindPlayersByGroupIds(new List<string> { group }, connection);
                // Each entry is the name without its tag prefix, then the platform, then the
                // state. b has no platform, hence the double space.
                Assert.Equal(new[] { "a android 1", "b  0" }, players.Select(p => p.Name.Substring(10) + " " + p.Platform + " " + p.State).OrderBy(s => s));
                Assert.Equal(tag + "b", dao.FindPlayersByGroupIds(new List<string> { group }, connection, "offline").Single().Id);

                // For defaultGroup each returned player's GroupId is that literal, and the grouped
                // player a is left out.
                var ungrouped = dao.FindPlayersByGroupIds(new List<string> { "defaultGroup" }, connection, "online");
                Assert.Equal("defaultGroup", ungrouped.Single(p => p.Id == tag + "c").GroupId);
                Assert.DoesNotContain(ungrouped, p => p.Id == tag + "a");
                Rows.Remove(connection, tag);
            }
        }

        [Fact]
        public void TheProgramFilterKeepsPlayersWhoseLatestSendIsThatProgram()
        {
            string tag = Rows.NewTag(), group = tag + "g";
            using (var connection = Db.Open())
            {
                Rows.Player(connection, tag, "a", 1);
                Rows.Player(connection, tag, "b", 1);
                Rows.Player(connection, tag, "c", 1);
                // No group row is inserted for tag+"g". The membership links alone place a and b
                // in it for this query.
                Rows.InGroup(connection, tag, "a", group);
                Rows.InGroup(connection, tag, "b", group);
                string send = "INSERT INTO program_send (id, programId, deviceId, sendTime) VALUES (@p0, @p1, @p2, @p3)";
                // Device da was sent program one first and program two later, so its latest send
                // is two. Devices db and dc received only program one.
                Db.Run(connection, send, tag + "s1", tag + "one", tag + "da", new DateTime(2020, 1, 1));
                Db.Run(connection, send, tag + "s2", tag + "two", tag + "da", new DateTime(2020, 1, 2));
                Db.Run(connection, send, tag + "s3", tag + "one", tag + "db", new DateTime(2020, 1, 1));
                Db.Run(connection, send, tag + "s4", tag + "one", tag + "dc", new DateTime(2020, 1, 1));

                // The program filter keeps players whose newest send is program one: b from the
                // group and c from the default group, but not a.
                var players = dao.FindPlayersByGroupIds(new List<string> { group, "defaultGroup" }, connection, "", tag + "one");
                Assert.Equal(new[] { tag + "b", tag + "c" }, players.Select(p => p.Id).OrderBy(s => s));
                Rows.Remove(connection, tag);
            }
        }
    }
}
