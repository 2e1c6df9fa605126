/*
 * Stores name/value attributes per user in the user_attr table, with a description kept beside
 * each name and each value. Find, Delete and Count select rows by userId and attribute name, and
 * Count also by value. Add inserts one row with an id the caller provides. Every statement goes
 * through PrepareSql and DbHelper on the caller's connection.
 */
using System;
using System.Collections.Generic; 
using System.Linq;

using RendaDex.DBUtility;
using RendaDex.Media.Model.DB;
using System.Data;
using RendaDex.Media.IDAO;
using System.Data.Common;
namespace RendaDex.Media.DBDAO
{
    public class UserAttrDAO : BaseDAO, IUserAttr
    {
        /// <summary>
        /// Returns all rows for the user and name, because the pair is not treated as unique here;
        /// none found gives an empty list.
        /// </summary>
        public List<UserAttrModel> Find(string userId, string name, DbConnection conn)
        {
            var list = new List<UserAttrModel>();
            string sql = "select id,userId,name,value,nameDesc,valueDesc from user_attr where userId=@userId and name=@Name";
            DbParameter[] paramArr ={ DbHelper.MakeInParameter("@userId", DbType.String, 64, userId), 
                                      DbHelper.MakeInParameter("@name", DbType.String, 64, name) };
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, PrepareSql(sql), paramArr))
            {
                while (reader.Read())
                {
                    // Columns are copied by hand rather than through DbHelper.MappingModel; a NULL
                    // column becomes an empty string, because DBNull.ToString() returns
                    // string.Empty.
                    var userModel = new UserAttrModel();
                    userModel.Id = reader["id"].ToString();
                    userModel.UserId = reader["userId"].ToString();
                    userModel.Name = reader["name"].ToString();
                    userModel.Value = reader["value"].ToString();
                    userModel.NameDesc = reader["nameDesc"].ToString();
                    userModel.ValueDesc = reader["valueDesc"].ToString();
                    list.Add(userModel);
                }
            }
            return list;
        }
        public bool Delete(string userId, string name, DbConnection conn)
        {
            string sql = "delete  from user_attr where userId=@userId and name=@Name";
            DbParameter[] paramArr ={ DbHelper.MakeInParameter("@userId", DbType.String, 64, userId), 
                                      DbHelper.MakeInParameter("@name", DbType.String, 64, name) };
            // True when at least one row was removed, so a name stored with several values is
            // cleared in one call; if nothing matches, the result is false.
            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, PrepareSql(sql), paramArr) > 0;
        }
        public bool Add(UserAttrModel model, DbConnection conn)
        {
            string sql = "insert into user_attr (id,userId,name,value,nameDesc,valueDesc) values(@id,@userId,@name,@value,@nameDesc,@valueDesc)";
            DbParameter[] paramArr ={DbHelper.MakeInParameter("@id", DbType.String, 64, model.Id), 
                                     DbHelper.MakeInParameter("@userId", DbType.String, 64, model.UserId), 
                                     DbHelper.MakeInParameter("@name", DbType.String, 64, model.Name),
                                     DbHelper.MakeInParameter("@value", DbType.String, 256, model.Value),
                                     DbHelper.MakeInParameter("@nameDesc", DbType.String, 256, model.NameDesc),
                                     DbHelper.MakeInParameter("@valueDesc", DbType.String, 256, model.ValueDesc)
                                   };
            // True only when exactly one row was inserted; the key is model.Id as given, with
            // nothing generated here.
            return 1 == DbHelper.ExecuteNonQuery(conn, CommandType.Text, PrepareSql(sql), paramArr);
        }

        /// <summary>
        /// Counts rows matching the user, the name and the exact value; zero means the user has no
        /// such value.
        /// </summary>
        public long Count(string userId, string name, string value, DbConnection conn)
        {
            string sql = "select count(*) from user_attr where userId=@userId and name=@Name and value=@value";
            DbParameter[] paramArr ={ DbHelper.MakeInParameter("@userId", DbType.String, 64, userId), 
                                      DbHelper.MakeInParameter("@name", DbType.String, 64, name),
                                      DbHelper.MakeInParameter("@value", DbType.String, 64, value)};
            // count(*) always yields one scalar, which Convert.ToInt64 widens to long whatever
            // numeric type the provider returns.
            return Convert.ToInt64((DbHelper.ExecuteScalar(conn, CommandType.Text, PrepareSql(sql), paramArr)));
        }
    }
}
