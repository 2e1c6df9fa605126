// Stand-in for the DB web service that DBServiceClient.DBClient.DBService calls:
// an ASMX service (DBService.asmx) with the client's operations and types, doing each by RendaDex.Media.DBDAO's
// DAOs on the database that RendaDex.DBUtility.dll.config names (the file lies beside the DLLs in
// bin/). Where no DAO does an operation, it does the plainest work its name tells, as its comment
// says. The operations are split over partial files by the DAOs they use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web.Services;
using System.Xml.Serialization;
using RendaDex.DBUtility;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using RendaDex.Media.Model.SecondaryDB;
using W = DBServiceClient.DBClient;

namespace RendaDex.Stubs.DBService
{
    [WebService(Namespace = "http://www.evtezo.cn")]
    public partial class DBWebService : WebService
    {
        // Upkeep of the tables (DatabaseDAO).

        // No DAO backs up: mysqldump of the database server's basedir dumps the database into the file.
        [WebMethod]
        public bool BackupDB(string fileName)
        {
            return Run(c =>
            {
                var settings = new DbConnectionStringBuilder { ConnectionString = DbHelper.ConnectionString };
                var dump = Process.Start(new ProcessStartInfo(Path.Combine(new DatabaseDAO().GetBaseDir(c), "bin", "mysqldump"),
                    string.Format("-h {0} -P {1} -u {2} -p{3} -r \"{4}\" {5}", settings["server"], settings["port"], settings["user id"], settings["password"], fileName, c.Database))
                    { UseShellExecute = false });
                dump.WaitForExit();
                return dump.ExitCode == 0;
            });
        }

        [WebMethod]
        public string[] CheckAllTable()
        {
            return Run(c => new DatabaseDAO().CheckTable(c, string.Join(",", new DatabaseDAO().GetAllTable(c, c.Database))).ToArray());
        }

        [WebMethod]
        public bool RepairTable(string tableNameStr)
        {
            return Run(c => new DatabaseDAO().RepairTable(c, tableNameStr).All(t => t.OperationResult));
        }

        // As CheckTable's comment tells: the tables that the check finds in error are repaired.
        [WebMethod]
        public bool RepairAllTable()
        {
            string[] faulty = CheckAllTable();
            return faulty.Length == 0 || RepairTable(string.Join(",", faulty.Distinct()));
        }

        [WebMethod]
        public bool OptimizeTable(string tableNameStr)
        {
            return Run(c => new DatabaseDAO().OptimizeTable(c, tableNameStr).All(t => t.OperationResult));
        }

        // Cache servers and resources.

        [WebMethod]
        public W.CacheServerModel[] FindAllCacheServer()
        {
            return Run(c => Map<W.CacheServerModel[]>(new CacheServerDAO().FindAll(null, null, null, c)));
        }

        [WebMethod]
        public bool SaveResource(W.ResourceModel model)
        {
            var dao = new ResourceDAO();
            return Run(c => (dao.Find(model.Id, c) == null ? dao.Insert(Map<ResourceModel>(model), c) : dao.Update(Map<ResourceModel>(model), c)) > 0);
        }

        [WebMethod]
        public bool DeleteResource(long id)
        {
            return Run(c => new ResourceDAO().Delete(id, c) > 0);
        }

        [WebMethod]
        public long GetResouceID(string path)
        {
            ResourceModel resource = Run(c => new ResourceDAO().Find(path, c));
            return resource == null ? 0 : resource.Id;
        }

        [WebMethod]
        public W.ResourceModel GetResouce(long id)
        {
            return Run(c => Map<W.ResourceModel>(new ResourceDAO().Find(id, c)));
        }

        // The stand-in copies no file: it records the link of the resource to the cache server, in
        // status 0, for GetSycStatus to tell.
        [WebMethod]
        public bool SycResouceToCacheServer(long rsID, long csID)
        {
            var dao = new cacheserver_resourceDAO();
            var link = new cacheserver_resource { rsID = rsID, csID = csID };
            return Run(c => (dao.TryGetBycsID_rsID(rsID, csID, c) == null ? dao.Insert(link, c) : dao.Update(link, c)) > 0);
        }

        [WebMethod]
        public int GetSycStatus(long rsID, long csID)
        {
            cacheserver_resource link = Run(c => new cacheserver_resourceDAO().TryGetBycsID_rsID(rsID, csID, c));
            return link == null ? -1 : link.Status;
        }

