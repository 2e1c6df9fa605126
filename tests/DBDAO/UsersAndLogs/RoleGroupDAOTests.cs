/*
 * Tests RoleDAO, GroupDAO, UserAttrDAO and ShiftManagerDAO against a live connection. Fresh guids
 * serve as names, codes or user ids, so rows from other runs do not change the counts. Each test
 * adds its rows, checks every find, count and page call, then deletes them, asserting the deletes
 * too so that a repeated delete is seen to return false. UserDAO is used only to link users to
 * roles and groups. Paging calls take a row offset and a count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RendaDex.DBUtility;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.UsersAndLogs
{
    public class RoleDAOTests
    {
        [Fact]
        public void AddFindModifyPageAndDeleteRolesWithTheirPermissionsAndUsers()
        {
            var dao = new RoleDAO();
            using (var connection = Db.Open())
            {
                string name = Guid.NewGuid().ToString("N");
                // Three roles share one name and have states 2, 1 and 3, so name lookups find all
                // three and ordering by state can be seen.
                var roles = new[] { "2", "1", "3" }.Select(s => new RoleModel { Name = name, State = s }).ToList();
                // Add is expected to return exactly the model's Id.
                roles.ForEach(r => Assert.Equal(dao.Add(r, connection), r.Id));
                var role = roles[0];
                Assert.Equal(name + " 2", dao.GetRoleById(role.Id, connection).Name + " " + dao.GetRoleById(role.Id, connection).State);
                Assert.Equal(3, dao.GetRoleByName(name, connection).Count);
                // The condition is raw SQL text, with the name set into it, handed to the count
                // and page calls.
                string condition = string.Format("name='{0}' and state is not null", name);
                Assert.Equal(3, dao.GetCount(connection, condition));
                // Sorted by state the rows are 1, 2, 3; offset 1 with count 2 gives 2 and 3.
                Assert.Equal(new[] { "2", "3" }, dao.GetPage(1, 2, "state", "asc", condition, connection).Select(r => r.State));

                role.State = "0";
                Assert.True(dao.Modify(role, connection));
                Assert.Equal("0", dao.GetRoleById(role.Id, connection).State);

                Assert.True(dao.AssignPermissions(role.Id, "p1", connection));
                // Assigning p1 a second time still succeeds, and the role holds p1 only once.
                Assert.True(dao.AssignPermissions(role.Id, "p1", connection));
                Assert.Equal(new[] { "p1" }, dao.FindPermissionsByRoleId(role.Id, connection));
                Assert.True(dao.DeletePermissionsByRoleId(role.Id, connection));
                Assert.Empty(dao.FindPermissionsByRoleId(role.Id, connection));
                new UserDAO().AllocateRoleToUser("someone", role.Id, connection);
                // The user link made above is removed; with none left, the second call returns
                // false.
                Assert.True(dao.DeleteUserRefByRoleId(role.Id, connection));
                Assert.False(dao.DeleteUserRefByRoleId(role.Id, connection));

                roles.ForEach(r => Assert.True(dao.Delete(r.Id, connection)));
                Assert.Null(dao.GetRoleById(role.Id, connection));
            }
        }

        [Fact]
        public void FindUserIdsByGroupIdsGivesEachUserOnce()
        {
            var users = new UserDAO();
            using (var connection = Db.Open())
            {
                string g1 = Guid.NewGuid().ToString("N"), g2 = Guid.NewGuid().ToString("N");
                // u1 joins both groups through the list overload and u2 joins only g2, so both
                // users sit in g2.
                users.AllocateGroupToUser("u1", new List<string> { g1, g2 }, connection);
                users.AllocateGroupToUser("u2", g2, connection);

                // u1 is in both groups yet comes back only once.
                Assert.Equal(new[] { "u1", "u2" }, new RoleDAO().FindUserIdsByGroupIds(new List<string> { g1, g2 }, connection).OrderBy(u => u));
                Assert.Empty(new RoleDAO().FindUserIdsByGroupIds(new List<string>(), connection));
                users.DeleteGroupFromUser("u1", connection);
                users.DeleteGroupFromUser("u2", connection);
            }
        }
    }

    public class GroupDAOTests
    {
        [Fact]
        public void AddFindModifyAndDeleteGroupsOfATree()
        {
            var dao = new GroupDAO();
            using (var connection = Db.Open())
            {
                string code = Guid.NewGuid().ToString("N");
                // Name and Code both carry the guid, so FindByName finds only the root while
                // FindByCode finds the root and both children.
                var root = new GroupModel { Name = code, Code = code, Desc = "d" };
                dao.Add(root, connection);
                var child = new GroupModel { ParentId = root.Id, Name = "b", Code = code };
                var child2 = new GroupModel { ParentId = root.Id, Name = "a", Code = code };
                dao.Add(child, connection);
                dao.Add(child2, connection);

                Assert.Equal("d", dao.FindByID(root.Id, connection).Desc);
                // Children come sorted by name, a before b, though b was added first.
                Assert.Equal(new[] { "a", "b" }, dao.GetChildrenByParentId(root.Id, connection).Select(g => g.Name));
                // A null parent id asks for the top-level groups, the root among them.
                Assert.Contains(dao.GetChildrenByParentId(null, connection), g => g.Id == root.Id);
                Assert.Equal(2, dao.GetChildrenCount(root.Id, connection));
                // A group with an empty parent id is added to check that the top-level list and
                // count agree. It is deleted at once, so FindByCode below sees three.
                var emptyParent = new GroupModel { ParentId = "", Name = code, Code = code };
                dao.Add(emptyParent, connection);
                Assert.Equal(dao.GetChildrenByParentId(null, connection).Count, dao.GetChildrenCount(null, connection));
                dao.Delete(emptyParent.Id, connection);
                Assert.Equal(3, dao.FindByCode(code, connection).Count);
                Assert.Equal(new[] { root.Id }, dao.FindByName(code, connection).Select(g => g.Id));

                child.Name = "c";
                child.Remark = "moved";
                Assert.True(dao.Modify(child, connection));
                // Modify writes back both Name and Remark.
                Assert.Equal("c moved", dao.FindByID(child.Id, connection).Name + " " + dao.FindByID(child.Id, connection).Remark);

                // Children are deleted first, then the root; a repeated delete of the root returns
                // false.
                foreach (var group in new[] { child, child2, root })
                    Assert.True(dao.Delete(group.Id, connection));
                Assert.Null(dao.FindByID(root.Id, connection));
                Assert.False(dao.Delete(root.Id, connection));
            }
        }

        [Fact]
        public void GroupsOfUsersWithTheirDescendantsAndTheGroupOfADevice()
        {
            var dao = new GroupDAO();
            using (var connection = Db.Open())
            {
                // A three-level tree: root, child under root, grandchild under child.
                var root = new GroupModel { Name = "root" };
                dao.Add(root, connection);
                var child = new GroupModel { ParentId = root.Id, Name = "child" };
                dao.Add(child, connection);
                var grandchild = new GroupModel { ParentId = child.Id, Name = "grandchild" };
                dao.Add(grandchild, connection);
                string user = Guid.NewGuid().ToString("N"), player = Guid.NewGuid().ToString("N");
                // The test user sits only in root, while two other users sit in child.
                new UserDAO().AllocateGroupToUser(user, root.Id, connection);
                new UserDAO().AllocateGroupToUser(user + "a", child.Id, connection);
                new UserDAO().AllocateGroupToUser(user + "b", child.Id, connection);
                // The player id doubles as its device id, and group_player_ref places that player
                // in child.
                Db.Run(connection, "INSERT IGNORE INTO player (id, deviceId) VALUES (@p0, @p0); INSERT INTO group_player_ref (id, groupId, playerId) VALUES (@p0, @p1, @p0)", player, child.Id);

                Assert.Equal(new[] { root.Id }, dao.FindGroupByUserId(user, connection).Select(g => g.Id));
                // Starting from the user's single group, its descendants follow in tree order:
                // root, child, grandchild.
                Assert.Equal(new[] { "root", "child", "grandchild" }, dao.FindAllGroupByUserIds(null, new List<string> { user }, connection).Select(g => g.Name));
                // Only direct children come back: root gives child, not grandchild.
                Assert.Equal(new[] { "child" }, dao.FindGroupByParentId(root.Id, connection).Select(g => g.Name));
                Assert.Equal(new[] { "grandchild" }, dao.FindGroupByParentId(child.Id, connection).Select(g => g.Name));
                Assert.Equal(child.Id, dao.FindGroupByDeviceId(player, connection).Id);

                // Once child is deleted the device maps to no group, and after root goes the user
                // has no group either; grandchild is removed last.
                dao.Delete(child.Id, connection);
                Assert.Null(dao.FindGroupByDeviceId(player, connection));
                dao.Delete(root.Id, connection);
                Assert.Empty(dao.FindGroupByUserId(user, connection));
                dao.Delete(grandchild.Id, connection);
                Db.Run(connection, "DELETE FROM player WHERE id = @p0", player);
            }
        }
    }

    public class UserAttrDAOTests
    {
        [Fact]
        public void AddFindCountAndDeleteAttributesOfAUser()
        {
            var dao = new UserAttrDAO();
            using (var connection = Db.Open())
            {
                string user = Guid.NewGuid().ToString("N");
                // Two values of one attribute name for the same user.
                foreach (var value in new[] { "1", "2" })
                    Assert.True(dao.Add(new UserAttrModel { Id = Guid.NewGuid().ToString(), UserId = user, Name = "screen", Value = value, NameDesc = "n", ValueDesc = "v" + value }, connection));

                Assert.Equal(new[] { "1 v1", "2 v2" }, dao.Find(user, "screen", connection).Select(a => a.Value + " " + a.ValueDesc).OrderBy(s => s));
                Assert.Empty(dao.Find(user, "other", connection));
                // Count matches user, name and value together and returns a long.
                Assert.Equal(1L, dao.Count(user, "screen", "2", connection));
                // Deleting by user and name removes both values; with none left, a repeat returns
                // false.
                Assert.True(dao.Delete(user, "screen", connection));
                Assert.Equal(0L, dao.Count(user, "screen", "2", connection));
                Assert.False(dao.Delete(user, "screen", connection));
            }
        }
    }

    public class ShiftManagerDAOTests
    {
        [Fact]
        public void BuildFindModifyPageAndDeleteShifts()
        {
            var dao = new ShiftManagerDAO();
            using (var connection = Db.Open())
            {
                // The table is emptied first, so GetCount and GetPage below see only these two
                // shifts.
                DbHelper.ExecuteNonQuery(connection, CommandType.Text, "DELETE FROM shiftmanager");
                var monday = new ShiftManagerModel { ID = "s1", Week = "1", TerminalName = "t", Name = "ann", Photo = "a.jpg", CreateTime = new DateTime(2001, 2, 3, 4, 5, 6) };
                // Build returns the number of rows written, 1 here.
                Assert.Equal(1, dao.Build(monday, connection));
                Assert.Equal(1, dao.Build(new ShiftManagerModel { ID = "s2", Week = "2", TerminalName = "t", Name = "bob", CreateTime = DateTime.Now }, connection));

                var found = dao.GetShiftById(connection, "s1");
                Assert.Equal("1 t ann a.jpg 2001-02-03 04:05:06", string.Join(" ", found.Week, found.TerminalName, found.Name, found.Photo, found.CreateTime.ToString("yyyy-MM-dd HH:mm:ss")));
                // The terminal name comes before the week in the arguments.
                Assert.Equal("s2", dao.GetByWeekAndTerminalName(connection, "t", "2").ID);
                Assert.Null(dao.GetByWeekAndTerminalName(connection, "t", "3"));

                monday.Name = "cy";
                monday.Week = "5";
                // Name and Week are both changed, yet the read-back shows cy and week 1: Modify
                // writes the name but leaves the week.
                Assert.True(dao.Modify(monday, connection));
                Assert.Equal("cy 1", dao.GetShiftById(connection, "s1").Name + " " + dao.GetShiftById(connection, "s1").Week);
                Assert.Equal(2, dao.GetCount(connection));
                // Offset 1 of the two shifts leaves one row.
                Assert.Single(dao.GetPage(1, 5, connection));

                // The list overload removes both shifts; the single-id overload then finds nothing
                // and returns false.
                Assert.True(dao.DeleteById(new List<string> { "s1", "s2" }, connection));
                Assert.Null(dao.GetShiftById(connection, "s1"));
                Assert.False(dao.DeleteById("s1", connection));
            }
        }
    }
}
