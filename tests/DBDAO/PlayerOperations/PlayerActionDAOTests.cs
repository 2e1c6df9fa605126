/*
 * Runs PlayerActionDAO against a live database: one action is added, found, changed and deleted,
 * and FindAll is paged with a sort column and direction supplied by the caller. Only column names
 * the DAO recognises change the order; other sort text must still return the rows.
 */
using System;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.PlayerOperations
{
    public class PlayerActionDAOTests
    {
        readonly PlayerActionDAO dao = new PlayerActionDAO();

        /// <summary>
        /// ActionTime is a string, so sorting compares text: "a" before "b" before "c".
        /// </summary>
        static PlayerActionModel Action(string id, string time)
        {
            return new PlayerActionModel { Id = id, ResponderId = "r", Action = "touch", DeviceId = "d", ActionType = "t", ActionTime = time,
                Content = "c", Target = "x", LocationX = "1", LocationY = "2", Ip = "10.0.0.1", CreateTime = new DateTime(2021, 3, 4, 5, 6, 7) };
        }

        [Fact]
        public void ActionsAreAddedFoundChangedAndDeleted()
        {
            string id = Rows.NewTag();
            using (var connection = Db.Open())
            {
                // Add is expected to return the id that was set on the model.
                Assert.Equal(id, dao.Add(Action(id, "t1"), connection));
                var found = dao.FindById(id, connection);
                Assert.Equal("touch 10.0.0.1 2021-03-04 05:06:07", found.Action + " " + found.Ip + " " + found.CreateTime.ToString("yyyy-MM-dd HH:mm:ss"));

                found.Content = "changed";
                Assert.True(dao.Modify(found, connection));
                Assert.Equal("changed", dao.FindById(id, connection).Content);

                Assert.True(dao.Delete(id, connection));
                Assert.Null(dao.FindById(id, connection));
                Assert.False(dao.Delete(id, connection));
                // Once the row is gone, both Delete and Modify return false.
                Assert.False(dao.Modify(found, connection));
            }
        }

        [Theory]
        [InlineData("actiontime", "DESC", "c b")]
        [InlineData("ActionTime", "up", "a b")]
        [InlineData("ActionTime; drop table player_action", "desc", "")]
        public void FindAllSortsOnlyByItsColumnsAndPages(string sort, string direction, string expected)
        {
            using (var connection = Db.Open())
            {
                // Emptying the table makes the three rows added here the only ones paged.
                Db.Run(connection, "DELETE FROM player_action");
                foreach (var time in new[] { "b", "a", "c" })
                    dao.Add(Action(Rows.NewTag(), time), connection);
                var page = dao.FindAll(0, 2, sort, direction, connection);
                Assert.Equal(2, page.Count);
                if (expected != "")
                    Assert.Equal(expected, string.Join(" ", page.Select(a => a.ActionTime)));
                // Whatever the sort, all three rows are returned and the table is still in place.
                Assert.Equal(3, dao.FindAll(0, 10, sort, direction, connection).Count);
            }
        }
    }
}
