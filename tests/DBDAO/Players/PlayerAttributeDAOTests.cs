/*
 * Tests the player attribute DAO on a live database, using players created by PlayerDAO, which
 * also gives each new player a lastonlinetime attribute. The first test adds, changes, finds and
 * deletes attributes by id, player and device. The second shows UpdateAttributes inserting or
 * setting named values for a device, and FindListByPlayerId copying known attributes onto a
 * PlayerModel. It also covers the helpers that resolve a device to its player and set a single
 * attribute.
 */
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.Players
{
    public class PlayerAttributeDAOTests
    {
        readonly PlayerAttributeDAO dao = new PlayerAttributeDAO();

        [Fact]
        public void StoresFindsChangesAndRemovesAttributes()
        {
            using (var connection = Db.Open())
            {
                var player = new PlayerModel { Name = "p", DeviceId = Rows.Unique("dev-") };
                // Adding the player fills player.Id, which every attribute below links to.
                new PlayerDAO().Add(player, connection);
                var attribute = new PlayerAttributeModel { PlayerId = player.Id, Name = "mac", Value = "00:11", Remark = "r" };
                // Add fills the model's Id and also returns it.
                string id = dao.Add(attribute, connection);
                Assert.Equal(attribute.Id, id);
                dao.Add(new PlayerAttributeModel { PlayerId = player.Id, Name = "remark", Value = "note" }, connection);

                attribute.Value = "00:22";
                Assert.True(dao.Modify(attribute, connection));
                Assert.Equal("00:22 r", dao.FindByDeviceIdAndName(player.DeviceId, "mac", connection).Value + " " + dao.FindByPlayerIdAndName(player.Id, "mac", connection).Remark);
                // The player has three attributes: mac, remark and the lastonlinetime added with
                // the player. The unknown id adds nothing.
                Assert.Equal(3, dao.FindListByPlayerIds(new List<string> { player.Id, "other" }, connection).Count);
                // With false, the remark attribute is left out of the list.
                Assert.Equal(new[] { "lastonlinetime", "mac" }, dao.FindListByPlayerId(player.Id, false, connection).Select(a => a.Name).OrderBy(n => n));

                Assert.True(dao.DeleteById(attribute.Id, connection));
                // Deleting the same id a second time returns false.
                Assert.False(dao.DeleteById(attribute.Id, connection));
                Assert.Null(dao.FindByPlayerIdAndName(player.Id, "mac", connection));
                // remark is deleted through the device id, so deleting it again through the player
                // id finds nothing.
                Assert.True(dao.DeleteByDeviceIdAndName(player.DeviceId, "remark", connection));
                Assert.False(dao.DeleteByPlayerIdAndName(player.Id, "remark", connection));
                // This removes the remaining lastonlinetime attribute.
                Assert.True(dao.DeleteByPlayerId(player.Id, connection));
                Assert.Empty(dao.FindListByPlayerId(player.Id, connection));
                new PlayerDAO().DeleteByID(player.Id, connection);
            }
        }

        [Fact]
        public void UpdateAttributesAddsMissingNamesSetsTheOthersAndAPlayerTakesThemUp()
        {
            using (var connection = Db.Open())
            {
                var player = new PlayerModel { Name = "p", DeviceId = Rows.Unique("dev-") };
                new PlayerDAO().Add(player, connection);
                // An unknown device returns false, and so do name and value arrays of different
                // lengths.
                Assert.False(dao.UpdateAttributes(Rows.Unique("unknown-"), new[] { "mac" }, new[] { "1" }, connection));
                Assert.False(dao.UpdateAttributes(player.DeviceId, new[] { "mac", "version" }, new[] { "1" }, connection));
                // Names the player does not have yet are inserted with their values.
                Assert.True(dao.UpdateAttributes(player.DeviceId, new[] { "mac", "switch", "store_address" }, new[] { "00:11", "08:00", "Main St" }, connection));
                // A second call sets mac and lastonlinetime, which already exist.
                Assert.True(dao.UpdateAttributes(player.DeviceId, new[] { "mac", "lastonlinetime" }, new[] { "00:22", "2024-01-02" }, connection));
                // A second switch time is added under the name "Switch" with a capital S.
                dao.Add(new PlayerAttributeModel { PlayerId = player.Id, Name = "Switch", Value = "20:00" }, connection);

                var target = new PlayerModel();
                // With a target model the attributes are copied onto it, and the returned list is
                // empty.
                Assert.Empty(dao.FindListByPlayerId(player.Id, connection, target));
                // store_address lands in the address property.
                Assert.Equal("00:22|2024-01-02|Main St", target.mac + "|" + target.lastonlinetime + "|" + target.address);
                // Both switch times are joined into @switch, each one six characters with a
                // trailing space. The test does not fix their order.
                Assert.Equal(new[] { "08:00 ", "20:00 " }, new[] { target.@switch.Substring(0, 6), target.@switch.Substring(6) }.OrderBy(s => s));
                // FindSwitchTimes returns both values, matching the name regardless of case.
                Assert.Equal(new[] { "08:00", "20:00" }, dao.FindSwitchTimes(player.DeviceId, connection).OrderBy(s => s));

                bool exists;
                // GetPlayerId resolves the device to its player id and sets exists to true.
                Assert.Equal(player.Id, dao.GetPlayerId(connection, player.DeviceId, "mac", out exists));
                Assert.True(exists);
                Assert.True(dao.SetTerminalAttribute(connection, player.Id, "mac", "00:33"));
                Assert.Equal("00:33", dao.FindByPlayerIdAndName(player.Id, "mac", connection).Value);
                // An unknown device yields an empty id and sets exists to false.
                Assert.Equal("", dao.GetPlayerId(connection, Rows.Unique("unknown-"), "mac", out exists));
                Assert.False(exists);

                dao.DeleteByPlayerId(player.Id, connection);
                new PlayerDAO().DeleteByID(player.Id, connection);
            }
        }
    }
}
