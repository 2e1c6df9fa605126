/*
 * Runs the maintenance actions of DatabaseDAO on real tables: finding the data directory, listing
 * tables, checking, repairing and optimizing. Each action is tried in every mode listed in
 * Variable. Results name each table as database.table. A missing table, including one with a
 * backtick in its name, is reported without stopping the other tables in the same call.
 */
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.CommonLibrary;
using RendaDex.Media.DBDAO;
using Xunit;

namespace RendaDex.Tests.DBDAO.SystemData
{
    public class DatabaseDAOTests
    {
        static readonly string[] Tables = { "sysconfig", "area", "weather", "currentweather", "cache_server", "cacheserver_resource", "logs_day", "logs_hour" };

        [Fact]
        public void ChecksRepairsAndOptimizesTheTablesOfTheDatabaseInEachMode()
        {
            var dao = new DatabaseDAO();
            using (var connection = Db.Open())
            {
                Assert.NotEqual("", dao.GetBaseDir(connection));
                // xUnit's Subset takes the superset first, so every table in Tables must appear
                // among the database's tables.
                Assert.Subset(new HashSet<string>(dao.GetAllTable(connection, connection.Database)), new HashSet<string>(Tables));
                string tables = string.Join(",", Tables);
                var names = Tables.Select(t => connection.Database + "." + t);
                // CheckTable returns only tables with problems, so healthy tables give an empty
                // list in every check mode.
                foreach (string pattern in Variable.patternArr)
                    Assert.Empty(dao.CheckTable(connection, tables, pattern));
                foreach (string pattern in Variable.repairPatternArr)
                {
                    var repaired = dao.RepairTable(connection, tables, pattern);
                    // Repair returns one result per table, in input order, each qualified with the
                    // database name.
                    Assert.Equal(names, repaired.Select(t => t.TableName));
                    // When a result is false, its Status text is shown as the failure message.
                    Assert.All(repaired, t => Assert.True(t.OperationResult, t.Status));
                }
                var optimized = dao.OptimizeTable(connection, tables);
                Assert.Equal(names, optimized.Select(t => t.TableName));
                Assert.All(optimized, t => Assert.True(t.OperationResult, t.Status));
                Assert.True(dao.OptimizeTable(connection, "player").Single().OperationResult);
            }
        }

        [Fact]
        public void ReportsMissingTablesAndQuotesTheirNames()
        {
            var dao = new DatabaseDAO();
            using (var connection = Db.Open())
            {
                string missing = connection.Database + ".no`such";
                // The space after the comma is accepted. The missing table may be reported more
                // than once, so the names are made distinct before comparing.
                Assert.Equal(new[] { missing }, dao.CheckTable(connection, "sysconfig, no`such", "QUICK;").Distinct());
                var repaired = dao.RepairTable(connection, "sysconfig,no`such");
                // In one repair call, sysconfig succeeds while the missing table fails. The
                // backtick in its name is kept in the reported qualified name.
                Assert.Equal(new[] { "True", "False" }, repaired.Select(t => t.OperationResult.ToString()));
                Assert.Equal(missing, repaired[1].TableName);
            }
        }
    }
}
