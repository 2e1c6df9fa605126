/*
 * Runs RssDAO and DatasourceDAO against the database. RSS sources are keyed by a unique name, so
 * each test uses a fresh name or type from Rows.Id and filters on it to ignore rows from other
 * tests. The data-source test builds its where clause and paging from DbHelper parameters and
 * checks counts, pages and sorting over its own three rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using RendaDex.DBUtility;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using RendaDex.Media.Model.SecondaryDB;
using Xunit;

namespace RendaDex.Tests.DBDAO.Resources
{
    public class RssDatasourceTests
    {
        [Fact]
        public void RssDAOAddsFindsUpdatesAndDeletesSourcesByUniqueName()
        {
            var dao = new RssDAO();
            string name = Rows.Id();
            var when = new DateTime(2024, 1, 2, 3, 4, 5);
            using (var connection = Db.Open())
            {
                // Before adding, the name is unknown: the lookup and the update both return false.
                Assert.False(dao.selectByRssName(name, connection));
                Assert.False(dao.UpdateRssValue(new RssModel { RssName = name, RssValue = "x" }, connection));
                Assert.True(dao.Add(new RssModel { RssName = name, RssValue = "http://127.0.0.1/a", UpdateTime = when }, connection));
                // A second add under the same name is refused, so the first value stays.
                Assert.False(dao.Add(new RssModel { RssName = name, RssValue = "http://127.0.0.1/b", UpdateTime = when }, connection));
                Assert.True(dao.selectByRssName(name, connection));
                var found = dao.LoadAll(connection).Single(m => m.RssName == name);
                Assert.Equal("http://127.0.0.1/a " + when, found.RssValue + " " + found.UpdateTime);
                // RssID is generated by the database, so it is only checked to be positive.
                Assert.True(found.RssID > 0);

                Assert.True(dao.UpdateRssValue(new RssModel { RssName = name, RssValue = "http://127.0.0.1/c", UpdateTime = when }, connection));
                Assert.Equal("http://127.0.0.1/c", dao.FindByName(name, connection));
                Assert.True(dao.Delete(name, connection));
                Assert.False(dao.Delete(name, connection));
                // A missing name gives an empty string rather than null.
                Assert.Equal("", dao.FindByName(name, connection));
            }
        }

        [Fact]
        public void DatasourceDAOAddsListsPagesModifiesAndDeletesDataSources()
        {
            var dao = new DatasourceDAO();
            string type = Rows.Id();
            // Three sources b, a, c share one fresh type so every count and page below can filter
            // on it.
            var ids = new[] { "b", "a", "c" }.Select(n => new DatasourceModel { Id = Rows.Id(), Name = n, Src = "http://127.0.0.1/" + n, Remarks = "r", Type = type, Status = "on", Time = "2024-01-02" }).ToList();
            using (var connection = Db.Open())
            {
                // Add reports success as the string 1.
                Assert.True(ids.All(m => dao.Add(m, connection) == "1"));
                Assert.Equal("a http://127.0.0.1/a on 2024-01-02", new[] { dao.FindById(ids[1].Id, connection) }.Select(m => string.Join(" ", m.Name, m.Src, m.Status, m.Time)).Single());
                Assert.Equal(3, dao.List(connection).Count(m => m.Type == type));
                // Builds a new parameter list on each call, so every query gets its own parameter
                // objects.
                Func<List<DbParameter>> typed = () => new List<DbParameter> { DbHelper.MakeInParameter("@type", DbType.String, 0, type) };
                Assert.Equal(3, dao.GetCount(connection, "type=@type", typed().ToArray()));

                var page = typed();
                page.Add(DbHelper.MakeInParameter("@start", DbType.Int32, 0, 1));
                page.Add(DbHelper.MakeInParameter("@limit", DbType.Int32, 0, 2));
                // Sorted by name ascending the rows are a, b, c; start 1 and limit 2 skip a and
                // return b and c.
                Assert.Equal(new[] { "b", "c" }, dao.GetPage(1, 2, "name", "ASC", "type=@type", page.ToArray(), connection).Select(m => m.Name));
                // Start and limit of 0 return all rows, and the direction is accepted with spaces
                // and mixed case, giving c, b, a.
                Assert.Equal(new[] { "c", "b", "a" }, dao.GetPage(0, 0, "name", " Desc ", "type=@type", typed().ToArray(), connection).Select(m => m.Name));
                // A sort field that is not a plain column name still yields all three rows.
                Assert.Equal(3, dao.GetPage(0, 0, "name;drop table ad", "desc", "type=@type", typed().ToArray(), connection).Count);

                ids[0].Status = "off";
                Assert.True(dao.Modify(ids[0], connection));
                Assert.Equal("off", dao.FindById(ids[0].Id, connection).Status);
                Assert.True(dao.Delete(ids[0].Id, connection));
                Assert.False(dao.Delete(ids[0].Id, connection));
                Assert.Null(dao.FindById(ids[0].Id, connection));
                // Deleting the list counts as success with only two of the three ids still
                // present, after which none of the type remain.
                Assert.True(dao.Delete(ids.Select(m => m.Id).ToList(), connection));
                Assert.Equal(0, dao.GetCount(connection, "type=@type", typed().ToArray()));
            }
        }
    }
}
