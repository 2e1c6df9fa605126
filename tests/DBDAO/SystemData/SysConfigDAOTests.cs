/*
 * Checks SysConfigDAO's lookups, updates and deletes by tag key, value and name, alone or
 * combined. The tag keys start with a new GUID, so prefix searches see only the rows made by that
 * test. Where a matcher finds no row, the single-row finders return an empty model instead of
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.SystemData
{
    public class SysConfigDAOTests
    {
        static SysConfigModel Config(string tagkey, string value, string name)
        {
            return new SysConfigModel { TagKey = tagkey, Value = value, Name = name, State = "1", Remark = "r", CreateTime = new DateTime(2024, 1, 2, 3, 4, 5),
                ModifyTime = new DateTime(2024, 2, 3, 4, 5, 6), CreateUserId = "u1", ModifyUserId = "u2" };
        }

        [Fact]
        public void AddsFindsUpdatesAndDeletesSettings()
        {
            var dao = new SysConfigDAO();
            string key = Guid.NewGuid().ToString("N");
            using (var connection = Db.Open())
            {
                Assert.True(dao.Add(Config(key + "a", "v", "n"), connection));
                Assert.True(dao.Add(Config(key + "b", "v", "n"), connection));
                var found = dao.FindByTagkey(key + "a", connection);
                // Every field, including both times to the second and the two user ids, must read
                // back unchanged.
                Assert.Equal("v n 1 r 2024-01-02 03:04:05 2024-02-03 04:05:06 u1 u2", string.Join(" ", found.Value, found.Name, found.State, found.Remark,
                    found.CreateTime.ToString("yyyy-MM-dd HH:mm:ss"), found.ModifyTime.ToString("yyyy-MM-dd HH:mm:ss"), found.CreateUserId, found.ModifyUserId));

                Assert.True(dao.UpdateByTagkey(Config(key + "a", "w", "m"), connection));
                Assert.Equal("w m", dao.FindByTagkey(key + "a", connection).Value + " " + dao.FindByTagkey(key + "a", connection).Name);
                // FindByStartLikeTagkey matches by prefix, so both keys made from the GUID are
                // found.
                Assert.Equal(2, dao.FindByStartLikeTagkey(key, connection).Count);

                // An empty key set deletes nothing and returns 0.
                Assert.Equal(0, dao.DeleteByTagkeySet(new List<string>(), connection));
                // The result is the number of rows deleted: key c has no row, so 2 of the 3 keys
                // match.
                Assert.Equal(2, dao.DeleteByTagkeySet(new List<string> { key + "a", key + "b", key + "c" }, connection));
                // A missing key gives a model whose TagKey is null, not a null model.
                Assert.Null(dao.FindByTagkey(key + "a", connection).TagKey);
                Assert.False(dao.DeleteByTagkey(key + "a", connection));
            }
        }

        [Fact]
        public void EachMatcherTakesTheRowsMatchingAllItsKeys()
        {
            var dao = new SysConfigDAO();
            string key = Guid.NewGuid().ToString("N"), v1 = key + "v1", v2 = key + "v2";
            using (var connection = Db.Open())
            {
                // Rows: 1 has (v1, n1), 2 has (v1, n2) and 3 has (v2, n1). Each matcher below is
                // picked to hit a known subset.
                dao.Add(Config(key + "1", v1, "n1"), connection);
                dao.Add(Config(key + "2", v1, "n2"), connection);
                dao.Add(Config(key + "3", v2, "n1"), connection);
                // Lists every row of this test as tag key, value and name, with the GUID prefix
                // removed and sorted. A value or name equal to the prefix therefore becomes empty.
                Func<string> keys = () => string.Join(",", dao.FindByStartLikeTagkey(key, connection).Select(m => (m.TagKey + m.Value + m.Name).Replace(key, "")).OrderBy(s => s));

                Assert.Equal(new[] { key + "1", key + "2" }, dao.FindByValue(v1, connection).Select(m => m.TagKey).OrderBy(s => s));
                Assert.Equal(key + "1", dao.FindByValueAndName(v1, "n1", connection).Single().TagKey);
                // Key 2 exists, but not with v2, so the result is an empty model.
                Assert.Null(dao.FindByTagkeyAndValue(key + "2", v2, connection).TagKey);
                Assert.Equal("n1", dao.FindByTagkeyAndValueAndName(key + "3", v2, "n1", connection).Name);

                // Row 3 matches value v2 and name n1, and its tag key changes to 4.
                Assert.True(dao.UpdateByValueAndName(Config(key + "4", v2, "n1"), connection));
                Assert.True(dao.UpdateByTagkeyAndValue(Config(key + "1", v1, "x"), connection));
                Assert.Equal("1v1x,2v1n2,4v2n1", keys());
                // Rows 1 and 2 both have v1, so both get tag key 5 and a name equal to the prefix,
                // which prints as empty. The duplicate tag keys are accepted.
                Assert.True(dao.UpdateByValue(Config(key + "5", v1, key), connection));
                Assert.Equal("4v2n1,5v1,5v1", keys());

                // Key 4 has value v2, so the key and value pair does not match and nothing is
                // deleted.
                Assert.False(dao.DeleteByTagkeyAndValue(key + "4", v1, connection));
                Assert.True(dao.DeleteByValueAndName(v2, "n1", connection));
                Assert.True(dao.DeleteByName(key, connection));
                // The v1 rows were already removed by name, so deleting by v1 finds nothing and
                // returns false.
                Assert.False(dao.DeleteByValue(v1, connection));
                Assert.Equal("", keys());
            }
        }
    }
}
