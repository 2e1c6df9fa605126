/*
 * Reads and writes the ad_list table, one row per ad list. Each method takes a connection the
 * caller supplies and runs one parameterized statement through DbHelper. The class keeps no state
 * of its own between calls. Query results are copied field by field into AdListModel objects. The
 * modify time is handled on its own: Add writes it, Modify leaves it untouched, and
 * FindAdModifyTime and SetAdModifyTime read and write just that column. Writes report success only
 * when exactly one row was affected.
 */
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;
using RendaDex.Media.Model.SecondaryDB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using RendaDex.DBUtility;

namespace RendaDex.Media.DBDAO
{
    public class AdListDAO : BaseDAO, IAdListDAO
    {
        /// <summary>
        /// Inserts a new ad list under a freshly generated id and returns that id, or an empty
        /// string when the insert did not affect exactly one row.
        /// </summary>
        public string Add(AdListModel model, DbConnection connection)
        {
            // The id is written into the caller's model before the insert runs, so the model still
            // carries it when the insert fails and the method returns an empty string.
            model.Id = NewID();
            string sql = @"insert into ad_list (id,name,type,remark,createUserId,createTime,adModifyTime) values(@id,@name,@type,@remark,@cuser,@ctime,@adModifyTime)";
            DbParameter[] dbp = new DbParameter[]{
                                                     DbHelper.MakeInParameter("@id", DbType.String, 64, model.Id),
                                                     DbHelper.MakeInParameter("@name", DbType.String, 128, model.Name),
                                                     DbHelper.MakeInParameter("@type", DbType.String, 64, model.Type),
                                                     DbHelper.MakeInParameter("@remark", DbType.String, 64, model.Remark),
                                                     DbHelper.MakeInParameter("@cuser", DbType.String, 64, model.CreateUserId),
                                                     DbHelper.MakeInParameter("@ctime", DbType.DateTime, 64, model.CreateTime),
                                                     DbHelper.MakeInParameter("@adModifyTime", DbType.DateTime, 64, model.AdModifyTime),
            };
            int result = DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql, dbp);
            // Callers test for an empty string rather than catching a row count, so any other
            // count, such as 0, reads as failure.
            return (result == 1) ? model.Id : string.Empty;
        }

