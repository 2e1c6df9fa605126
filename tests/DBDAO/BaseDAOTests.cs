using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using RendaDex.DBUtility;
using RendaDex.Media.DBDAO;
using Xunit;

namespace RendaDex.Tests.DBDAO
{
    public class BaseDAOTests
    {
        /// <summary>Opens BaseDAO's protected members to the tests.</summary>
        class DAO : BaseDAO
        {
            public T Object<T>(DbDataReader reader) where T : new() { return FillObject<T>(reader); }
            public T Get<T>(DbDataReader reader, int ordinal) { return GetField<T>(reader, ordinal); }
            public string Prepare(string sql) { return PrepareSql(sql); }
            public string Prepare(StringBuilder sql) { return PrepareSql(sql); }
        }

        public class Model
        {
            public string Id { get; set; }
            public int count { get; set; } = -1;
            public DateTime Made { get; set; }
        }

        static DbConnection OpenWithRows()
        {
            var connection = Db.Open();
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, "DROP TABLE IF EXISTS basedao_rows;" +
                "CREATE TABLE basedao_rows (Id VARCHAR(64) PRIMARY KEY, Count INT, Made DATETIME, Total BIGINT, Price DECIMAL(6,2), Ratio DOUBLE, Enabled TINYINT(1), Data VARBINARY(8), Note VARCHAR(20));" +
                "INSERT INTO basedao_rows VALUES ('a', 5, '2020-01-02 03:04:05', 12345678901, 9.75, 0.5, 1, x'0102', NULL), ('b', 6, '2021-01-01', NULL, NULL, NULL, 0, NULL, 'n')");
            return connection;
        }

        [Fact]
        public void FillCollectionMapsColumnsWhateverTheCaseAndFillObjectOnlyTheSameCaseOfTheFirstRow()
        {
            var dao = new DAO();
            using (var connection = OpenWithRows())
            {
                var all = dao.FillCollection<Model>(connection, CommandType.Text, "SELECT Id, Count, Made FROM basedao_rows ORDER BY Id");
                Assert.Equal(new[] { "a 5 2020-01-02 03:04:05", "b 6 2021-01-01 00:00:00" }, all.Select(m => m.Id + " " + m.count + " " + m.Made.ToString("yyyy-MM-dd HH:mm:ss")));

                using (var reader = DbHelper.ExecuteReader(connection, CommandType.Text, "SELECT Id, Count FROM basedao_rows ORDER BY Id"))
                {
                    var first = dao.Object<Model>(reader);
                    Assert.Equal("a -1", first.Id + " " + first.count);
                }
            }
        }

        [Fact]
        public void GetFieldReadsEachKindOfColumnAndNullAsTheDefault()
        {
            var dao = new DAO();
            using (var connection = OpenWithRows())
            using (var reader = DbHelper.ExecuteReader(connection, CommandType.Text, "SELECT Id, Count, Made, Total, Price, Ratio, Enabled, Data, Note FROM basedao_rows ORDER BY Id"))
            {
                reader.Read();
                Assert.Equal("a", dao.Get<string>(reader, 0));
                Assert.Equal(5, dao.Get<int>(reader, 1));
                Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), dao.Get<DateTime>(reader, 2));
                Assert.Equal(12345678901L, dao.Get<long>(reader, 3));
                Assert.Equal(9.75m, dao.Get<decimal>(reader, 4));
                Assert.Equal(0.5, dao.Get<double>(reader, 5));
                Assert.True(dao.Get<bool>(reader, 6));
                Assert.Equal(new byte[] { 1, 2 }, dao.Get<byte[]>(reader, 7));
                Assert.Null(dao.Get<string>(reader, 8));
                reader.Read();
                Assert.Equal(0L, dao.Get<long>(reader, 3));
                Assert.Null(dao.Get<byte[]>(reader, 7));
            }
        }

        [Fact]
        public void FieldCallsReadOneFieldAndUpdateFieldWritesOne()
        {
            var dao = new DAO();
            using (var connection = OpenWithRows())
            {
                Assert.Equal(5, dao.FieldInt32("basedao_rows", "Count", "Id", "a", connection, -1));
                Assert.Equal(12345678901L, dao.FieldInt64("basedao_rows", "Total", "Id", "a", connection, -1));
                Assert.True(dao.FieldBool("basedao_rows", "Enabled", "Id", "a", connection));
                Assert.Equal(new DateTime(2021, 1, 1), dao.TryFieldDateTime("basedao_rows", "Made", "Id", "b", connection, DateTime.MinValue));
                Assert.Equal("none", dao.FieldString("basedao_rows", "Note", "Id", "missing", connection, "none"));

                Assert.True(dao.UpdateField("basedao_rows", "Id", "b", "Note", "changed", connection));
                Assert.True(dao.UpdateField("basedao_rows", "Id", "b", "Count", 60, connection));
                Assert.True(dao.UpdateField("basedao_rows", "Id", "b", "Made", new DateTime(2022, 2, 2), connection));
                Assert.False(dao.UpdateField("basedao_rows", "Id", "missing", "Count", 1, connection));
                Assert.Equal("changed 60 2022-02-02", dao.FieldString("basedao_rows", "Note", "Id", "b", connection, null) + " " +
                    dao.FieldInt32("basedao_rows", "Count", "Id", "b", connection, -1) + " " + dao.TryFieldDateTime("basedao_rows", "Made", "Id", "b", connection, DateTime.MinValue).ToString("yyyy-MM-dd"));
            }
        }

        [Fact]
        public void PrepareSqlTurnsMarksIntoTheProvidersOnes()
        {
            var dao = new DAO();
            const string sql = "SELECT [name] FROM {player} WHERE id = @id";

            Assert.Equal("SELECT `name` FROM `player` WHERE id = ?id", dao.Prepare(sql));
            Assert.Equal("SELECT `name` FROM `player` WHERE id = ?id", dao.Prepare(new StringBuilder(sql)));
        }

        [Fact]
        public void MakeInParametersMakesOneParameterForEachPropertyOfEachModel()
        {
            var models = new List<object> { new Model { Id = "a", count = 1 }, new Model { Id = "b", count = 2 } };

            var parameters = new DAO().MakeInParameters(models);

            Assert.Equal(new[] { "?Id_0 String a", "?count_0 Int32 1", "?Made_0 DateTime", "?Id_1 String b", "?count_1 Int32 2", "?Made_1 DateTime" },
                parameters.Select(p => (p.ParameterName + " " + p.DbType + " " + (p.DbType == DbType.DateTime ? "" : p.Value)).Trim()));
        }
    }
}
