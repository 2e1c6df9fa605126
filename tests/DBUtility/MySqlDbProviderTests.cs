/*
 * Checks how MySqlDbProvider.MakeParameter builds a MySqlParameter. The @ prefix becomes ?,
 * DbType.Object maps to Blob and DbType.String to VarChar, and the given size is kept, with 0
 * staying 0.
 */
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
        public void MakeParameterPutsItsPrefixOnTheNameAndTakesTypeAndPositiveSize(string name, DbType dbType, int size, string expectedName, MySqlDbType expectedType, int expectedSize)
        {
            var parameter = (MySqlParameter)new MySqlDbProvider().MakeParameter(name, dbType, size);

            Assert.Equal(expectedName, parameter.ParameterName);
            Assert.Equal(expectedType, parameter.MySqlDbType);
            Assert.Equal(expectedSize, parameter.Size);
        }
    }
}
