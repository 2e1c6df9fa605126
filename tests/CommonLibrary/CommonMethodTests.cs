/*
 * Checks two helpers of CommonMethod: splitting a connection string into the model's fields, and
 * running a command that answers with a Result flag and a Message. The second test runs real
 * commands, one that succeeds and one that cannot be found.
 */
using System;
using System.IO;
using RendaDex.Media.CommonLibrary;
using Xunit;

namespace RendaDex.Tests.CommonLibrary
{
    public class CommonMethodTests
    {
        [Fact]
        public void ParseConnectionStringGivesEachFieldAndPassesOverUnknownKeys()
        {
            // SslMode matches no field of the model, so parsing has to pass over it and still fill
            // the other five.
            var model = CommonMethod.ParseConnectionString("server=127.0.0.1;port=3306;user id=u;password=p;database=d;SslMode=none");

            Assert.Equal("127.0.0.1", model.Ip);
            Assert.Equal("3306", model.Port);
            Assert.Equal("u", model.User);
            Assert.Equal("p", model.Password);
            Assert.Equal("d", model.Database);
        }

        [Fact]
        public void ExecuteCommandAnswersTrueOrFalseWithStandardError()
        {
            Stubs.PutOnPath();

            var ok = CommonMethod.ExecuteCommand("echo hi");
            var failed = CommonMethod.ExecuteCommand("nosuchcommand-rendadex");

            Assert.True(ok.Result, ok.Message);
            Assert.False(failed.Result);
            Assert.Contains("nosuchcommand-rendadex", failed.Message);
        }
    }
}