        [WebMethod]
        public int ny_UploadLoadProgramCount()
        {
            return Run(c => new ProgramDAO().Count(c));
        }

        [WebMethod]
        public int ny_UploadLoadResourceCount()
        {
            return Run(c => new ResourceDAO().GetCount(null, c));
        }

        // Settings, RSS and bank collect tables.

        [WebMethod]
        public bool ny_SaveClientInfo(W.SysConfigModel model)
        {
            var dao = new SysConfigDAO();
            return Run(c => string.IsNullOrEmpty(dao.FindByTagkey(model.TagKey, c).TagKey) ? dao.Add(Map<SysConfigModel>(model), c) : dao.UpdateByTagkey(Map<SysConfigModel>(model), c));
        }

        [WebMethod]
        public bool ny_DeleteClientInfoByStartLikeTagkey(string tagkey)
        {
            return Run(c => new SysConfigDAO().DeleteByStartLikeTagkey(tagkey, c));
        }

        [WebMethod]
        public W.RssModel[] LoadAll()
        {
            return Run(c => Map<W.RssModel[]>(new RssDAO().LoadAll(c)));
        }

        [WebMethod]
        public bool UpdateRssValue(W.RssModel model)
        {
            return Run(c => new RssDAO().UpdateRssValue(Map<RssModel>(model), c));
        }

        [WebMethod]
        public bool UpdateRssValueList(W.RssModel[] models)
        {
            return Run(c => models.Count(model => new RssDAO().UpdateRssValue(Map<RssModel>(model), c)) == models.Length);
        }

        [WebMethod]
        public bool SaveBankCollect(W.SWDataTableModel table)
        {
            return SaveBankCollect_Mode(table, "");
        }

        // No DAO keeps bank collect tables: each is stored as its XML in the table bank_collect, under
        // its mode.
        [WebMethod]
        public bool SaveBankCollect_Mode(W.SWDataTableModel table, string mode)
        {
            var xml = new StringWriter();
            new XmlSerializer(typeof(W.SWDataTableModel)).Serialize(xml, table);
            return Run(c => DbHelper.ExecuteNonQuery(c, CommandType.Text, "REPLACE INTO bank_collect (mode, data) VALUES (@mode, @data)",
                DbHelper.MakeInParameter("@mode", DbType.String, 64, mode ?? ""), DbHelper.MakeInParameter("@data", DbType.String, 0, xml.ToString())) > 0);
        }

        [WebMethod]
        public W.SWDataTableModel GetBankCollect(string mode)
        {
            var xml = Run(c => DbHelper.ExecuteScalar(c, CommandType.Text, "SELECT data FROM bank_collect WHERE mode = @mode",
                DbHelper.MakeInParameter("@mode", DbType.String, 64, mode ?? ""))) as string;
            return xml == null ? null : (W.SWDataTableModel)new XmlSerializer(typeof(W.SWDataTableModel)).Deserialize(new StringReader(xml));
        }

        // Areas and weather.

        [WebMethod]
        public W.AreaModel[] FindAreaList()
        {
            return Run(c => Map<W.AreaModel[]>(Collect(new AreaDAO().BuildTree(c))));
        }

        /// <summary>The DAO's tree nodes carry the collect flag in Checked; the client's model in ShouldCollect.</summary>
        static List<AreaModel> Collect(List<AreaModel> areas)
        {
            foreach (var area in areas.OfType<RendaDex.Media.Model.Web.ExtAreaTreeNodeModel>())
            {
                area.ShouldCollect = area.Checked;
                Collect(area.Children);
            }
            return areas;
        }

        [WebMethod]
        public bool SaveWeather(W.CurrentWeatherModel model)
        {
            return Run(c => new CurrentWeatherDAO().AddRange(new List<CurrentWeatherModel> { Map<CurrentWeatherModel>(model) }, c));
        }

        [WebMethod]
        public W.CurrentWeatherModel[] GetCurrentWeatherList()
        {
            return Run(c => Map<W.CurrentWeatherModel[]>(new CurrentWeatherDAO().LoadAll(c)));
        }

        [WebMethod]
        public W.CurrentWeatherModel[] GetCurrentWeatherListByCityIds(string[] cityIds)
        {
            return Run(c => Map<W.CurrentWeatherModel[]>(cityIds.Select(id => new CurrentWeatherDAO().FindByCityId(id, c)).Where(weather => weather != null)));
        }

