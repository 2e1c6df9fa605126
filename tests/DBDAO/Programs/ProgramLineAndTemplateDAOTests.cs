/*
 * Tests ProgramLineDAO and ProgramTemplateDAO on a live connection. A line is stored for a fresh
 * program id, read back by program and by id, edited through its data and its program name, and
 * then deleted. Templates are built with ProgramDAOTests.Program, read with their category name,
 * filtered by state and paged, then removed.
 */
using System;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.Programs
{
    public class ProgramLineAndTemplateDAOTests
    {
        [Fact]
        public void StoresFindsChangesAndRemovesAProgramLine()
        {
            var dao = new ProgramLineDAO();
            using (var connection = Db.Open())
            {
                string program = Guid.NewGuid().ToString();
                // The returned id is the line's ID, which is checked against FindByProgramId
                // below.
                string id = dao.Add(new ProgramLineModel { ProgramId = program, ProgramName = "news", BeginTime = new DateTime(2024, 5, 1, 8, 0, 0), EndTime = new DateTime(2024, 5, 31), Weeks = "1,2", DeviceIds = "d1" }, connection);

                var line = dao.FindByProgramId(program, connection);
                Assert.Equal(id + " news 2024-05-01 08:00 1,2 d1", line.ID + " " + line.ProgramName + " " + line.BeginTime.ToString("yyyy-MM-dd HH:mm") + " " + line.Weeks + " " + line.DeviceIds);
                line.Weeks = "7";
                line.PlayerIds = "p1,p2";
                // ModifyProgramData saves Weeks and PlayerIds. ModifyProgramName is keyed by the
                // program id, not the line id, and FindById shows both changes.
                Assert.True(dao.ModifyProgramData(line, connection));
                Assert.True(dao.ModifyProgramName(program, "sport", connection));
                line = dao.FindById(id, connection);
                Assert.Equal("sport 7 p1,p2", line.ProgramName + " " + line.Weeks + " " + line.PlayerIds);
                Assert.Contains(dao.FindAll(connection), l => l.ID == id);

                Assert.True(dao.Delete(line, connection));
                Assert.Null(dao.FindById(id, connection));
                // Delete takes the model and returns false once the row is gone.
                Assert.False(dao.Delete(line, connection));
            }
        }

        [Fact]
        public void StoresFindsPagesAndRemovesTemplatesWithTheirCategoryName()
        {
            var dao = new ProgramTemplateDAO();
            using (var connection = Db.Open())
            {
                int count = dao.Count(connection);
                string category = Guid.NewGuid().ToString();
                new CategoryDAO().Add(new CategoryModel { Id = category, Name = "Menus", Type = "template" }, connection);
                // Creation times far ahead put these templates first, newest first.
                var ids = new[] { "a l gone", "b n " + category, "c i " + category }.Select(fields => fields.Split(' '))
                    .Select((f, i) => { var t = ProgramDAOTests.Program(f[0], f[1], "u", f[2]); t.CreateTime = new DateTime(9000 + i, 1, 1); return dao.AddTemplate(t, connection); }).ToList();
                // Each string splits into name, state and category id. gone names no category,
                // while the other two use Menus; id is the template in Menus with state n.
                string id = ids[1];

                var found = dao.FindTemplateById(id, connection);
                Assert.Equal("b n Menus", found.Name + " " + found.State + " " + found.CategoryName);
                Assert.Contains(dao.FindTemplateByName("b", connection), t => t.Id == id);
                // nl matches state n or l, giving a and b; c has state i.
                Assert.Equal("a,b", string.Join(",", dao.FindTemplateByState("nl", connection).Where(t => ids.Contains(t.Id)).Select(t => t.Name).OrderBy(n => n)));
                Assert.Equal("c", dao.FindByState("i", connection).Single(t => ids.Contains(t.Id)).Name);
                Assert.Equal(count + 3, dao.Count(connection));
                // Newest first, the order is c, b, a. An offset of 1 with two rows gives b,a, and
                // the padded lower-case direction is accepted.
                Assert.Equal("b,a", string.Join(",", dao.PageFind(1, 2, "createTime", " desc ", connection).Select(t => t.Name)));

                Assert.True(dao.DeleteTemplate(id, connection));
                Assert.Null(dao.FindTemplateById(id, connection));
                Assert.False(dao.DeleteTemplate(id, connection));
                dao.DeleteTemplate(ids[0], connection);
                dao.DeleteTemplate(ids[2], connection);
                new CategoryDAO().Delete(category, connection);
            }
        }
    }
}
