// Stand-in for the DB web service (see DBWebService.cs): its operations on groups, users, roles,
// play logs and debug logs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using RendaDex.Media.DBDAO;

namespace RendaDex.Stubs.DBService
{
    public partial class DBWebService
    {
        [WebMethod]
        public int ny_UploadLoadGroupCount()
        {
            return Run(c => new GroupDAO().GetCount(c));
        }

        [WebMethod]
        public string ny_UploadLoadGroupStruct()
        {
            return Run(c => string.Join("\r\n", new GroupDAO().FindAll(c).Select(group => group.Id + "$" + group.ParentId + "$" + group.Name)));
        }

        [WebMethod]
        public string ny_UploadLoadGroupList()
        {
            return Run(c => string.Join("\r\n", new GroupDAO().FindAll(c).Select(group => group.Name)));
        }

        [WebMethod]
        public int ny_UploadLoadUserCount()
        {
            return Run(c => new UserDAO().GetCount(c));
        }

        [WebMethod]
        public int ny_UploadLoadRoleCount()
        {
            return Run(c => new RoleDAO().GetCount(c));
        }

        [WebMethod]
        public int ny_UploadLoadLogCount()
        {
            return Run(c => new LogsDAO().GetAllRecordCount(c));
        }

        [WebMethod]
        public int ny_UploadLoadFacelogCount()
        {
            return Run(c => new FaceLogDAO().GetAllRecordCount(c));
        }

        [WebMethod]
        public string[] GetLogListByDeviceId(string deviceId, string type, DateTime start, DateTime end)
        {
            return Run(c => new LogsDAO().Find(new List<string> { deviceId }, type, start, end, c)
                .Select(log => string.Join("$", log.LogDate, log.Category, log.Type, log.Url, log.Len, log.ProgramId)).ToArray());
        }

        [WebMethod]
        public string[] GetDebugsByDeviceId(string deviceId, DateTime start, string[] filenames)
        {
            return Run(c => new DebugsDAO().FindRecent(deviceId, start, filenames, c).ToArray());
        }

        // DebugsDAO.Clear: no DAO removes other logs of a device.
        [WebMethod]
        public void ClearDebugAndErrorLogs(string deviceId)
        {
            Run(c => new DebugsDAO().Clear(deviceId, c));
        }

        [WebMethod]
        public bool DebugByDeviceId(string deviceId, string item, string content)
        {
            var dao = new DebugsDAO();
            var table = dao.NewMemoryTable();
            table.Rows.Add(deviceId, DateTime.Now, item, content);
            return Run(c => dao.Insert(table, c));
        }
    }
}