        [WebMethod]
        public W.CurrentWeatherModel FindCurrentWeatherByCityId(string cityId, string deviceId)
        {
            return Run(c => Map<W.CurrentWeatherModel>(new CurrentWeatherDAO().FindByCityId(cityId, c, deviceId)));
        }

        [WebMethod]
        public DateTime FindIssueTimeByCityId(string cityId)
        {
            W.CurrentWeatherModel weather = FindCurrentWeatherByCityId(cityId, null);
            return weather == null ? DateTime.MinValue : weather.IssueTime;
        }

        [WebMethod]
        public DateTime FindIssueTimeListByCityId(string cityId)
        {
            return FindWeatherByCityId(cityId, null).Select(weather => weather.IssueTime).DefaultIfEmpty().Max();
        }

        [WebMethod]
        public bool SaveWeatherList(W.WeatherModel[] models)
        {
            return Run(c => new WeatherDAO().AddRange(models.Select(Map<WeatherModel>).GroupBy(weather => weather.CityId).Select(city => city.ToList()).ToList(), c));
        }

        [WebMethod]
        public W.WeatherModel[] GetWeatherList()
        {
            return Run(c => Map<W.WeatherModel[]>(new WeatherDAO().LoadAll(c)));
        }

        [WebMethod]
        public W.WeatherModel[] GetWeatherListByCityIds(string[] cityIds)
        {
            return Run(c => Map<W.WeatherModel[]>(cityIds.SelectMany(id => new WeatherDAO().FindByCityId(id, c))));
        }

        [WebMethod]
        public W.WeatherModel[] FindWeatherByCityId(string cityId, string deviceId)
        {
            return Run(c => Map<W.WeatherModel[]>(new WeatherDAO().FindByCityId(cityId, c, deviceId)));
        }

        // Messages and data exchange (MessageDAO, DataExchangeDAO).

        [WebMethod]
        public void StoreMessage(string sourceId, string targetId, int category, int type, byte[] data, DateTime expiredTime, int priority)
        {
            Run(c => new MessageDAO().StoreMessage(Message(sourceId, targetId, category, type, data, expiredTime, priority), c));
        }

        [WebMethod]
        public void StoreMessageWithCTCheck(string sourceId, string targetId, int category, int type, byte[] data, DateTime expiredTime, int priority)
        {
            Run(c => new MessageDAO().StoreMessage(Message(sourceId, targetId, category, type, data, expiredTime, priority), true, false, c));
        }

        [WebMethod]
        public void StoreMessageWithCCheck(string sourceId, string targetId, int category, int type, byte[] data, DateTime expiredTime, int priority)
        {
            Run(c => new MessageDAO().StoreMessage(Message(sourceId, targetId, category, type, data, expiredTime, priority), true, true, c));
        }

        static MessageModel Message(string sourceId, string targetId, int category, int type, byte[] data, DateTime expiredTime, int priority)
        {
            return new MessageModel
            {
                MessageId = IDHelper.NewID(), SourceId = sourceId, TargetId = targetId, Category = category, Type = type, Data = data,
                DataLength = data == null ? 0 : data.Length, CreateTime = DateTime.Now, ExpiredTime = expiredTime, Priority = priority
            };
        }

        [WebMethod]
        public W.ResponseModel[] PopMessages(int count)
        {
            return Run(c => Responses(new MessageDAO().PopMessages(count, c)));
        }

        [WebMethod]
        public W.ResponseModel[] PopCategoryMessages(int count, int category)
        {
            return Run(c => Responses(new MessageDAO().PopMessages(count, category, c)));
        }

        static W.ResponseModel[] Responses(List<MessageModel> messages)
        {
            return messages.Select(m => new W.ResponseModel { First = m.MessageId, Second = m.TargetId, Third = m.Category, Fourth = m.Type, Fifth = m.Data }).ToArray();
        }

        [WebMethod]
        public void DeleteMessage(string messageId)
        {
            Run(c => new MessageDAO().Delete(messageId, c));
        }

        [WebMethod]
        public void DelayMessage(string messageId, int seconds)
        {
            Run(c => new MessageDAO().DelayMessage(messageId, seconds, c));
        }

        [WebMethod]
        public void DeleteMessages(string[] messageIds)
        {
            Run(c => new MessageDAO().Delete(messageIds.ToList(), c));
        }

        [WebMethod]
        public void SetMessageState(string messageId, int state)
        {
            Run(c => new MessageDAO().SetState(messageId, state, c));
        }

