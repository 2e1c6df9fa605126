/*
 * Stores login records as GUID-named JSON files directly in ActionLog\LoginLog, with no day
 * subfolders, and finds them by scanning that one folder. The type is marked obsolete in favour of
 * ActionLogFileDAO, whose FindByUserName skips this folder.
 */
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.File;
using System.Collections.Generic;
using System.IO;

namespace RendaDex.Media.FileDAO
{
    /// <summary>
    /// 登录日志文件DAO类
    /// </summary>
    /// <remarks>已经失效</remarks>
    [System.Obsolete("该类已经失效，请用" + nameof(ActionLogFileDAO))]
    public class LoginLogFileDAO : BaseFileDAO, ILoginLogDAO
    {
        protected override string TableName => "ActionLog\\LoginLog";

        public string Add(LoginLogModel model)
        {
            model.Id = NewID();
            var filePath = GetTableDirectory();
            var file = Path.Combine(filePath, model.Id);
            // Unlike ActionLogFileDAO.Add, this method lets a failure to create the folder or
            // write the file reach the caller.
            Write(file, model);
            return model.Id;
        }

        public List<LoginLogModel> FindByUserName(string userName)
        {
            var tableDirectory = GetTableDirectory();
            var logFiles = Directory.GetFiles(tableDirectory);

            var logList = new List<LoginLogModel>();
            foreach (var file in logFiles)
            {
                try
                {
                    var log = Read<LoginLogModel>(file);
                    // The match is exact and case-sensitive, and files that fail to read or parse
                    // are skipped.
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
    }
}
