/*
 * Exercises the player password DAO against a live database. Each test creates tagged player rows
 * through the Rows and Db helpers, drives the DAO on one open connection, and deletes its rows at
 * the end. The first test follows one device's password through its lifecycle: a new password only
 * replaces the stored one after EnablePassword. The second checks that the count and page queries
 * filter by group, and that the defaultGroup id selects players in no group.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using RendaDex.DBUtility;
using RendaDex.Media.DBDAO;
using Xunit;

namespace RendaDex.Tests.DBDAO.PlayerOperations
{
    public class PlayerPasswordDAOTests
    {
        readonly PlayerPasswordDAO dao = new PlayerPasswordDAO();

        [Fact]
        public void APasswordIsStoredAndReplacedOnlyOnceEnabled()
        {
            // The device tag+"da" belongs to the player Rows.Player creates for key "a", which is
            // why Find4Player later resolves it to the name tag+"a".
            string tag = Rows.NewTag(), device = tag + "da";
            using (var connection = Db.Open())
            {
                Rows.Player(connection, tag, "a", 1);
                Assert.Equal("one", dao.CreatePassword(device, "one", connection));
                // Not yet enabled: the password in force is kept and returned.
                Assert.Equal("one", dao.CreatePassword(device, "two", connection));
                var stored = dao.FindByDeviceID(device, connection);
                // Password, LastPassword and Enable are joined with spaces: "one", an empty
                // previous password and 0, hence the double space.
                Assert.Equal("one  0", stored.Password + " " + stored.LastPassword + " " + stored.Enable);

                dao.EnablePassword(device, connection);
                // After EnablePassword the next CreatePassword takes effect. "two" becomes the
                // password, "one" moves to LastPassword, and the check below shows Enable back at
                // 0.
                Assert.Equal("two", dao.CreatePassword(device, "two", connection));
                // Find takes a list of device ids. The unknown "none" adds no row, so Single
                // holds.
                var changed = dao.Find(new List<string> { device, "none" }, connection).Single();
                Assert.Equal("two one 0", changed.Password + " " + changed.LastPassword + " " + changed.Enable);
                Assert.Equal(tag + "a", dao.Find4Player(new List<string> { device }, connection).Single().PlayerName);
                Rows.Player(connection, tag, "b", 1);
                // With a null list Find4Player returns every player, including b, who has no
                // password row. b's Enable reads 0 and its password is empty, which gives "0:two
                // 0:" in name order.
                Assert.Equal("0:two 0:", string.Join(" ", dao.Find4Player(null, connection).Where(p => p.PlayerName.StartsWith(tag)).OrderBy(p => p.PlayerName).Select(p => p.Enable + ":" + p.Password)));

                Assert.Null(dao.FindByDeviceID(tag + "none", connection));
                // An empty id list makes Find throw InvalidOperationException rather than return
                // an empty result.
                Assert.Throws<InvalidOperationException>(() => dao.Find(new List<string>(), connection));
                // Password rows are keyed by device id and are removed before Rows.Remove clears
                // the tagged players.
                Db.Run(connection, "DELETE FROM player_password WHERE deviceId = @p0", device);
                Rows.Remove(connection, tag);
            }
        }

        [Theory]
        [InlineData("group", "a")]
        [InlineData("defaultGroup", "b")]
        public void CountAndPageTakeThePlayersOfAGroupOrOfNoGroupThroughTheFilter(string group, string expected)
        {
            // The "group" case uses a real group id, tag+"g". The "defaultGroup" case passes that
            // literal, which selects players that belong to no group.
            string tag = Rows.NewTag(), groupId = group == "group" ? tag + "g" : group;
            using (var connection = Db.Open())
            {
                Rows.Player(connection, tag, "a", 1);
                Rows.Player(connection, tag, "b", 1);
                Rows.Player(connection, tag, "c", 1);
                // Only player a joins the new group, so b and c stay ungrouped.
                Db.Run(connection, "INSERT INTO `group` (id, name) VALUES (@p0, @p0)", tag + "g");
                Rows.InGroup(connection, tag, "a", tag + "g");
                // Only devices da and db get a password. Player c has none and is counted by
                // neither query, so the default group yields only b.
                foreach (var key in new[] { "a", "b" })
                    dao.CreatePassword(tag + "d" + key, "pw" + key, connection);

                // The factory builds a fresh parameter array for each DAO call instead of sharing
                // one set of instances.
                Func<DbParameter[]> parameters = () => new[] {
                    DbHelper.MakeInParameter("@groupId", DbType.String, 64, groupId),
                    DbHelper.MakeInParameter("@name", DbType.String, 64, tag + "%"),
                    DbHelper.MakeInParameter("@start", DbType.Int32, 4, 0),
                    DbHelper.MakeInParameter("@limit", DbType.Int32, 4, 10) };
                // The extra condition is appended to the DAO's own SQL and reads @name from the
                // supplied parameters. The tag prefix plus % keeps the count to this test's
                // players: a alone for the group, b alone for defaultGroup.
                Assert.Equal(1, dao.GetPasswordCount(groupId, " and name like @name", parameters(), connection));
                var page = dao.FindPasswordPage(groupId, " and name like @name", 0, 10, parameters(), connection).Single();
                Assert.Equal(tag + expected + " pw" + expected, page.PlayerName + " " + page.Password);

                Db.Run(connection, "DELETE FROM player_password WHERE deviceId LIKE @p0", tag + "%");
                Rows.Remove(connection, tag);
            }
        }
    }
}