        [WebMethod]
        public void SetMessageStateBat(string[] messageIds, int state)
        {
            Run(c => new MessageDAO().SetState(messageIds.ToList(), state, c));
        }

        [WebMethod]
        public void ClearExpiredMessages()
        {
            Run(c => new MessageDAO().ClearExpiredMessages(c));
        }

        [WebMethod]
        public void ClearExchangeTimeout(int timeoutSeconds)
        {
            Run(c => new DataExchangeDAO().ClearTimeout(timeoutSeconds, c));
        }

        // Queue calls (QueueDAO) and sends (ProgramSendDAO, LEDSendDAO).

        [WebMethod]
        public string queue_Send(string deviceId, string number, string window, string business)
        {
            return queue_Send2(deviceId, number, window, business, 0, 0);
        }

        [WebMethod]
        public string queue_Send2(string deviceId, string number, string window, string business, int businessCount, int allCount)
        {
            var call = new QueueModel { DeivceId = deviceId, Number = number, Window = window, Business = business, BusinessCount = businessCount, AllCount = allCount, CreateTime = DateTime.Now };
            return Run(c => new QueueDAO().Add(call, c));
        }

        [WebMethod]
        public W.ResponseModel[] queue_SendMessage(string deviceId)
        {
            var dao = new QueueDAO();
            return Run(c =>
            {
                IList<QueueModel> calls = dao.FindUnSend(deviceId, c);
                if (calls.Count > 0)
                    dao.SetSendState(calls.Select(call => call.Id).ToList(), c);
                return calls.Select(q => new W.ResponseModel { First = q.Number, Second = q.Window, Third = q.Business, Fourth = q.BusinessCount, Fifth = q.AllCount }).ToArray();
            });
        }

        [WebMethod]
        public bool queue_DeleteNoMessage(string id)
        {
            return Run(c => new QueueDAO().Delete(id, c));
        }

        [WebMethod]
        public bool queue_DeleteNoMessage2(string[] ids)
        {
            return Run(c => ids.Count(id => new QueueDAO().Delete(id, c)) == ids.Length);
        }

        [WebMethod]
        public W.ProgramSendModel[] FindSendsByDeviceId(string deviceId)
        {
            return Run(c => Map<W.ProgramSendModel[]>(new ProgramSendDAO().FindReservedByDeviceId(deviceId, c)));
        }

        [WebMethod]
        public bool UpdateSendState(string id, string sendState)
        {
            return Run(c => new ProgramSendDAO().UpdateSendState(id, sendState, c));
        }

        [WebMethod]
        public string LEDSend(W.ProgramSendModel send)
        {
            return Run(c => new LEDSendDAO().Add(Map<LEDSendModel>(send), c));
        }

        /// <summary>Runs work on a connection of its own, opened as the DAOs' callers open theirs.</summary>
        static T Run<T>(Func<DbConnection, T> work)
        {
            using (DbConnection connection = DbHelper.OpenConnection())
                return work(connection);
        }

        static void Run(Action<DbConnection> work)
        {
            Run(c => { work(c); return 0; });
        }

        /// <summary>
        /// Copies a model of the DAOs onto the client's model of the same name, or back, member by
        /// member by name; lists and arrays become arrays or lists of the type asked for.
        /// </summary>
        static object Map(object from, Type to)
        {
            // Values, strings and their arrays (of namespace System) are taken as they are.
            if (from == null || to.IsInstanceOfType(from) && from.GetType().Namespace == "System")
                return from;
            if (to.IsArray || to.IsGenericType && to.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type itemType = to.IsArray ? to.GetElementType() : to.GetGenericArguments()[0];
                object[] items = ((IEnumerable)from).Cast<object>().Select(item => Map(item, itemType)).ToArray();
                Array array = Array.CreateInstance(itemType, items.Length);
                items.CopyTo(array, 0);
                return to.IsArray ? array : Activator.CreateInstance(to, array);
            }
            if (to.IsValueType)
                return Convert.ChangeType(from, to);
            object result = Activator.CreateInstance(to);
            foreach (var property in to.GetProperties().Where(p => p.CanWrite))
            {
                var source = from.GetType().GetProperty(property.Name);
                if (source != null)
                    property.SetValue(result, Map(source.GetValue(from), property.PropertyType));
            }
            return result;
        }

        static T Map<T>(object from)
        {
            return (T)Map(from, typeof(T));
        }
    }
}
