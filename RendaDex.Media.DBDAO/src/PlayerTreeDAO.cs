/*
 * Reads the player group tree with per-group player counts, and the players in chosen groups, over
 * a connection the caller supplies. Players with no group_player_ref row belong to a synthetic
 * group whose id is "defaultGroup": GetAllGroupTree returns it as an extra node with its own
 * counts, and FindPlayersByGroupIds returns those players when that id is requested. A state of
 * "online" or "offline" limits rows to state 1 or 0; any other value applies no filter.
 */
using System;
using System.Text;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
using RendaDex.DBUtility;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model;
using RendaDex.Media.Model.Other;
namespace RendaDex.Media.DBDAO {
  class PlayerTreeDAO : BaseDAO, IPlayerTreeDAO {
    public IList<GroupStatModel> GetAllGroupTree(string state,DbConnection conn) {
        IList<GroupStatModel> result=new List<GroupStatModel>();
        StringBuilder sql = new StringBuilder();
       // The UNION adds a null-id row for the default node, and the left join gives ungrouped
       // players a null groupid, so their counts form one u2 row. IFNULL names that node
       // "defaultGroup" and gives groups without players counts of 0. onlineCount sums state, so
       // it counts state-1 players when state holds only 0 or 1.
       sql.Append( @"select IFNULL(u1.id,'defaultGroup') as id,u1.parentid,u1.code,u1.name,IFNULL(totalCount,0) totalCount,IFNULL(onlineCount,0) onlineCount from 
                        (
                        select id,parentid,code,name from `group` 
                        UNION
                        (select null as id,'' as parentid,'defaultgroup' as code,'default' as name from dual)
                        ) u1
                        left join
                        (
                        select b.groupid,count(*) totalCount,sum(state) onlineCount from player a
                        left join group_player_ref b on b.playerid=a.id ");
        // The filter goes before the group by, so it limits which players are counted: with
        // "offline" every onlineCount is 0, and with "online" it equals totalCount.
        if(state=="online")
            sql.Append("where state=1");
        else if(state=="offline")
            sql.Append("where state=0");
        sql.Append(" group by b.groupid");
        // Equality never matches two nulls, so the is-null branch is what joins the ungrouped
        // counts to the default node.
        sql.Append(@"
                        ) u2
                        on u2.groupid=u1.id or (u2.groupid is null and u1.id is null)");
        DbParameter[] araParams ={};


        DataSet ds = DbHelper.ExecuteDataset(conn, CommandType.Text,PrepareSql(sql), araParams);
        DataTable dt = ds.Tables[0];
        foreach (DataRow dr in dt.Rows) {
            GroupStatModel gm=new GroupStatModel();
            var id = dr["id"].ToString();
              gm.Id = id;
              gm.ParentId = dr["parentId"].ToString();
              gm.Name = dr["name"].ToString();
              gm.Code = dr["code"].ToString();
              gm.TotalCount = int.Parse(dr["totalCount"].ToString());
              gm.OnlineCount = int.Parse(dr["onlineCount"].ToString());
              result.Add(gm);
            }

        
        return result;
    }
    /// <summary>
    /// Returns one model per player-to-group link, so a player in two requested groups appears
    /// twice with different GroupId values.
    /// </summary>
    public List<PlayerTreeModel> FindPlayersByGroupIds(List<string> groupIds, DbConnection connection,string state = "",string programId="") {
        StringBuilder sql = new StringBuilder();
        List<DbParameter> parameters = new List<DbParameter>();
        sql.Append(@"select a.id,a.deviceId,a.name,a.state,a.variation,a.createTime,b.groupid,(select value from player_attribute where name='platform' and playerid=a.id) platform 
                        from player a,group_player_ref b
                        where b.playerid=a.id and FIND_IN_SET(b.groupid,@groupIds) ");
        // All ids travel in one comma-joined string that FIND_IN_SET searches: ["g1","g2"] becomes
        // "g1,g2", and a ref row with groupid g2 matches.
        parameters.Add(DbHelper.MakeInParameter("@groupIds", DbType.String, 1000, string.Join(",", groupIds.ToArray())));
        if(!string.IsNullOrWhiteSpace(programId)){
            // The inner select finds each device's latest sendtime, so a device sent program P1 at
            // 10:00 and P2 at 11:00 passes a filter for P2 only.
            sql.Append(" and a.deviceId in(select sa.deviceid from program_send sa inner join(select deviceId,max(sendtime) as sendtime from program_send group by deviceId) sb on sa.deviceid=sb.deviceid and sa.sendtime=sb.sendtime where sa.programid=@programId)");
        parameters.Add(DbHelper.MakeInParameter("@programId", DbType.String, 50, programId));
        }
        
       if(!string.IsNullOrWhiteSpace(state)){
         if(state=="online")
             sql.Append(" and state = 1 ");
         else if(state=="offline")
            sql.Append(" and state = 0 ");
       }

        List < PlayerTreeModel > list = new List<PlayerTreeModel>();
        using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql),parameters.ToArray())) {
            while (dr.Read()) {
                PlayerTreeModel m = new PlayerTreeModel();
                m.Id = dr["id"].ToString();
                m.Name = dr["name"].ToString();
                m.DeviceId = dr["deviceId"].ToString();
                   // A null column's ToString is empty, so a missing createTime becomes the
                   // current time instead of a conversion error; null state and variation become
                   // 0.
                   m.CreateTime = "".Equals(dr["createTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["createTime"].ToString());
                m.State = dr["state"] == DBNull.Value ? 0 : uint.Parse(dr["state"].ToString());
                m.Variation = dr["variation"] == DBNull.Value ? 0 : int.Parse(dr["variation"].ToString());
                m.Platform =dr["platform"].ToString();
                m.GroupId = dr["groupId"].ToString();
                list.Add(m);
            }
        }
        // Ungrouped players have no ref row, so the query above misses them. This second query
        // returns them with groupId "defaultGroup", appended after the grouped ones. It uses fresh
        // parameters because it has no @groupIds.
        if (groupIds.IndexOf("defaultGroup") >= 0) {
          sql=new StringBuilder();
         parameters = new List<DbParameter>();
            sql.Append(@"select a.id,a.deviceId,a.name,a.state,a.variation,a.createTime,'defaultGroup' groupId,(select value from player_attribute where name='platform' and playerid=a.id) platform
                             from player a
                             where id not in(select playerid from group_player_ref)"); 
      if(!string.IsNullOrWhiteSpace(programId)){
            sql.Append(" and a.deviceId in(select sa.deviceid from program_send sa inner join(select deviceId,max(sendtime) as sendtime from program_send group by deviceId) sb on sa.deviceid=sb.deviceid and sa.sendtime=sb.sendtime where sa.programid=@programId)");
        parameters.Add(DbHelper.MakeInParameter("@programId", DbType.String, 50, programId));
        }

       if(!string.IsNullOrWhiteSpace(state)){
         if(state=="online")
             sql.Append(" and state = 1 ");
         else if(state=="offline")
            sql.Append(" and state = 0 ");
       }
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql),parameters.ToArray())) {
                while (dr.Read()) {
                    PlayerTreeModel m = new PlayerTreeModel();
                    m.Id = dr["id"].ToString();
                    m.Name = dr["name"].ToString();
                    m.DeviceId = dr["deviceId"].ToString();
                    m.CreateTime = "".Equals(dr["createTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["createTime"].ToString());
                    m.State = dr["state"] == DBNull.Value ? 0 : uint.Parse(dr["state"].ToString());
                    m.Variation = dr["variation"] == DBNull.Value ? 0 : int.Parse(dr["variation"].ToString());
                    m.Platform = dr["platform"].ToString();
                    m.GroupId = dr["groupId"].ToString();
                    list.Add(m);
                }
            }
        }
        return list;
    }
  }
}
