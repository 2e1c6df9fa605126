/*
 * Stores board groups in the wifiboardgroup table, each with a name and a parentid. Initialize
 * seeds a group under a fixed id, Add creates a group without an id, Rename changes name and
 * modify time, and the reads map rows through BaseDAO's fill helpers. Every call runs on the
 * caller's DbConnection.
 */
using RendaDex.Media.IDAO;
using System;
using System.Collections.Generic;
using RendaDex.Media.Model.DB;
using RendaDex.DBUtility;
using System.Data.Common;
using System.Data;

namespace RendaDex.Media.DBDAO
{
    internal class WifiBoardGroupDAO : BaseDAO, IWifiBoardGroupDAO
    {
        #region IDocumentGroup 成员

        public int Initialize(DbConnection conn, WifiBoardGroup m)
        {
            // The single row is drawn from DUAL only when no group has @id yet, so calling
            // Initialize again with the same id inserts nothing; @id appears twice but needs only
            // one parameter.
            string sql = "INSERT INTO wifiboardgroup (id, `name`) SELECT @id, @name FROM DUAL\r\nWHERE NOT EXISTS(SELECT 1 FROM wifiboardgroup WHERE id=@id)";
            DbParameter id = DbHelper.MakeInParameter("@id",DbType.Int32,11,m.id);
            DbParameter name = DbHelper.MakeInParameter("@name",DbType.String,255,m.name);
            try
            {
                return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, id, name);
            }
            catch (DbException ex)
            {
                // Database errors become -1, which keeps them apart from the count a normal run
                // returns.
                return -1;
            }
        }

        /// <summary>
        /// 添加一个新目录
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public int Add(DbConnection conn,WifiBoardGroup m)
        {
            // The id is left out so the database supplies it; modifytime and modifyuser are
            // written exactly as the model holds them.
            string sql = "INSERT INTO wifiboardgroup (name,parentid,modifytime,modifyuser) VALUES(@name, @pid, @time, @user)";
            DbParameter name = DbHelper.MakeInParameter("@name", DbType.String, 255, m.name);
            DbParameter pid = DbHelper.MakeInParameter("@pid", DbType.Int32, 11, m.parentid);
            DbParameter time = DbHelper.MakeInParameter("@time", DbType.DateTime, 0, m.modifytime);
            DbParameter user = RendaDex.DBUtility.DbHelper.MakeInParameter("@user", System.Data.DbType.String, 255, m.modifyuser);

            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, name, pid,time,user);
        }

        public int Delete(DbConnection conn, WifiBoardGroup m)
        {
            // Deletes only this group's own row; rows whose parentid refers to it are left to
            // whatever the schema enforces.
            string sql = string.Format("DELETE FROM wifiboardgroup WHERE id={0}",m.id);

            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql);
        }

        /// <summary>
        /// 根据编号获取目录
        /// </summary>
        /// <returns></returns>
        public WifiBoardGroup Get(DbConnection conn, int id)
        {
            string sql = string.Format("SELECT * FROM wifiboardgroup WHERE id = {0}", id);
            using (DbDataReader dr = DbHelper.ExecuteReader(conn, CommandType.Text, sql))
                return FillObject<WifiBoardGroup>(dr);
        }

        /// <summary>
        /// 获取数据库中所有的目录
        /// </summary>
        /// <returns></returns>
        public List<WifiBoardGroup> GetAll(DbConnection conn)
        {
            string sql = "SELECT * FROM wifiboardgroup";

            using (DbDataReader dr = DbHelper.ExecuteReader(conn, CommandType.Text, sql))
                return FillCollection<WifiBoardGroup>(dr);
        }

        public int Rename(DbConnection conn, WifiBoardGroup m)
        {
            // Unlike the data-context rename, the new modify time comes from m.modifytime rather
            // than the clock, so the caller must set it first.
            string sql = "UPDATE wifiboardgroup SET name=@name, modifytime=@time WHERE id=@id";
            DbParameter name = DbHelper.MakeInParameter("@name", DbType.String, 255, m.name);
            DbParameter time = DbHelper.MakeInParameter("@time", DbType.DateTime, 255, m.modifytime);
            DbParameter id = DbHelper.MakeInParameter("@id", DbType.Int32, 255, m.id);

            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, name, time, id);
        }

        public int Update(DbConnection conn, WifiBoardGroup m)
        {
            // This method always throws; group changes go through Rename.
            throw new NotSupportedException();
        }
        #endregion
    }
}
