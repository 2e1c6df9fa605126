/*
 * Tests UserDAO against a live database opened by Db.Open. Each test makes its rows with fresh
 * GUID-based accounts, names or codes so runs never collide, and drives the DAO over one open
 * connection. It deletes what it made before that connection is disposed. NewUser supplies a fully
 * populated model whose stored fields are later compared as text. Role, group and permission links
 * are set up through RoleDAO and GroupDAO before UserDAO reads them back. The paging test passes
 * SQL condition text together with parameter arrays built by DbHelper.MakeInParameter.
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
    public class UserDAOTests
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each call yields a value no other
        /// row holds.
        /// </summary>
        static string NewId() { return Guid.NewGuid().ToString("N"); }

        /// <summary>
        /// Every field is set and Account is unique, so FindByLoginId can check stored values; Name
        /// comes from the caller so tests can share names or sort by them.
        /// </summary>
        static UserModel NewUser(string name)
        {
            return new UserModel { Account = NewId(), Password = "pw", Name = name, Code = "c", State = "1", Remark = "r", Bak9 = "b9",
                ExpiredTime = new DateTime(2030, 1, 2), CreateTime = new DateTime(2001, 2, 3), ModifyTime = new DateTime(2001, 2, 4) };
        }

        [Fact]
        public void AddFindModifyAndDeleteAUser()
        {
            var dao = new UserDAO();
            using (var connection = Db.Open())
            {
                var user = NewUser(NewId());
                // Add returns the new id, and the assertion shows the same id is also written back
                // to user.Id.
                string id = dao.Add(user, connection);
                Assert.Equal(user.Id, id);
                Assert.True(dao.ExistAccount(user.Account, connection));
                var found = dao.FindByLoginId(user.Account, connection);
                // Joining the fields into one string checks name, password, state, Bak9 and the
                // expiry in a single comparison; the expiry is compared only to the day.
                Assert.Equal(user.Name + " pw 1 b9 2030-01-02", found.Name + " " + found.Password + " " + found.State + " " + found.Bak9 + " " + found.ExpiredTime.ToString("yyyy-MM-dd"));
                // The name was made unique by NewId, so FindByName can only hit this row.
                Assert.Equal(id, dao.FindByName(user.Name, connection).Id);

                found.Name = NewId();
                Assert.True(dao.Modify(found, connection));
                // ModifyPassword goes by account rather than id; the read below shows that the
                // earlier Modify kept the new name and the password became "new".
                Assert.True(dao.ModifyPassword(user.Account, "new", connection));
                Assert.Equal(found.Name + " new", dao.FindById(id, connection).Name + " " + dao.FindById(id, connection).Password);
                // An unknown id in the list is skipped rather than failing, so only the one real
                // id comes back.
                Assert.Equal(new[] { id }, dao.FindByIds(new List<string> { id, "missing" }, connection).Select(u => u.Id));

                Assert.True(dao.DeleteById(id, connection));
                Assert.Null(dao.FindById(id, connection));
                // A second delete of the same id finds no row and reports false.
                Assert.False(dao.DeleteById(id, connection));
            }
        }

        [Fact]
        public void RolesGroupsAndPermissionsOfAUser()
        {
            var users = new UserDAO();
            var roles = new RoleDAO();
            var groups = new GroupDAO();
            using (var connection = Db.Open())
            {
                // Both users share the name "u", so rows are told apart only by id.
                string user = users.Add(NewUser("u"), connection), other = users.Add(NewUser("u"), connection);
                var on = new RoleModel { Name = "on", State = "1" };
                // State "0" marks the inactive role: FindRole with false returns only such roles,
                // and with true only those in state "1".
                var off = new RoleModel { Name = "off", State = "0" };
                roles.Add(on, connection);
                roles.Add(off, connection);
                // p1 goes to two active roles and p2 only to the inactive one, so the single "p1"
                // expected below shows that inactive roles are left out and that a permission held
                // twice is listed once.
                roles.AssignPermissions(on.Id, "p1", connection);
                roles.AssignPermissions(off.Id, "p2", connection);
                var second = new RoleModel { Name = "second", State = "1" };
                roles.Add(second, connection);
                roles.AssignPermissions(second.Id, "p1", connection);
                // Group b is added before a, yet FindGroup is expected to return a then b, so its
                // order is not the order of insertion.
                var b = new GroupModel { Name = "b" };
                var a = new GroupModel { Name = "a" };
                groups.Add(b, connection);
                groups.Add(a, connection);

                Assert.True(users.AllocateRoleToUser(user, new List<string> { on.Id, off.Id, second.Id }, connection));
                // The second user uses the single-id overload of AllocateRoleToUser, and the first
                // user uses the list overload.
                Assert.True(users.AllocateRoleToUser(other, on.Id, connection));
                Assert.True(users.AllocateGroupToUser(user, new List<string> { b.Id, a.Id }, connection));
                Assert.True(users.AllocateGroupToUser(other, a.Id, connection));

                Assert.Equal(new[] { "on", "second" }, users.FindRole(user, true, connection).Select(r => r.Name).OrderBy(n => n));
                Assert.Equal(new[] { "off" }, users.FindRole(user, false, connection).Select(r => r.Name));
                Assert.Equal(new[] { "p1" }, users.FindPermissionId(user, connection));
                Assert.Equal(new[] { a.Id, b.Id }, users.FindGroup(user, connection).Select(g => g.Id));
                // Both sides are sorted, so the comparison ignores the order the DAO returns users
                // in; a user matches if it holds any of the given groups or roles.
                Assert.Equal(new[] { user, other }.OrderBy(i => i), users.FindByGroups(new[] { a, b }, connection).Select(u => u.Id).OrderBy(i => i));
                Assert.Equal(new[] { user, other }.OrderBy(i => i), users.FindByRoles(new[] { on, off }, connection).Select(u => u.Id).OrderBy(i => i));
                // An empty role array gives an empty result rather than an error.
                Assert.Empty(users.FindByRoles(new RoleModel[0], connection));

                Assert.True(users.DeleteRoleFromUser(user, connection));
                Assert.True(users.DeleteGroupFromUser(user, connection));
                // Once the group links are gone, a second DeleteGroupFromUser removes nothing and
                // returns false.
                Assert.False(users.DeleteGroupFromUser(user, connection));
                Assert.Empty(users.FindRole(user, true, connection));
                Assert.Empty(users.FindGroup(user, connection));
                users.DeleteById(new List<string> { user, other }, connection);
                foreach (var role in new[] { on, off, second })
                    roles.Delete(role.Id, connection);
                groups.Delete(a.Id, connection);
                groups.Delete(b.Id, connection);
            }
        }

        [Fact]
        public void GetPageFiltersSortsAndPagesAndGetCountCountsWhatTheConditionSelects()
        {
            var dao = new UserDAO();
            using (var connection = Db.Open())
            {
                // A fresh code shared by the three users isolates them from every other row, so
                // the condition code=@code selects exactly these three.
                string code = NewId();
                var ids = new[] { "c", "a", "b" }.Select(name => { var u = NewUser(name); u.Code = code; return dao.Add(u, connection); }).ToList();
                var filter = new[] { DbHelper.MakeInParameter("@code", DbType.String, 64, code) };
                // The paging array adds @start = 1 and @limit = 1 to the filter, matching page 1
                // with size 1 in the call below.
                var paging = filter.Concat(new[] { DbHelper.MakeInParameter("@start", DbType.Int32, 0, 1), DbHelper.MakeInParameter("@limit", DbType.Int32, 0, 1) }).ToArray();

                // Sorting by name descending gives c, b, a; skipping one row and taking one leaves
                // b.
                Assert.Equal(new[] { "b" }, dao.GetPage(1, 1, "name", "desc", "code=@code", paging, connection).Select(u => u.Name));
                // Page 0 with size 0 returns every matching row, and a null direction sorts
                // ascending: a, b, c.
                Assert.Equal(new[] { "a", "b", "c" }, dao.GetPage(0, 0, "name", null, "code=@code", filter, connection).Select(u => u.Name));
                // A sort column that is not a plain name, here one holding a semicolon, is refused
                // with ArgumentException.
                Assert.Throws<ArgumentException>(() => dao.GetPage(0, 0, "name;drop", null, "code=@code", filter, connection));
                // GetCount takes the connection first, unlike the other methods, and counts the
                // three rows the condition selects.
                Assert.Equal(3, dao.GetCount(connection, "code=@code", new[] { DbHelper.MakeInParameter("@code", DbType.String, 64, code) }));

                Assert.True(dao.DeleteById(ids, connection));
                // After the list delete, the same condition counts zero.
                Assert.Equal(0, dao.GetCount(connection, "code=@code", new[] { DbHelper.MakeInParameter("@code", DbType.String, 64, code) }));
            }
        }

        [Fact]
        public void DeleteWeChatByIdIsTrueOnlyWhenEachIdHadOneRow()
        {
            var dao = new UserDAO();
            using (var connection = Db.Open())
            {
                string a = NewId(), b = NewId();
                // Rows go straight into weixinuser through Db.Run, whose @p0 and @p1 placeholders
                // take the trailing arguments in order.
                Db.Run(connection, "INSERT INTO weixinuser (userId) VALUES (@p0), (@p1)", a, b);

                // An empty list deletes nothing and returns false.
                Assert.False(dao.DeleteWeChatById(new List<string>(), connection));
                Assert.True(dao.DeleteWeChatById(new List<string> { a, b }, connection));
                // The row for a was already removed, so its id matches no row and the result is
                // false; true needs a row for every id.
                Assert.False(dao.DeleteWeChatById(new List<string> { a }, connection));
            }
        }
    }
}
