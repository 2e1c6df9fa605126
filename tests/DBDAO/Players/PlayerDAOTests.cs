/*
 * Tests the player DAO against a live database: storage, group allocation, paging, status reports,
 * online and offline bookkeeping, attribute lookups and the state export. Add and Remove wrap
 * creation and cleanup. Add gives each player a unique device id unless one is passed. Remove
 * deletes the player's attributes before the player, because PlayerDAO.Add also writes a
 * lastonlinetime attribute. Other players may share the database, so tests keep to their own rows
 * through unique device prefixes and filter results on them.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using RendaDex.DBUtility;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.Players
{
    public class PlayerDAOTests
    {
        readonly PlayerDAO dao = new PlayerDAO();

        /// <summary>
        /// A deviceId can be passed so that related players share a prefix, which later filters and
        /// LIKE parameters match.
        /// </summary>
        PlayerModel Add(DbConnection connection, string name, string deviceId = null)
        {
            var player = new PlayerModel { Name = name, DeviceId = deviceId ?? Rows.Unique("dev-") };
            dao.Add(player, connection);
            return player;
        }

        /// <summary>
        /// Attributes are deleted first, then the player row.
        /// </summary>
        void Remove(DbConnection connection, params PlayerModel[] players)
        {
            foreach (var player in players)
            {
                new PlayerAttributeDAO().DeleteByPlayerId(player.Id, connection);
                dao.DeleteByID(player.Id, connection);
            }
        }

        [Fact]
        public void StoresFindsChangesAndRemovesAPlayer()
        {
            using (var connection = Db.Open())
            {
                var player = Add(connection, "Hall", Rows.Unique("dev-a"));
                // Adding a player writes exactly one attribute, lastonlinetime.
                Assert.Equal("lastonlinetime", new PlayerAttributeDAO().FindListByPlayerId(player.Id, connection).Single().Name);
                // The device id lookup ignores case: the upper-cased id finds the same player.
                Assert.Equal(player.Id, dao.FindByDeviceId(player.DeviceId.ToUpper(), connection).Id);

                player.Name = "Lobby";
                player.ScreenState = 1;
                player.ScreenTime = new DateTime(2024, 5, 6, 7, 8, 9);
                player.SysCPU = "12%";
                Assert.True(dao.Modify(player, connection));
                // SetState by device id stores state 2, which the check below reads back.
                Assert.True(dao.SetState(player.DeviceId, 2, connection));
                Assert.True(dao.SetScreenState(player, connection));
                // After all four writes, the joined line shows name, state, screen state, screen
                // time, CPU and SD info.
                Assert.True(dao.SetSDInfo(player.DeviceId, player.ScreenTime, "8G", connection));
                var found = dao.FindByIDSet(new List<string> { player.Id }, connection).Single();
                Assert.Equal("Lobby 2 1 2024-05-06 07:08:09 12% 8G", string.Join(" ", found.Name, found.State, found.ScreenState,
                    found.ScreenTime.ToString("yyyy-MM-dd HH:mm:ss"), found.SysCPU, found.SDInfo));

                Assert.True(dao.DeleteByID(player.Id, connection));
                Assert.Null(dao.FindByDeviceId(player.DeviceId, connection));
                // A second delete returns false. Add without a device id stores nothing and
                // returns an empty string.
                Assert.False(dao.DeleteByID(player.Id, connection));
                Assert.Equal(string.Empty, dao.Add(new PlayerModel { Name = "no device" }, connection));
                // Remove still clears the attributes that DeleteByID left behind.
                Remove(connection, player);
            }
        }

        [Fact]
        public void GroupsHoldTheirPlayersAndTheDefaultGroupThoseWithoutAnExistingGroup()
        {
            using (var connection = Db.Open())
            {
                string parent = Rows.Unique("g-"), child = Rows.Unique("g-"), prefix = Rows.Unique("dev-");
                // The child row points to the parent through parentId.
                Db.Scalar(connection, "INSERT INTO `group` (id, parentId, name) VALUES (@p0, NULL, 'Floor'), (@p1, @p0, 'Room')", parent, child);
                var grouped = Add(connection, "a", prefix + "a");
                var lost = Add(connection, "b", prefix + "b");
                var loose = Add(connection, "c", prefix + "c");
                // grouped is allocated to child and then to parent. The lookups below find it
                // once, under parent.
                Assert.True(dao.AllocationGroup(grouped.Id, child, connection));
                Assert.True(dao.AllocationGroup(grouped.Id, parent, connection));
                // lost gets a group id that has no group row.
                Assert.True(dao.AllocationGroup(lost.Id, Rows.Unique("deleted-"), connection));

                // Child groups are found through their parentId.
                Assert.Equal(new[] { child }, dao.GetChildGroupsByGroupId(parent, connection));
                Assert.Equal(new[] { grouped.Id }, dao.GetPlayerListByGroupId(parent, connection).Select(p => p.Id));
                Assert.Equal(new[] { grouped.Id }, dao.FindByGroup(new List<string> { parent, child }, connection).Select(p => p.Id));
                // A null condition counts parent's players with no extra filter.
                Assert.Equal(1, dao.GetCountByGroupId(parent, null, connection));
                // With a null group id only loose, which never got a group, is listed. lost, whose
                // group does not exist, is not in this list.
                Assert.Equal(new[] { loose.Id }, dao.GetPlayerListByGroupId(null, connection).Select(p => p.Id).Where(id => id == lost.Id || id == loose.Id));

                // These parameters serve the next four calls: @mine limits the rows to this test's
                // devices, and @start 1 with @limit 5 pages from the second row.
                var mine = new[] { DbHelper.MakeInParameter("@mine", System.Data.DbType.String, 0, prefix + "%"),
                    DbHelper.MakeInParameter("@start", System.Data.DbType.Int32, 0, 1), DbHelper.MakeInParameter("@limit", System.Data.DbType.Int32, 0, 5) };
                // The default group counts both lost and loose, because lost's group does not
                // exist.
                Assert.Equal(2, dao.GetCountByDefaultGroup(" and deviceId like @mine", mine, connection));
                // Paging from offset 1 skips b and leaves c.
                Assert.Equal(new[] { "c" }, dao.FindPageByDefaultGroup(" and deviceId like @mine", 1, 5, mine, connection).Select(p => p.Name));
                // Only grouped is counted under parent.
                Assert.Equal(1, dao.GetCountByGroupIds(new List<string> { parent }, " and deviceId like @mine", mine, connection));
                // parent holds one player, so a page starting at offset 1 is empty.
                Assert.Empty(dao.FindPageByGroupIds(new List<string> { parent }, "", 1, 5, mine, connection));

                Remove(connection, grouped, lost, loose);
                // Once its players are gone, the group counts 0.
                Assert.Equal(0, dao.GetCountByGroupId(parent, null, connection));
                Db.Scalar(connection, "DELETE FROM `group` WHERE id IN (@p0, @p1)", parent, child);
            }
        }

        [Fact]
        public void PagesComeInTheAskedOrderAndAnUnsafeSortIsDropped()
        {
            using (var connection = Db.Open())
            {
                string prefix = Rows.Unique("dev-");
                // The players are inserted out of name order, so any order in the results comes
                // from the sort.
                var players = new[] { "n2", "n1", "n3" }.Select(n => Add(connection, n, prefix + n)).ToList();
                // Joins the names of this test's players in result order and ignores all other
                // rows.
                Func<IEnumerable<PlayerModel>, string> mine = page => string.Join(",", page.Where(p => p.DeviceId.StartsWith(prefix)).Select(p => p.Name));
                // A DESC sort on name yields n3, n2, n1.
                Assert.Equal("n3,n2,n1", mine(dao.PageFind(0, int.MaxValue, "name", "DESC", connection)));
                // A sort value that carries extra SQL is not used as given, and the page still
                // returns all three players.
                Assert.Equal(3, dao.PageFind(0, int.MaxValue, "name;drop table player", "", connection).Count(p => p.DeviceId.StartsWith(prefix)));
                var parameters = new[] { DbHelper.MakeInParameter("@mine", System.Data.DbType.String, 0, prefix + "%"),
                    DbHelper.MakeInParameter("@start", System.Data.DbType.Int32, 0, 1), DbHelper.MakeInParameter("@limit", System.Data.DbType.Int32, 0, 1) };
                // Offset 1 with limit 1 returns n2 alone.
                Assert.Equal("n2", mine(dao.FindPageByRoot(" and p.deviceId like @mine", 1, 1, parameters, connection)));
                // The count ignores @start and @limit, so all three players match.
                Assert.Equal(3, dao.GetCountByRoot(" and p.deviceId like @mine", parameters, connection));
                Remove(connection, players.ToArray());
            }
        }

        [Fact]
        public void StatusReportsSetStateAndVariationAndLogChanges()
        {
            using (var connection = Db.Open())
            {
                var player = Add(connection, "p");
                // RefreshTime as stored on add, which the first report must leave unchanged.
                DateTime added = dao.FindByDeviceId(player.DeviceId, connection).RefreshTime;
                // lastonlinetime is set to an old value so that the report's update to it can be
                // seen.
                Db.Scalar(connection, "UPDATE player_attribute SET value = '2000-01-01' WHERE playerId = @p0", player.Id);

                // A status report is "deviceId$state$variation$time". The unparsable time "x"
                // still sets state 3 and variation 0, but RefreshTime keeps its stored value.
                Assert.True(dao.SetState(player.DeviceId + "$3$0$x", connection));
                var found = dao.FindByDeviceId(player.DeviceId, connection);
                Assert.Equal("3 0 " + added, found.State + " " + found.Variation + " " + found.RefreshTime);
                // A parsable time becomes the new RefreshTime, and variation -1 is also logged in
                // player_variation.
                Assert.True(dao.SetState(player.DeviceId + "$1$-1$2024-01-02 03:04:05", connection));
                found = dao.FindByDeviceId(player.DeviceId, connection);
                Assert.Equal("1 -1 2024-01-02 03:04:05", found.State + " " + found.Variation + " " + found.RefreshTime.ToString("yyyy-MM-dd HH:mm:ss"));
                Assert.Equal(1L, Db.Scalar(connection, "SELECT COUNT(*) FROM player_variation WHERE deviceId = @p0 AND variation = -1", player.DeviceId));
                // The report refreshes the lastonlinetime attribute as well.
                Assert.NotEqual("2000-01-01", Db.Scalar(connection, "SELECT value FROM player_attribute WHERE playerId = @p0", player.Id));
                // FindVariation finds players by their stored variation.
                Assert.Contains(player.Id, dao.FindVariation(-1, connection).Select(p => p.Id));

                // A report with too few parts returns false, and so does a report for an unknown
                // device.
                Assert.False(dao.SetState(player.DeviceId + "$1", connection));
                Assert.False(dao.SetState(Rows.Unique("unknown") + "$1$0$x", connection));
                // The tuple form carries device id, state, variation and time, so one call can
                // update many players.
                Assert.True(dao.SetState(new List<Tuple<string, uint, sbyte, DateTime>> { Tuple.Create(player.DeviceId, 2u, (sbyte)0, DateTime.Now) }, connection));
                // GetTerminalOnline returns the state as text, and an empty string for an unknown
                // device.
                Assert.Equal("2 0", dao.GetTerminalOnline(connection, player.DeviceId) + " " + dao.FindByDeviceId(player.DeviceId, connection).Variation);
                Assert.Equal("", dao.GetTerminalOnline(connection, Rows.Unique("unknown")));

                Db.Scalar(connection, "DELETE FROM player_variation WHERE deviceId = @p0", player.DeviceId);
                Remove(connection, player);
            }
        }

        [Fact]
        public void AnAddedPlayersLastOnlineTimeIsReadByTheOfflineCount()
        {
            using (var connection = Db.Open())
            {
                // The count, with zero days and a null filter, is taken before and after adding,
                // so existing rows cancel out. The new player adds one through its lastonlinetime
                // attribute.
                int before = dao.GetPlayerNotLoginManyDays(0, null, connection);
                var player = Add(connection, "new");
                Assert.Equal(before + 1, dao.GetPlayerNotLoginManyDays(0, null, connection));
                Remove(connection, player);
            }
        }

        [Fact]
        public void OnlinePlayersAreSetOnlineAndPlayersLongSilentOffline()
        {
            using (var connection = Db.Open())
            {
                var on = Add(connection, "on");
                var off = Add(connection, "off");
                var silent = Add(connection, "silent");
                // Devices listed as online get state 1, while off keeps 0.
                dao.UpdateOnlinePlayersState(new List<string> { on.DeviceId, silent.DeviceId }, connection);
                var dids = new List<string> { on.DeviceId, off.DeviceId, silent.DeviceId };
                // Ordering by the bool puts on before silent.
                Assert.Equal(new[] { on.DeviceId, silent.DeviceId }, dao.GetPlayerIdsByState(1, dids, connection).OrderBy(d => d == silent.DeviceId));
                // GetAllTerminalOnline returns one dictionary of text values per player, and off
                // reads "0".
                Assert.Equal("0", dao.GetAllTerminalOnline(connection).Single(item => item["deviceId"] == off.DeviceId)["online"]);

                // silent's lastonlinetime is half an hour old while on's is current. That
                // difference decides which player counts as abnormal.
                Db.Scalar(connection, "UPDATE player_attribute SET value = @p1 WHERE playerId = @p0", silent.Id, DateTime.Now.AddMinutes(-30));
                Db.Scalar(connection, "UPDATE player_attribute SET value = NOW() WHERE playerId = @p0", on.Id);
                Assert.Contains(silent.Id, dao.FindAbnormalPlayerIds(connection));
                Assert.DoesNotContain(on.Id, dao.FindAbnormalPlayerIds(connection));
                // After the repair, on is the only one of the three still in state 1.
                Assert.True(dao.RepairAbnormalPalyers(connection));
                Assert.Equal(new[] { on.DeviceId }, dao.GetPlayersByState(1, dids, connection).Select(p => p.DeviceId));

                Remove(connection, on, off, silent);
            }
        }

        [Fact]
        public void AttributesMarkRegisteredCodedRebootedAndSwitchedPlayers()
        {
            using (var connection = Db.Open())
            {
                var player = Add(connection, "p");
                var attributes = new PlayerAttributeDAO();
                string code = Rows.Unique("code-");
                // A new player without a registered attribute is listed as unregistered.
                Assert.Contains(player.Id, dao.FindAllUnregistered(connection).Select(p => p.Id));
                Assert.Equal(1, dao.ActivateByDeviceId(player.DeviceId, "key1", connection));
                // Activating twice keeps one registercode value, now key2, and both calls report
                // 1.
                Assert.Equal(1, dao.ActivateByDeviceId(player.DeviceId, "key2", connection));
                Assert.Equal("key2", attributes.FindByPlayerIdAndName(player.Id, "registercode", connection).Value);
                // registered removes the player from the unregistered list, and code makes it
                // findable by code. reboot holds a time, a list of days and a flag; by the checks
                // below, day 1 is in the list and day 2 is not.
                Assert.True(attributes.UpdateAttributes(player.DeviceId, new[] { "registered", "code", "reboot" }, new[] { "true", code, "08:30 135 true" }, connection));
                Assert.DoesNotContain(player.Id, dao.FindAllUnregistered(connection).Select(p => p.Id));
                Assert.Equal(new[] { player.Id }, dao.FindByCode(code, connection).Select(p => p.Id));
                // An empty list adds no restriction here, and the code matches one player.
                Assert.Equal(1, dao.GetPlayerCountByAttribute("code", code, new List<string>(), connection));

                // 2024-01-01 is a Monday (day 1), 2024-01-02 a Tuesday (day 2).
                Assert.Contains(player.DeviceId, dao.FindRebootList(connection, new DateTime(2024, 1, 1, 8, 0, 0), new DateTime(2024, 1, 1, 8, 30, 0)));
                // A window starting after the reboot time leaves the device out.
                Assert.DoesNotContain(player.DeviceId, dao.FindRebootList(connection, new DateTime(2024, 1, 1, 8, 31, 0), new DateTime(2024, 1, 1, 9, 0, 0)));
                // The next day the same time is not matched, because that day is not in the reboot
                // list.
                Assert.DoesNotContain(player.DeviceId, dao.FindRebootList(connection, new DateTime(2024, 1, 2, 8, 30, 0), new DateTime(2024, 1, 2, 8, 30, 0)));
                // The player is not among those FindAllOnEnabled returns.
                Assert.DoesNotContain(player.Id, dao.FindAllOnEnabled(connection).Select(p => p.Id));

                Remove(connection, player);
            }
        }

        [Fact]
        public void ExportPlayerStateWritesALinePerPlayerThroughTheProcedure()
        {
            using (var connection = Db.Open())
            {
                string group = Rows.Unique("g-");
                Db.Scalar(connection, "INSERT INTO `group` (id, name) VALUES (@p0, 'Floor')", group);
                var grouped = Add(connection, "a");
                var loose = Add(connection, "b");
                dao.AllocationGroup(grouped.Id, group, connection);
                // Only grouped is set to state 1, while loose keeps 0 and has no group.
                dao.SetState(grouped.DeviceId, 1, connection);

                // The export is text with CRLF line breaks. Each line holds device id, name, state
                // and group name, and the group name is empty for a player in no group.
                var lines = dao.ExportPlayerState(connection).ToString().Split(new[] { "\r\n" }, StringSplitOptions.None);
                Assert.Contains(grouped.DeviceId + ",a,1,Floor", lines);
                Assert.Contains(loose.DeviceId + ",b,0,", lines);

                Remove(connection, grouped, loose);
                Db.Scalar(connection, "DELETE FROM `group` WHERE id = @p0", group);
            }
        }
    }
}
