/*
 * Checks DbHelper's parameterised execution and row mapping on a scratch table. It covers
 * ExecuteNonQuery with and without an explicit connection, ExecuteScalar, ExecuteReader, and
 * MappingModel, which fills a model from the reader's current row.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using RendaDex.DBUtility;
using Xunit;

namespace RendaDex.Tests.DBUtility
{
    public class DbHelperTests
    {
        /// <summary>
        /// The defaults make unmapped values visible: Name keeps "unset" when its column is NULL,
        /// and Score is nullable so it can take a NULL BIGINT.
        /// </summary>
        public class Row
        {
            public int Id { get; set; }
            public string Name { get; set; } = "unset";
            public int? Score { get; set; }
        }

        static DbConnection OpenWithTable(string table)
        {
            var connection = Db.Open();
            // Dropping and creating the table in one command means every run starts with an empty
            // table of a known shape.
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, string.Format("DROP TABLE IF EXISTS {0}; CREATE TABLE {0} (id INT PRIMARY KEY, name VARCHAR(20), score BIGINT)", table));
            return connection;
        }

        [Fact]
        public void StatementsWithParametersChangeRowsAndQueriesComeBack()
        {
            using (var connection = OpenWithTable("helper_rows"))
            {
                var insert = "INSERT INTO helper_rows (id, name, score) VALUES (@id, @name, @score)";
                Assert.Equal(1, DbHelper.ExecuteNonQuery(connection, CommandType.Text, insert,
                    DbHelper.MakeInParameter("@id", DbType.Int32, 4, 1), DbHelper.MakeInParameter("@name", DbType.String, 20, "one"), DbHelper.MakeInParameter("@score", DbType.Int64, 8, 10L)));
                // This overload takes no connection, yet the count of 2 below, read through the
                // test's connection, shows its row reached the same table.
                Assert.Equal(1, DbHelper.ExecuteNonQuery(CommandType.Text, insert,
                    DbHelper.MakeInParameter("@id", DbType.Int32, 4, 2), DbHelper.MakeInParameter("@name", DbType.String, 20, null), DbHelper.MakeInParameter("@score", DbType.Int64, 8, null)));

                // COUNT(*) comes back as a long, hence 2L.
                Assert.Equal(2L, DbHelper.ExecuteScalar(connection, CommandType.Text, "SELECT COUNT(*) FROM helper_rows"));
                var rows = new List<Row>();
                // The column names are in mixed case, so MappingModel has to match them to the
                // properties regardless of case.
                using (var reader = DbHelper.ExecuteReader(connection, CommandType.Text, "SELECT ID, Name, SCORE FROM helper_rows ORDER BY id"))
                    while (reader.Read())
                        rows.Add(DbHelper.MappingModel<Row>(reader));
                // Row 2 shows that NULL leaves a property at its default: Name stays "unset" and
                // Score stays null, which prints as nothing.
                Assert.Equal(new[] { "1 one 10", "2 unset " }, rows.ConvertAll(r => r.Id + " " + r.Name + " " + r.Score));
            }
        }
    }
}
