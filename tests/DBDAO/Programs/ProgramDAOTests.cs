/*
 * Drives ProgramDAO against a live connection: storing, finding, editing and deleting programs,
 * filtering by state letters and creator, paging, and moving programs between categories. Program
 * builds the model that these tests and other test classes use, with fixed creation and change
 * times so formatted values can be compared. Assertions filter results to the ids a test created,
 * since the shared tables hold other rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RendaDex.DBUtility;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.Programs
{
    public class ProgramDAOTests
    {
        public static ProgramModel Program(string name, string state, string userId, string categoryId)
        {
            return new ProgramModel { Name = name, State = state, CreateUserId = userId, CategoryId = categoryId, CreateTime = new DateTime(2024, 1, 2, 3, 4, 5), ModifyTime = new DateTime(2024, 1, 3) };
        }

        [Fact]
        public void StoresFindsChangesAndRemovesAProgramWithItsContentAndSends()
        {
            var dao = new ProgramDAO();
            using (var connection = Db.Open())
            {
                string category = Guid.NewGuid().ToString(), name = Guid.NewGuid().ToString();
                new CategoryDAO().Add(new CategoryModel { Id = category, Name = "Shop " + category, Type = "program" }, connection);
                string id = dao.Add(Program(name, "n", "u1", category), connection);

                var found = dao.FindById(id, connection);
                // The category name comes from the category added above and is joined in by
                // FindById.
                Assert.Equal(name + " n u1 Shop " + category + " 2024-01-02 03:04:05", found.Name + " " + found.State + " " + found.CreateUserId + " " + found.CategoryName + " " + found.CreateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                found.Bak0 = "b0";
                Assert.True(dao.Modify(found, connection));
                Assert.True(dao.ModifyProgramName(id, name + "2", connection));
                Assert.True(dao.ModifyProgramRemark(id, "r", connection));
                Assert.True(dao.ModifyProgramLock(id, "pw", connection));
                Assert.Equal("pw", dao.GetProgramLockById(id, connection));
                // FindByName with the new name sees both the Bak0 from Modify and the remark, so
                // the narrower updates leave Bak0 in place.
                Assert.Equal("b0 r", string.Join(" ", dao.FindByName(name + "2", connection).Select(p => p.Bak0 + " " + p.Remark)));
                Assert.Equal(id, dao.FindByCategoryId(category, connection).Single().Id);
                Assert.Contains(dao.FindAllSimple(connection), p => p.Id == id);

                new ProgramContentDAO().Add(id, "<program/>", connection);
                new ProgramSendDAO().Add(new ProgramSendModel { ProgramId = id, DeviceId = name }, connection);
                // Deleting the program also clears its content, its send rows and its lock, as the
                // asserts after it show.
                Assert.True(dao.Delete(id, connection));
                Assert.Null(dao.FindById(id, connection));
                Assert.False(dao.IsExist(connection, id));
                Assert.Equal("", new ProgramContentDAO().Find(id, connection));
                Assert.Equal(0L, Db.Scalar(connection, "select count(*) from program_send where programId=@p0", id));
                Assert.Equal("", dao.GetProgramLockById(id, connection));
                // The send log row is removed directly. The category can be deleted last because
                // it still exists.
                Db.Run(connection, "delete from program_send_log where programId=@p0", id);
                Assert.True(new CategoryDAO().Delete(category, connection));
            }
        }

        [Fact]
        public void FindsByStateLettersAndCreator()
        {
            var dao = new ProgramDAO();
            using (var connection = Db.Open())
            {
                string user = Guid.NewGuid().ToString(), other = Guid.NewGuid().ToString();
                var ids = new[] { dao.Add(Program("n", "n", user, ""), connection), dao.Add(Program("l", "l", user, ""), connection),
                    dao.Add(Program("i", "i", user, ""), connection), dao.Add(Program("o", "n", other, ""), connection) };
                // Projects a result to the sorted names of this test's four programs only.
                Func<IEnumerable<ProgramModel>, string> names = list => string.Join(",", list.Where(p => ids.Contains(p.Id)).Select(p => p.Name).OrderBy(n => n));

                // Each letter of the state string is one state, so nl matches n and l.
                Assert.Equal("l,n", names(dao.FindByStateUserId("nl", user, connection)));
                Assert.Equal("i,l,n", names(dao.FindByStateUserId(null, user, connection)));
                Assert.Equal("n,o", names(dao.FindByStateUserId("n", new List<string> { user, other }, connection)));
                // x matches none of the letters but acts like null, giving all three of the user's
                // programs.
                Assert.Equal("i,l,n", names(dao.FindByStateUserId("x", user, connection)));
                // The list overload treats x the same way; an exact count works because the user
                // is a fresh GUID.
                Assert.Equal(3, dao.FindByStateUserId("x", new List<string> { user }, connection).Count);
                Assert.Equal("i", names(dao.FindByState("i", connection)));
                Assert.Equal("i,l,n,o", names(dao.FindByState(null, connection)));
                foreach (var id in ids) dao.Delete(id, connection);
            }
        }

        [Fact]
        public void PagesInTheOrderAskedAndMovesProgramsBetweenCategories()
        {
            var dao = new ProgramDAO();
            using (var connection = Db.Open())
            {
                string old = Guid.NewGuid().ToString(), moved = Guid.NewGuid().ToString();
                int count = dao.Count(connection);
                // Creation times far ahead put these programs first, newest first.
                var ids = new[] { "a", "b", "c", "d" }.Select((name, i) => { var p = Program(name, "n", "u", old); p.CreateTime = new DateTime(9000 + i, 1, 1); return dao.Add(p, connection); }).ToList();
                // AddForSubServer keeps the id it is given, so IsExist finds it by sub- plus the
                // old category id.
                ids.Add(dao.AddForSubServer(new ProgramModel { Id = "sub-" + old, Name = "e" }, connection));

                Assert.Equal(count + 5, dao.Count(connection));
                Assert.True(dao.IsExist(connection, "sub-" + old));
                // The first argument is a row offset. Newest first, the order is d, c, b, a, so
                // skipping one and taking two gives c,b.
                Assert.Equal("c,b", string.Join(",", dao.PageFind(1, 2, "createTime", "DESC", connection).Select(p => p.Name)));
                // A sort column that is not a plain column name, with an empty direction, still
                // yields a full page of two.
                Assert.Equal(2, dao.PageFind(0, 2, "name; drop table program", "", connection).Count);

                Assert.True(dao.UpdateCategoryId(ids[4], old, connection));
                // The new category comes first and the old one second. The four programs, plus the
                // sub-server one moved in just before, make 5.
                Assert.True(dao.ModifyCategory(moved, old, connection));
                Assert.Equal(5, dao.FindByCategoryId(moved, connection).Count);
                foreach (var id in ids) dao.Delete(id, connection);
            }
        }
    }
}
