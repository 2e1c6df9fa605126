/*
 * Runs LEDDAO against a live database opened by Db.Open, covering screens and their attribute
 * rows: adding, finding by device id, ip, group and id, changing and deleting. The first test
 * takes one screen through its whole lifecycle on one connection, so each step depends on rows the
 * earlier steps wrote. The second seeds a group row and three screens and removes them in a
 * finally block. Guid-based ips and group ids keep these rows apart from other data in the same
 * tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RendaDex.DBUtility;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.LEDAndBoards
{
    public class LEDDAOTests
    {
        static readonly DateTime Day = new DateTime(2020, 1, 2, 3, 4, 5);

        /// <summary>
        /// Attributes are read as name/value pairs, so ("model", "YangBang") gives one attribute;
        /// an odd count makes attributes[i + 1] throw IndexOutOfRangeException.
        /// </summary>
        static LEDModel Led(string deviceId, string groupId, params string[] attributes)
        {
            var led = new LEDModel { Name = "screen", DeviceId = deviceId, GroupId = groupId, CreateTime = Day };
            for (int i = 0; i < attributes.Length; i += 2)
                led.Attributes.Add(new LEDAttributeModel { Name = attributes[i], Value = attributes[i + 1] });
            return led;
        }

        [Fact]
        public void StoresFindsChangesAndRemovesScreensWithTheirAttributes()
        {
            var dao = new LEDDAO();
            // The ip is 15 hex characters cut from a new Guid, so FindByIp can match only this
            // screen.
            string ip = Guid.NewGuid().ToString("N").Substring(0, 15), group = Guid.NewGuid().ToString();
            using (var connection = Db.Open())
            {
                var led = Led("shared", null, "model", "YangBang");
                string id = dao.Add(led, connection);
                // Looking up by the returned id must yield a DeviceId equal to that id, so the
                // test expects the "shared" value passed in not to be kept as the device id.
                Assert.Equal(id, dao.FindByDeviceId(id, connection).DeviceId);
                dao.AddAttribute(new LEDAttributeModel { LEDId = id, Name = "ip", Value = ip }, connection);
                dao.AddAttribute(new LEDAttributeModel { LEDId = id, Name = "width", Value = "64" }, connection);

                Assert.Equal(id, dao.FindByIp(ip, connection).Single().Id);
                // Only the two values added through AddAttribute are expected, not the "model"
                // pair set on the model. Ordering by length puts "64" (2 chars) before the 15-char
                // ip, so the comparison does not depend on the order the DAO returns rows.
                Assert.Equal(new[] { "64", ip }, dao.FindAllLedWithAttrs(connection).Single(l => l.Id == id).Attributes.Select(a => a.Value).OrderBy(v => v.Length));
                var width = dao.FindAttrs(id, connection).Single(a => a.Name == "width");
                width.Value = "128";
                Assert.True(dao.ModifyAttribute(width, connection));

                led.Name = "renamed";
                Assert.True(dao.Modify(led, connection));
                // Moving the screen into its own random group lets FindByGroupId return exactly
                // one screen.
                Assert.True(dao.AllocationGroup(id, group, connection));
                var found = dao.FindByGroupId(group, connection).Single();
                // This checks that Modify stored the new name and left CreateTime at Day.
                Assert.Equal("renamed " + Day, found.Name + " " + found.CreateTime);
                Assert.Equal("128", dao.FindAttrs(id, connection).Single(a => a.Name == "width").Value);

                // DeleteAttribute takes the screen id and clears all of its attributes before the
                // screen itself is deleted.
                Assert.True(dao.DeleteAttribute(id, connection));
                Assert.True(dao.DeleteLED(id, connection));
                Assert.Null(dao.FindById(id, connection));
                // A second delete of the same id is expected to report false because no row is
                // left.
                Assert.False(dao.DeleteLED(id, connection));
            }
        }

        [Fact]
        public void UngroupedScreensAreThoseWithoutAGroupOrWhoseGroupIsGoneAndScreensWithoutAttributesAreNotListedWithAttributes()
        {
            var dao = new LEDDAO();
            string group = Guid.NewGuid().ToString();
            using (var connection = Db.Open())
            {
                // INSERT IGNORE lets the seed succeed even if a row with this id is already there.
                Db.Run(connection, "INSERT IGNORE INTO `group` (id) VALUES (@p0)", group);
                // The three screens have no group, a group id with no matching row, and the real
                // group.
                var ids = new[] { Led("a", null), Led("b", "no such group"), Led("c", group) }.Select(l => dao.Add(l, connection)).ToList();
                try
                {
                    var ungrouped = dao.FindByGroupId(null, connection).Select(l => l.Id).ToList();
                    // FindByGroupId(null) is expected to list the first two screens but not the
                    // one whose group exists.
                    Assert.Equal(new[] { true, true, false }, ids.Select(ungrouped.Contains));
                    // None of these screens has attributes, so FindAllLedWithAttrs must leave all
                    // three out.
                    Assert.DoesNotContain(dao.FindAllLedWithAttrs(connection), l => ids.Contains(l.Id));
                }
                finally
                {
                    // The cleanup runs even when an assertion fails. The screens are removed
                    // before the group row.
                    ids.ForEach(id => dao.DeleteLED(id, connection));
                    Db.Run(connection, "DELETE FROM `group` WHERE id = @p0", group);
                }
            }
        }
    }
}
