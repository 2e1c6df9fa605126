/*
 * Runs ResourceDAO against the database for resources keyed by a numeric id and also reachable by
 * path. Each test builds its paths under a folder named with a fresh id, so folder counts see only
 * its own two files. The steps run in order, and the delete counts rely on the rows the earlier
 * steps left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.Resources
{
    public class ResourceTests
    {
        /// <summary>
        /// Reads the first eight bytes of a new GUID as an Int64 and clears the sign bit with
        /// long.MaxValue, so the id is never negative.
        /// </summary>
        static long NextId() { return BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0) & long.MaxValue; }

        static ResourceModel Resource(string path)
        {
            return new ResourceModel { Id = NextId(), Name = "a", Path = path, Size = 10, Extension = ".mp4", Category = "video", Hash = "h", ModifyTime = new DateTime(2024, 5, 6, 7, 8, 9), ModifyUser = "ann", Duration = 12.5m, State = 0 };
        }

        [Fact]
        public void ResourceDAOInsertsFindsUpdatesAndDeletesResourcesByIdAndPath()
        {
            var dao = new ResourceDAO();
            string folder = "/Res/" + Rows.Id() + "/";
            var one = Resource(folder + "One.MP4");
            var two = Resource(folder + "sub/two.mp4");
            using (var connection = Db.Open())
            {
                Assert.Equal(1, dao.Insert(one, connection));
                Assert.Equal(1, dao.Insert(two, connection));
                var found = dao.Find(one.Id, connection);
                // Stored paths are lowercased, and Duration 12.5 reads back with three decimals as
                // 12.500.
                Assert.Equal((folder + "one.mp4").ToLower() + " 12.500 " + one.ModifyTime, found.Path + " " + found.Duration + " " + found.ModifyTime);
                // Lookup by path ignores case.
                Assert.Equal(one.Id, dao.Find(folder + "ONE.mp4", connection).Id);
                // The folder query counts the file in the sub folder too, giving 2.
                Assert.Equal(2, dao.FindAllByfolderPath(folder.ToLower(), connection).Count);
                Assert.Equal(2, dao.GetCount(folder.ToLower(), connection));
                Assert.Contains(dao.FindAll(connection), m => m.Id == two.Id);

                one.Name = "b";
                Assert.Equal(1, dao.Update(one, connection));
                two.Size = 20;
                Assert.Equal(2, dao.Update(new List<ResourceModel> { one, two }, connection));
                Assert.Equal("b 20", dao.Find(one.Id, connection).Name + " " + dao.Find(two.Id, connection).Size);

                Assert.Equal(1, dao.UpdateState(one.Id, 3, connection));
                // State can be set by id or by path, the latter matched regardless of case.
                Assert.Equal(1, dao.UpdateState(two.Path.ToUpper(), 4, connection));
                Assert.Equal("3 4", dao.Find(one.Id, connection).State + " " + dao.Find(two.Id, connection).State);

                Assert.Equal(1, dao.Delete(one.Path, connection));
                // One was already deleted by path, so only two counts; after that neither its id
                // nor an empty list deletes anything.
                Assert.Equal(1, dao.Delete(new List<long> { one.Id, two.Id }, connection));
                Assert.Equal(0, dao.Delete(two.Id, connection));
                Assert.Null(dao.Find(two.Id, connection));
                Assert.Equal(0, dao.Delete(new List<long>(), connection));
            }
        }

        [Fact]
        public void ResourceDAORefusesAResourceWithoutId()
        {
            using (var connection = Db.Open())
            {
                // An Id left at its default means no key: Insert throws ArgumentNullException and
                // Update ArgumentException.
                Assert.Throws<ArgumentNullException>(() => new ResourceDAO().Insert(new ResourceModel { Path = "x" }, connection));
                Assert.Throws<ArgumentException>(() => new ResourceDAO().Update(new ResourceModel { Path = "x" }, connection));
            }
        }
    }
}
