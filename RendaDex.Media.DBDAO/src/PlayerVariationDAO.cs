/*
 * Finds devices whose player_variation log shows variation -1 more often than a given count in a
 * recent window, returning each with its player name and that count.
 */
using RendaDex.DBUtility;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model;
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace RendaDex.Media.DBDAO
{
    public class PlayerVariationDAO : BaseDAO, IPlayerVariationDAO
    {
        public List<PlayerVariationModel> Find(string deviceId, DateTime start, DateTime end, DbConnection connection)
        {
            return new List<PlayerVariationModel>();
        }


        public List<Tuple<String,String,int>> FindWarn(int minutes,int count,DateTime date, DbConnection connection)
        {
            List<Tuple<String, String,int>> list = new List<Tuple<string, string,int>>();
            DateTime startDate=date.AddMinutes(-minutes);
           // The window runs from minutes before date up to date, both ends inclusive with
           // between, and the count must be strictly exceeded. With minutes 10, count 3 and date
           // 12:00, a device with four -1 rows from 11:50 to 12:00 is returned and one with three
           // is not. The inner join drops devices with no player row.
           string sql = "select A.deviceID,count(A.deviceID),B.Name  from player_variation as A inner join player as B on A.deviceID=B.deviceID where A.variation=-1 and A.logdate between @start and @end group by A.deviceID,A.variation,B.Name having count(A.deviceId)>@count";
            DbParameter[] parms = {
                                       DbHelper.MakeInParameter("@start", DbType.DateTime, 0, startDate),
                                       DbHelper.MakeInParameter("@end", DbType.DateTime, 0, date),
                                       DbHelper.MakeInParameter("@count",DbType.Int32,4,count)
                                   };
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parms))
            {
                while (dr.Read())
                {
                    string deviceId = dr[0].ToString();
                    int offlineCount=int.Parse(dr[1].ToString());
                    // Tuples are (deviceId, player name, count), which is not the column order.
                    list.Add(new Tuple<string, string, int>(deviceId,dr[2].ToString(), offlineCount));
                }
               
            }
            return list;
        }
   }
}
