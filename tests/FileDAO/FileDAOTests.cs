/*
 * Exercises the file-backed DAOs, which keep each record as a file of JSON under a FileDAO folder
 * beside the application folder. Action logs go into one folder per day, alongside login logs and
 * named third-party data files. Dispose removes the whole FileDAO tree after each test, and
 * removes the logs folder too when nothing else is left in it. The finds are checked for keyword,
 * day range and case-insensitive user-name filters, and for skipping a file that does not parse.
 */
using System;
using System.IO;
using System.Linq;
using RendaDex.Media.FileDAO;
using RendaDex.Media.Model.File;
using Xunit;

namespace RendaDex.Tests.FileDAO
{
    /// <summary>
    /// The DAOs write under logs\FileDAO in the application's folder (MONO_IOMAP=all maps the
    /// backslashes); each test removes what they wrote. The paths are built as BaseFileDAO builds
    /// them: under xunit on Mono the folder has no trailing separator, so "logs" sits beside it.
    /// </summary>
    public class FileDAOTests : IDisposable
    {
        static readonly string Logs = AppDomain.CurrentDomain.BaseDirectory + "logs";
        static readonly string Root = Logs + "\\FileDAO";

        public void Dispose()
        {
            if (Directory.Exists(Root))
                Directory.Delete(Root, true);
            // The logs folder is removed only when empty, so anything else kept there survives.
            if (Directory.Exists(Logs) && !Directory.EnumerateFileSystemEntries(Logs).Any())
                Directory.Delete(Logs);
        }

        [Fact]
        public void ActionLogAddWritesOneFileInItsDayFolderThatEachFindReadsBack()
        {
            var dao = new ActionLogFileDAO();
            var day = new DateTime(2001, 3, 5, 10, 0, 0);
            // Add returns the name of the file it wrote, and Find reports that same name as the
            // record's Id.
            var ann = dao.Add(null, new ActionLogModel { Id = "old", UserName = "ann", Actions = "deleted program 7", Time = day });
            // Bob's record is a day later, so it lands in another day folder and the first folder
            // holds only Ann's file.
            var bob = dao.Add(null, new ActionLogModel { UserName = "bob", Actions = "logged in", Time = day.AddDays(1) });
            // The day folder is named by year, month and day without zero padding.
            var dayFolder = Path.Combine(Root, "ActionLog", "2001-3-5");
            Assert.Equal(new[] { Path.Combine(dayFolder, ann) }, Directory.GetFiles(dayFolder));
            // A file that is not valid JSON is dropped into the day folder; the finds below still
            // succeed, so unreadable files are skipped.
            File.WriteAllText(Path.Combine(dayFolder, "broken"), "{ not json");

            // The keyword "program" matches only Ann's action text.
            Assert.Equal(new[] { ann }, dao.Find("program", day, day.AddDays(2)).Select(l => l.Id));
            // The user-name filter ignores case: "ANN" finds Ann's record.
            Assert.Equal(new[] { ann }, dao.Find("program", day, day.AddDays(2), "ANN").Select(l => l.Id));
            Assert.Empty(dao.Find("program", day, day.AddDays(2), "BOB"));
            // With no keyword, this overload returns both records across the two days of the
            // range.
            Assert.Equal(2, dao.Find(null, "", day.Date, day.Date.AddDays(1)).Count);
            Assert.Equal(new[] { bob }, dao.Find(null, "", day.Date, day.Date.AddDays(1), "Bob").Select(l => l.Id));
            // A login log for Ann is also written, yet FindByUserName on the action DAO still
            // returns only the action record, so each DAO reads only its own records.
            new LoginLogFileDAO().Add(new LoginLogModel { UserName = "ann" });
            Assert.Equal("deleted program 7", dao.FindByUserName("ann").Single().Actions);
        }

        [Fact]
        public void ActionLogKeywordFindLeavesOutTheEndDayWhileTheOtherFindKeepsIt()
        {
            var dao = new ActionLogFileDAO();
            var day = new DateTime(2001, 3, 5);
            dao.Add(null, new ActionLogModel { UserName = "ann", Actions = "login", Time = day.AddDays(2) });

            // The keyword overload stops before the end day and misses the record stored on it,
            // while the other overload includes that day.
            Assert.Empty(dao.Find("login", day, day.AddDays(2)));
            Assert.Single(dao.Find(null, "", day, day.AddDays(2)));
            // A null model writes nothing and returns an empty string.
            Assert.Equal("", dao.Add(null, null));
        }

        [Fact]
        public void LoginLogAddIsFoundByUserName()
        {
            var dao = new LoginLogFileDAO();
            var id = dao.Add(new LoginLogModel { UserName = "carl" });
            dao.Add(new LoginLogModel { UserName = "dora" });

            // Only Carl's record comes back, though Dora's is stored beside it.
            Assert.Equal(new[] { id }, dao.FindByUserName("carl").Select(l => l.Id));
        }

        [Fact]
        public void ThirdDataAddReplacesByNameAndReadsBackTextAndObjects()
        {
            var dao = new ThirdDataFileDAO();
            // Add returns the file name it was given.
            Assert.Equal("data.json", dao.Add("first", "data.json"));
            Assert.Equal("first", dao.ReadString("data.json"));

            // Adding under the same name overwrites the file, and ReadObject maps the JSON into
            // whatever model type is asked for, here LoginLogModel.
            dao.Add("{\"UserName\":\"erin\"}", "data.json");
            Assert.Equal("erin", dao.ReadObject<LoginLogModel>("data.json").UserName);
        }
    }
}