        /// <summary>
        /// Deletes by id and returns true only when exactly one row went; an unknown id deletes
        /// nothing and yields false.
        /// </summary>
        public bool Delete(string id, DbConnection connection)
        {
            string sql = @"delete from ad_list where id=@id";
            DbParameter[] param = new DbParameter[]{
                 DbHelper.MakeInParameter("@id", DbType.String, 64, id),
            };
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql, param);
        }

        public bool Modify(AdListModel model, DbConnection connection)
        {
            // Only name, type, remark and creator are rewritten. createTime and adModifyTime keep
            // their stored values; the latter is changed through SetAdModifyTime.
            string sql = @"update ad_list set name=@name,type=@type,remark=@remark,createUserId=@cuser where id=@id";
            DbParameter[] dbp = new DbParameter[]{
                                                     DbHelper.MakeInParameter("@id", DbType.String, 64, model.Id),
                                                     DbHelper.MakeInParameter("@name", DbType.String, 128, model.Name),
                                                     DbHelper.MakeInParameter("@type", DbType.String, 64, model.Type),
                                                     DbHelper.MakeInParameter("@remark", DbType.String, 64, model.Remark),
                                                     DbHelper.MakeInParameter("@cuser", DbType.String, 64, model.CreateUserId),
                                                 };
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql, dbp);
        }

        /// <summary>
        /// Returns every ad list, oldest createTime first, together with the creator's user name
        /// from the user table.
        /// </summary>
        public List<AdListModel> FindAll(DbConnection connection)
        {
            //返回所有广告列表信息
            string sql = @"select al.id,al.name,al.type,al.remark,al.createUserId,al.createTime,adModifyTime,u.name as uname from ad_list  al left join user u on al.createUserId=u.id order by al.createTime asc";
            List<AdListModel> list = new List<AdListModel>();
            using (DbDataReader read = DbHelper.ExecuteReader(connection, CommandType.Text, sql))
            {
                while (read.Read())
                {
                    AdListModel item = new AdListModel();
                    item.Id = read["id"].ToString();
                    item.Name = read["name"].ToString();
                    item.Type = read["type"].ToString();
                    item.Remark = read["remark"].ToString();
                    item.CreateUserId = read["createUserId"].ToString();
                    // Both time columns are turned into text and parsed back with DateTime.Parse,
                    // so they must come out in a form the current culture can parse.
                    item.CreateTime = DateTime.Parse(read["createTime"].ToString());
                    item.AdModifyTime = DateTime.Parse(read["adModifyTime"].ToString());
                    item.CreateUserName = read["uname"].ToString();
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the single list with the given id, or null when no row matches. Only the first
        /// row is read. CreateUserName is not set, because the query does not select the joined
        /// user name.
        /// </summary>
        public AdListModel FindById(string id, DbConnection connection)
        {
            string sql = @"select al.id,al.name,al.type,al.remark,al.createUserId,al.createTime,al.adModifyTime from ad_list al left join user u on al.createUserId=u.id where al.id = @id order by al.createTime asc ";
            DbParameter[] dbp = new DbParameter[]{                
                                                     DbHelper.MakeInParameter("@id", DbType.String, 64, id)
                                                 };
            AdListModel model = null;
            using (DbDataReader read = DbHelper.ExecuteReader(connection, CommandType.Text, sql, dbp))
            {
                if (read.Read())
                {
                    model = new AdListModel();
                    model.Id = read["id"].ToString();
                    model.Name = read["name"].ToString();
                    model.Type = read["type"].ToString();
                    model.Remark = read["remark"].ToString();
                    model.CreateUserId = read["createUserId"].ToString();
                    model.CreateTime = DateTime.Parse(read["createTime"].ToString());
                    model.AdModifyTime = DateTime.Parse(read["adModifyTime"].ToString());
                }
            }
            return model;
        }

        /// <summary>
        /// Matches the name exactly and can return several lists, or an empty list when none match.
        /// The creator's name is not filled in here.
        /// </summary>
        public List<AdListModel> FindByName(string name, DbConnection connection)
        {
            string sql = @"select id,name,type,remark, createUserId,createTime,adModifyTime from ad_list where name = @name";
            DbParameter[] dbp = new DbParameter[]{
                                                     DbHelper.MakeInParameter("@name", DbType.String, 128, name)
                                                 };

            List<AdListModel> list = new List<AdListModel>();
            using (DbDataReader read = DbHelper.ExecuteReader(connection, CommandType.Text, sql, dbp))
            {
                while (read.Read())
                {
                    AdListModel item = new AdListModel();
                    item.Id = read["id"].ToString();
                    item.Name = read["name"].ToString();
                    item.Type = read["type"].ToString();
                    item.Remark = read["remark"].ToString();
                    item.CreateUserId = read["createUserId"].ToString();
                    item.CreateTime = DateTime.Parse(read["createTime"].ToString());
                    item.AdModifyTime = DateTime.Parse(read["adModifyTime"].ToString());
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Reads only the modify time of one list.
        /// </summary>
        public DateTime FindAdModifyTime(string id, DbConnection connection)
        {
            string sql = @"select adModifyTime from ad_list where id = @id";
            DbParameter[] dbp = new DbParameter[]{
                                                     DbHelper.MakeInParameter("@id", DbType.String, 64, id)
                                                     };
            // ExecuteScalar gives null when no row matches. That case is returned as
            // DateTime.MinValue, so callers compare against that value instead of null.
            object adModifyTime = DbHelper.ExecuteScalar(connection, CommandType.Text, sql, dbp);
            if (adModifyTime != null)
            {
                return DateTime.Parse(adModifyTime.ToString());
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Overwrites only adModifyTime and returns true when exactly one row was updated; an
        /// unknown id gives false.
        /// </summary>
        public bool SetAdModifyTime(string id, DateTime adModifyTime, DbConnection connection)
        {
            string sql = "update ad_list set adModifyTime=@adModifyTime where id = @id";
            DbParameter[] dbp = new DbParameter[]{
                                                     DbHelper.MakeInParameter("@adModifyTime", DbType.DateTime, 64, adModifyTime),
                                                     DbHelper.MakeInParameter("@id", DbType.String, 64, id)
                                                 };
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql, dbp);
        }

        /// <summary>
        /// Returns the lists created by one user, each with that user's name from the join, in no
        /// specified order.
        /// </summary>
        public List<AdListModel> FindByUserId(string userId, DbConnection connection)
        {
            string sql =
                "select al.id,al.name,al.type,al.remark, al.createUserId,al.createTime,adModifyTime,u.name as uname from ad_list  " +
                "al left join user u on al.createUserId=u.id where al.createUserId=@cuser";
            DbParameter[] dbp = new DbParameter[]{
                                                     DbHelper.MakeInParameter("@cuser", DbType.String, 64, userId),
                                             };
            List<AdListModel> list = new List<AdListModel>();
            using (DbDataReader read = DbHelper.ExecuteReader(connection, CommandType.Text, sql, dbp))
            {
                while (read.Read())
                {
                    AdListModel item = new AdListModel();
                    item.Id = read["id"].ToString();
                    item.Name = read["name"].ToString();
                    item.Type = read["type"].ToString();
                    item.Remark = read["remark"].ToString();
                    // Taken from the argument rather than the row; the where clause makes the two
                    // equal.
                    item.CreateUserId = userId;
                    item.CreateTime = DateTime.Parse(read["createTime"].ToString());
                    item.AdModifyTime = DateTime.Parse(read["adModifyTime"].ToString());
                    item.CreateUserName = read["uname"].ToString();
                    list.Add(item);
                }
            }
            return list;
        }
    }
}
