using System.Data;
using MySql.Data.MySqlClient;
using RendaDex.DBUtility;
using RendaDex.MySqlDBProvider;
using Xunit;

namespace RendaDex.Tests.DBUtility
{
    public class MySqlDbProviderTests
    {
        [Theory]
        [InlineData("@Id", DbType.Object, 16, "?Id", MySqlDbType.Blob, 16)]
        [InlineData("@Name", DbType.String, 0, "?Name", MySqlDbType.VarChar, 0)]
        [InlineData(":Count", DbType.Int32, -1, "?Count", MySqlDbType.Int32, 0)]
        public void MakeParameterPutsItsPrefixOnTheNameAndTakesTypeAndPositiveSize(string name, DbType dbType, int size, string expectedName, MySqlDbType expectedType, int expectedSize)
        {
            var parameter = (MySqlParameter)new MySqlDbProvider().MakeParameter(name, dbType, size);

            Assert.Equal(expectedName, parameter.ParameterName);
            Assert.Equal(expectedType, parameter.MySqlDbType);
            Assert.Equal(expectedSize, parameter.Size);
        }

        [Fact]
        public void QuotesNamesWithBackticksAndGivesTheLastInsertedId()
        {
            var provider = new MySqlDbProvider();
            Assert.Equal("` ` ` ` ?", string.Join(" ", provider.TablePrefix, provider.TableSuffix, provider.FieldPrefix, provider.FieldSuffix, provider.ParameterPrefix));

            using (var connection = Db.Open())
            {
                DbHelper.ExecuteNonQuery(connection, CommandType.Text, "DROP TABLE IF EXISTS provider_ids; CREATE TABLE provider_ids (id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(10))");
                DbHelper.ExecuteNonQuery(connection, CommandType.Text, "INSERT INTO provider_ids (name) VALUES ('a'), ('b'); INSERT INTO provider_ids (name) VALUES ('c')");

                Assert.Equal(3L, System.Convert.ToInt64(DbHelper.ExecuteScalar(connection, CommandType.Text, provider.SqlForGetLastRecordID)));
            }
        }
    }
}
