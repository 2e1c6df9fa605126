using System;
using RendaDex.Media.DBDAO;
using Xunit;

namespace RendaDex.Tests.DBDAO.Programs
{
    public class ContentDAOTests
    {
        /// <summary>
        /// Program content is kept in chunks of 50000 characters, template content in chunks of
        /// 2000; content longer than two chunks comes back whole and in order.
        /// </summary>
        [Theory]
        [InlineData(typeof(ProgramContentDAO), 120000)]
        [InlineData(typeof(ProgramTemplateContentDAO), 4500)]
        public void StoresContentInChunksAndFindsItWholeUntilRemoved(Type type, int length)
        {
            dynamic dao = Activator.CreateInstance(type);
            using (var connection = Db.Open())
            {
                string id = Guid.NewGuid().ToString();
                var content = new System.Text.StringBuilder();
                for (int i = 0; content.Length < length; i++) content.Append(i).Append(',');
                Assert.True(dao.Add(id, content.ToString(), connection));

                Assert.Equal(content.ToString(), dao.Find(id, connection));
                Assert.Equal("", dao.Find("none", connection));
                Assert.True(dao.Delete(id, connection));
                Assert.Equal("", dao.Find(id, connection));
                Assert.False(dao.Delete(id, connection));
            }
        }
    }
}
