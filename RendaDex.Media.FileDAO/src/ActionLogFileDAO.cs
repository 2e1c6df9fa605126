/*
 * Stores each action log record as its own JSON file in a folder per day under the ActionLog table
 * folder, and answers queries by reading those files back. Add names the file with a fresh GUID
 * inside the folder for the record's Time. The Find methods walk the day folders from beginDate
 * toward endDate one day at a time, reading every file and filtering in memory. FindByUserName
 * instead scans all day folders, leaving out the LoginLog folder that LoginLogFileDAO keeps inside
 * the same ActionLog folder. Files that cannot be read or parsed are skipped rather than failing
 * the query.
 */
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.File;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;

namespace RendaDex.Media.FileDAO
{
    /// <summary>
    /// 操作日志文件DAO类
    /// </summary>
    public class ActionLogFileDAO : BaseFileDAO, IActionLogDAO
    {
        /// <summary>
        /// Folder name under logs\FileDAO from which BaseFileDAO builds every path for this type.
        /// </summary>
        protected override string TableName => "ActionLog";

        public string Add(DbConnection connection, ActionLogModel model)
        {
            try
            {
                // The id is set on the caller's model before writing, so it serves both as the
                // file name and as the stored Id, and the model keeps it even if the write then
                // fails.
                model.Id = NewID();

                // Creates the day folder for the record's own Time if it is missing, so the record
                // lands in the folder that Find later visits for that day.
                var filePath = GetTableDirectory(model.Time);
                var file = Path.Combine(filePath, model.Id);

                Write(file, model);

                return model.Id;
            }
            catch
            {
                // Any failure, from creating folders to writing the file, is reported as an empty
                // string instead of an exception.
                return string.Empty;
            }
        }

        public List<ActionLogModel> FindByUserName(string userName)
        {
            try
            {
                // The files of the per-day subfolders are listed, not those of LoginLog, the login
                // records' folder inside this one. Files that fail to read are skipped, and the user
                // name match is exact and case-sensitive.
                var tableDirectory = GetTableDirectory();
                var logFiles = Directory.GetDirectories(tableDirectory).Where(d => Path.GetFileName(d) != "LoginLog").SelectMany(Directory.GetFiles);

                var logList = new List<ActionLogModel>();
                foreach (var file in logFiles)
                {
                    try
                    {
                        var log = Read<ActionLogModel>(file);
                        if (log.UserName == userName)
                        {
                            logList.Add(log);
                        }
                    }
                    catch
                    {
                    }
                }
                return logList;
            }
            catch
            {
                // A failure while listing the folders gives an empty list, not an exception.
                return new List<ActionLogModel>();
            }
        }

        public List<ActionLogModel> Find(string keyWord, DateTime beginDate, DateTime endDate, string uname = "")
        {
            var tableDirectory = GetTableDirectory();
            var logList = new List<ActionLogModel>();

            if (string.IsNullOrWhiteSpace(uname))
            {
                // The range excludes the end: beginDate moves a whole day per pass, so with begin
                // at midnight of one day and end at midnight two days later, only the first two
                // day folders are read, and if end is not after begin nothing is read.
                while (endDate > beginDate)
                {
                    var filePath = Path.Combine(tableDirectory, FormatDateTime(beginDate));
                    // Advancing before the existence check keeps a missing day from stalling the
                    // loop, and beginDate is a local copy, so the caller's value is untouched.
                    beginDate = beginDate.AddDays(1);
                    // Days without a folder are skipped, and unlike GetTableDirectory(DateTime)
                    // nothing is created for them.
                    if (System.IO.Directory.Exists(filePath))
                    {
                        var logFiles = System.IO.Directory.GetFiles(filePath, "*", SearchOption.TopDirectoryOnly);
                        foreach (var file in logFiles)
                        {
                            try
                            {
                                var log = Read<ActionLogModel>(file);
                                // Records whose Actions do not contain keyWord are dropped, and a
                                // record that throws while being read or tested is skipped by the
                                // empty catch.
                                if(log.Actions.Contains(keyWord))
                                {
                                    logList.Add(log);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            else
            {
                // Same day walk as above, with the user name as an extra filter.
                while (endDate > beginDate)
                {
                    var filePath = Path.Combine(tableDirectory, FormatDateTime(beginDate));
                    beginDate = beginDate.AddDays(1);
                    if (System.IO.Directory.Exists(filePath))
                    {
                        var logFiles = System.IO.Directory.GetFiles(filePath, "*", SearchOption.TopDirectoryOnly);
                        foreach (var file in logFiles)
                        {
                            try
                            {
                                var log = Read<ActionLogModel>(file);
                                // A record is kept if both the keyword and the user name
                                // (ignoring case) match.
                                if (log.Actions.Contains(keyWord) && string.Compare(uname, log.UserName, true) == 0)
                                {
                                    logList.Add(log);
                                }

                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            return logList;
        }

        public List<ActionLogModel> Find(DbConnection connection, string businessTypes, DateTime beginDate, DateTime endDate, string uname = "")
        {
            var tableDirectory = GetTableDirectory();
            var logList = new List<ActionLogModel>();

            if (string.IsNullOrWhiteSpace(uname))
            {
                // This overload includes endDate's own day when its time of day is not earlier
                // than beginDate's: with begin and end at the same midnight, that one day folder
                // is read.
                while (endDate >= beginDate)
                {
                    var filePath = Path.Combine(tableDirectory, FormatDateTime(beginDate));
                    beginDate = beginDate.AddDays(1);
                    if (System.IO.Directory.Exists(filePath))
                    {
                        var logFiles = System.IO.Directory.GetFiles(filePath, "*", SearchOption.TopDirectoryOnly);
                        foreach (var file in logFiles)
                        {
                            try
                            {
                                var log = Read<ActionLogModel>(file);
                                // Without a user name, every readable record of each day in the
                                // range is returned.
                                logList.Add(log);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            else
            {
                while (endDate >= beginDate)
                {
                    var filePath = Path.Combine(tableDirectory, FormatDateTime(beginDate));
                    beginDate = beginDate.AddDays(1);
                    if (System.IO.Directory.Exists(filePath))
                    {
                        var logFiles = System.IO.Directory.GetFiles(filePath, "*", SearchOption.TopDirectoryOnly);
                        foreach (var file in logFiles)
                        {
                            try
                            {
                                var log = Read<ActionLogModel>(file);
                                // User names match ignoring case here, unlike the exact match in
                                // FindByUserName.
                                if ( string.Compare(log.UserName, uname, true) == 0)
                                {
                                    logList.Add(log);
                                }

                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            return logList;
        }

        public bool delete(DbConnection connection, string businessTypes, DateTime beginDate, DateTime endDate, string uname = "")
        {
            return true;
        }
    }
}
