/*
 * Checks PlayerVariationDAO.FindWarn, which reports devices whose state rows, written through
 * PlayerDAO.SetState, exceed a given count within a window ending at a given moment. One player
 * gets four matching state writes plus one different one; another gets three. With a count of 3,
 * only the first is expected back, with its name and the number 4. The query also runs under
 * ONLY_FULL_GROUP_BY, and the rows are removed at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.Players
{
    public class PlayerVariationDAOTests
    {
        [Fact]
        public void FindWarnNamesDevicesOfflineMoreThanCountTimesInTheLastMinutes()
        {
            var players = new PlayerDAO();
            var dao = new PlayerVariationDAO();
            using (var connection = Db.Open())
            {
                var often = new PlayerModel { Name = "often", DeviceId = Rows.Unique("dev-") };
                var seldom = new PlayerModel { Name = "seldom", DeviceId = Rows.Unique("dev-") };
                players.Add(often, connection);
                players.Add(seldom, connection);
                for (int i = 0; i < 3; i++)
                {
                    players.SetState(often.DeviceId + "$0$-1$x", connection);
                    players.SetState(seldom.DeviceId + "$0$-1$x", connection);
                }
                players.SetState(often.DeviceId + "$0$-1$x", connection);
                players.SetState(often.DeviceId + "$1$1$x", connection);

                // As on MySQL, whose default SQL mode holds ONLY_FULL_GROUP_BY.
                Db.Run(connection, "SET SESSION sql_mode = 'ONLY_FULL_GROUP_BY'");
                // The finally block restores the session mode even when the assert fails, so later
                // statements on this connection run in the default mode.
                try
                {
                    var warned = dao.FindWarn(10, 3, DateTime.Now.AddMinutes(1), connection).Where(t => t.Item1 == often.DeviceId || t.Item1 == seldom.DeviceId);
                    Assert.Equal(new[] { Tuple.Create(often.DeviceId, "often", 4) }, warned);
                }
                finally
                {
                    Db.Run(connection, "SET SESSION sql_mode = DEFAULT");
                }
                // With the window ending twenty minutes ago, the rows written just now fall after
                // it and none are counted.
                Assert.Empty(dao.FindWarn(10, 3, DateTime.Now.AddMinutes(-20), connection).Where(t => t.Item1 == often.DeviceId));
                Assert.Empty(dao.Find(often.DeviceId, DateTime.Today, DateTime.Now.AddMinutes(1), connection));

                foreach (var player in new[] { often, seldom })
                {
                    Db.Scalar(connection, "DELETE FROM player_variation WHERE deviceId = @p0", player.DeviceId);
                    new PlayerAttributeDAO().DeleteByPlayerId(player.Id, connection);
                    players.DeleteByID(player.Id, connection);
                }
            }
        }
    }
}
