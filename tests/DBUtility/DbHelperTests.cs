using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using RendaDex.DBUtility;
using Xunit;

namespace RendaDex.Tests.DBUtility
{
    public class DbHelperTests
    {
        public class Row
        {
            public int Id { get; set; }
            public string Name { get; set; } = "unset";
            public int? Score { get; set; }
        }

        static DbConnection OpenWithTable(string table)
        {
            var connection = Db.Open();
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
                Assert.Equal(1, DbHelper.ExecuteNonQuery(CommandType.Text, insert,
                    DbHelper.MakeInParameter("@id", DbType.Int32, 4, 2), DbHelper.MakeInParameter("@name", DbType.String, 20, null), DbHelper.MakeInParameter("@score", DbType.Int64, 8, null)));

                Assert.Equal(2L, DbHelper.ExecuteScalar(connection, CommandType.Text, "SELECT COUNT(*) FROM helper_rows"));
                var rows = new List<Row>();
                using (var reader = DbHelper.ExecuteReader(connection, CommandType.Text, "SELECT ID, Name, SCORE FROM helper_rows ORDER BY id"))
                    while (reader.Read())
                        rows.Add(DbHelper.MappingModel<Row>(reader));
                Assert.Equal(new[] { "1 one 10", "2 unset " }, rows.ConvertAll(r => r.Id + " " + r.Name + " " + r.Score));
                var table = DbHelper.ExecuteDataset(connection, CommandType.Text, "SELECT name FROM helper_rows WHERE id = ?id", DbHelper.MakeInParameter("@id", DbType.Int32, 4, 1)).Tables[0];
                Assert.Equal("one", table.Rows[0]["name"]);
            }
        }

        [Fact]
        public void AStoredProcedureFillsNamedTablesAndGivesBackItsOutParameter()
        {
            using (var connection = Db.Open())
            {
                DbHelper.ExecuteNonQuery(connection, CommandType.Text, "DROP PROCEDURE IF EXISTS helper_proc; CREATE PROCEDURE helper_proc(IN n INT, OUT doubled INT) BEGIN SET doubled = n * 2; SELECT n AS value; END");
                var parameters = new[] { DbHelper.MakeInParameter("?n", DbType.Int32, 4, 21), DbHelper.MakeOutParameter("?doubled", DbType.Int32, 4) };
                var dataSet = new DataSet();

                DbHelper.FillDataset(connection, CommandType.StoredProcedure, "helper_proc", dataSet, new[] { "result" }, parameters);

                Assert.Equal(21, System.Convert.ToInt32(dataSet.Tables["result"].Rows[0]["value"]));
                Assert.Equal(42, System.Convert.ToInt32(parameters[1].Value));
            }
        }

        [Fact]
        public void ABulkInsertLandsInBatchesOrNotAtAll()
        {
            using (var connection = OpenWithTable("helper_bulk"))
            {
                var data = new DataTable("helper_bulk");
                data.Columns.Add("id", typeof(int));
                data.Columns.Add("name", typeof(string));
                for (int i = 0; i < 1001; i++) data.Rows.Add(i, "n" + i);

                Assert.True(DbHelper.InsertBulk(connection, data, 500));
                Assert.Equal(1001L, DbHelper.ExecuteScalar(connection, CommandType.Text, "SELECT COUNT(*) FROM helper_bulk"));

                data.Rows.Clear();
                for (int i = 2000; i < 2600; i++) data.Rows.Add(i, "new");
                data.Rows.Add(0, "taken id");
                Assert.False(DbHelper.InsertBulk(connection, data, 500));
                Assert.Equal(0L, DbHelper.ExecuteScalar(connection, CommandType.Text, "SELECT COUNT(*) FROM helper_bulk WHERE id >= 2000"));
            }
        }

        [Fact]
        public void ABatchRunsInOneGoAndOnlyTheForcedOneAcceptsAStatementChangingNoRow()
        {
            using (var connection = OpenWithTable("helper_batch"))
            {
                var sqls = new List<string> { "INSERT INTO helper_batch (id) VALUES (@id)", "UPDATE helper_batch SET name = 'x' WHERE id = @other" };
                var parameters = new List<DbParameter[]> { new[] { DbHelper.MakeInParameter("@id", DbType.Int32, 4, 1) }, new[] { DbHelper.MakeInParameter("@other", DbType.Int32, 4, 99) } };

                Assert.False(DbHelper.ExecuteNoneQueryBat(connection, sqls, parameters));
                Assert.Equal(0L, DbHelper.ExecuteScalar(connection, CommandType.Text, "SELECT COUNT(*) FROM helper_batch"));
                Assert.True(DbHelper.ExecuteNoneQueryBatForce(connection, sqls, parameters));
                Assert.Equal(1L, DbHelper.ExecuteScalar(connection, CommandType.Text, "SELECT COUNT(*) FROM helper_batch"));
            }
        }

        [Fact]
        public void ExistTableTellsATableThatExistsFromOneThatDoesNot()
        {
            using (var connection = OpenWithTable("helper_exists"))
            {
                Assert.True(DbHelper.ExistTable(connection, "helper_exists"));
                Assert.False(DbHelper.ExistTable(connection, "helper_missing"));
            }
        }
    }
}
