/*
 * Checks cacheserver_resourceDAO on the cacheserver_resource link table, which it empties first.
 * Three links are inserted, found from either side, updated by their pair of ids and removed by
 * either id.
 */
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.SystemData
{
    public class cacheserver_resourceDAOTests
    {
        [Fact]
        public void LinksResourcesToCacheServersAndFindsChangesAndRemovesTheLinks()
        {
            var dao = new cacheserver_resourceDAO();
            using (var connection = Db.Open())
            {
                Db.Run(connection, "DELETE FROM cacheserver_resource");
                // The first argument is matched as rsID: the lookup (1, 20) below finds the row
                // with rsID 1 and csID 20.
                Assert.Null(dao.TryGetBycsID_rsID(1, 10, connection));
                foreach (var link in new[] { new[] { 1, 10 }, new[] { 1, 20 }, new[] { 2, 10 } })
                    Assert.Equal(1, dao.Insert(new cacheserver_resource { rsID = link[0], csID = link[1], Status = 0 }, connection));

                Assert.Equal(new long[] { 10, 20 }, dao.Find_rsID(1, connection).Select(l => l.csID).OrderBy(i => i));
                Assert.Equal(new long[] { 1, 2 }, dao.Find_csID(10, connection).Select(l => l.rsID).OrderBy(i => i));
                Assert.Equal(1, dao.Update(new cacheserver_resource { rsID = 1, csID = 20, Status = 2 }, connection));
                // Update is keyed by both ids; rsID 2 has no link to csID 20, so no row changes
                // and 0 comes back.
                Assert.Equal(0, dao.Update(new cacheserver_resource { rsID = 2, csID = 20, Status = 2 }, connection));
                var found = dao.TryGetBycsID_rsID(1, 20, connection);
                Assert.Equal("1 20 2", found.rsID + " " + found.csID + " " + found.Status);

                Assert.Equal(2, dao.Delete_rsID(1, connection));
                // Deleting rsID 1 took (1,10) and (1,20), leaving only (2,10) for csID 10; a
                // repeat finds nothing.
                Assert.Equal(1, dao.Delete_csID(10, connection));
                Assert.Equal(0, dao.Delete_csID(10, connection));
                Assert.Empty(dao.Find_csID(20, connection));
            }
        }
    }
}
