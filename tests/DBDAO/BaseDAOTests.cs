/*
 * Tests how BaseDAO maps rows to objects, how its single-field readers fall back to a default, how
 * it types parameters and how it rewrites SQL marks, using the connection that Db.Open gives. A
 * nested subclass makes the protected FillObject and PrepareSql public so the tests can call them,
 * while FillCollection, the Field readers and MakeInParameters are called directly. Each database
 * test rebuilds basedao_rows through OpenWithRows, so it sees only the two rows inserted there and
 * any it adds itself.
 */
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
            public string Prepare(string sql) { return PrepareSql(sql); }
            public string Prepare(StringBuilder sql) { return PrepareSql(sql); }
        }

        public class Model
        {
            public string Id { get; set; }
            /// <summary>
            /// Starts at -1 so a test can tell a property left unset from one the mapper filled.
            /// Its lower case differs from the table's Count column, and the tests rely on that
            /// difference.
            /// </summary>
            public int count { get; set; } = -1;
            public DateTime Made { get; set; }
        }

        public class Blob
        {
            public byte[] Data { get; set; }
        }

        /// <summary>
        /// Drops and rebuilds basedao_rows on every call, so each test begins with only row a (5,
        /// 2020-01-02 03:04:05) and row b (6, 2021-01-01), whatever another test has left.
        /// </summary>
        static DbConnection OpenWithRows()
        {
            var connection = Db.Open();
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, "DROP TABLE IF EXISTS basedao_rows;" +
                "CREATE TABLE basedao_rows (Id VARCHAR(64) PRIMARY KEY, Count INT, Made DATETIME);" +
                "INSERT INTO basedao_rows VALUES ('a', 5, '2020-01-02 03:04:05'), ('b', 6, '2021-01-01')");
            return connection;
        }

        [Fact]
        public void FillCollectionMapsColumnsWhateverTheCaseAndFillObjectOnlyTheSameCaseOfTheFirstRow()
        {
            var dao = new DAO();
            using (var connection = OpenWithRows())
            {
                var all = dao.FillCollection<Model>(connection, CommandType.Text, "SELECT Id, Count, Made FROM basedao_rows ORDER BY Id");
                // count is filled from the Count column even though the case differs, and b's
                // date-only Made value reads back as midnight.
                Assert.Equal(new[] { "a 5 2020-01-02 03:04:05", "b 6 2021-01-01 00:00:00" }, all.Select(m => m.Id + " " + m.count + " " + m.Made.ToString("yyyy-MM-dd HH:mm:ss")));

                using (var reader = DbHelper.ExecuteReader(connection, CommandType.Text, "SELECT Id, Count FROM basedao_rows ORDER BY Id"))
                {
                    var first = dao.Object<Model>(reader);
                    // FillObject maps only the first row, a. It leaves count at -1 because the
                    // column Count is not named in the same case as the property.
                    Assert.Equal("a -1", first.Id + " " + first.count);
                }
            }
        }

        [Fact]
        public void FieldReadersKeepTheDefaultForNoRowOrANullColumnAndByteArraysAreBoundAsBinary()
        {
            var dao = new DAO();
            var fallback = new DateTime(2000, 1, 1);
            using (var connection = OpenWithRows())
            {
                // Row n holds NULL in both Count and Made, which gives the null-column case next
                // to a, which has values, and x, which has no row.
                Db.Run(connection, "INSERT INTO basedao_rows VALUES ('n', NULL, NULL)");
                // Traced: a gives 5, while x finds no row and n finds a NULL, so both give the
                // default -1.
                Assert.Equal("5 -1 -1", dao.FieldInt32("basedao_rows", "Count", "Id", "a", connection, -1) + " " + dao.FieldInt32("basedao_rows", "Count", "Id", "x", connection, -1) + " " + dao.FieldInt32("basedao_rows", "Count", "Id", "n", connection, -1));
                Assert.Equal("6 -1 -1", dao.FieldInt64("basedao_rows", "Count", "Id", "b", connection, -1) + " " + dao.FieldInt64("basedao_rows", "Count", "Id", "x", connection, -1) + " " + dao.FieldInt64("basedao_rows", "Count", "Id", "n", connection, -1));
                Assert.Equal(new[] { new DateTime(2021, 1, 1), fallback, fallback }, new[] { "b", "x", "n" }.Select(id => dao.TryFieldDateTime("basedao_rows", "Made", "Id", id, connection, fallback)));
            }
            // The byte[] property of a Blob becomes one parameter typed Binary. This check needs
            // no connection.
            Assert.Equal(DbType.Binary, dao.MakeInParameters(new List<object> { new Blob { Data = new byte[] { 1 } } }).Single().DbType);
        }

        [Fact]
        public void PrepareSqlTurnsMarksIntoTheProvidersOnes()
        {
            var dao = new DAO();
            const string sql = "SELECT [name] FROM {player} WHERE id = @id";

            // Square brackets and braces both become backtick quotes, and the @ prefix becomes ?.
            Assert.Equal("SELECT `name` FROM `player` WHERE id = ?id", dao.Prepare(sql));
            // The StringBuilder overload must give the same text as the string overload.
            Assert.Equal("SELECT `name` FROM `player` WHERE id = ?id", dao.Prepare(new StringBuilder(sql)));
        }
    }
}
