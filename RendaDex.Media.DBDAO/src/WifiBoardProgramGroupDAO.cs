/*
 * Manages program-list folders in the wifiboardprogramgroup table, reusing the WifiBoardGroup
 * model that board groups use. Add, Delete and GetAll work on folder rows, and GetGroupPrograms
 * reads the programs filed under one folder from wifiboard_program.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model;
using RendaDex.Media.Model.DB;
using RendaDex.DBUtility;

namespace RendaDex.Media.DBDAO
{
    public class WifiBoardProgramGroupDAO : BaseDAO, IWifiBoardProgramGroup
    {

        /// <summary>
        /// 添加一个新目录
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public int Add(DbConnection conn, WifiBoardGroup m)
        {
            // Only name and parentid are written; the database supplies the id, and the model's
            // modifytime and modifyuser are not stored.
            string sql = "INSERT INTO wifiboardprogramgroup (name,parentid) VALUES(@name, @pid)";
            DbParameter name = DbHelper.MakeInParameter("@name", DbType.String, 255, m.name);
            DbParameter pid = DbHelper.MakeInParameter("@pid", DbType.Int32, 11, m.parentid);

            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, name, pid);
        }

        public int Delete(DbConnection conn, WifiBoardGroup m)
        {
            string sql = string.Format("DELETE FROM wifiboardprogramgroup WHERE id='{0}'", m.id);

            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql);
        }

        /// <summary>
        /// 获取数据库中所有的节目单目录
        /// </summary>
        /// <returns></returns>
        public IList<WifiBoardGroup> GetAll(DbConnection conn)
        {
            string sql = "SELECT * FROM wifiboardprogramgroup";

            using (DbDataReader dr = DbHelper.ExecuteReader(conn, CommandType.Text, sql))
                return FillCollection<WifiBoardGroup>(dr);
        }


        /// <summary>
        /// 根据文规节目单目录编号，取得里面的节目列表
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IList<WifiBoardProgram> GetGroupPrograms(DbConnection con, int id)
        {
            // The join keeps only programs whose categoryid equals this folder's id, and it also
            // requires the folder row to exist, so a missing folder returns no programs; SELECT *
            // returns columns from both tables.
            string sql = string.Format("SELECT * FROM wifiboard_program p JOIN wifiboardprogramgroup g ON p.categoryid = g.id WHERE g.id = {0}", id);
            using (DbDataReader dr = DbHelper.ExecuteReader(con, CommandType.Text, sql))
                return base.FillCollection<WifiBoardProgram>(dr);
        }
    }
}
