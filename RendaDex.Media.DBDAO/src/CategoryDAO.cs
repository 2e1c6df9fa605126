/*
 * Stores and reads category rows (id, name, type, remark) through DbHelper, with every statement
 * parameterised, passed through the inherited PrepareSql and run on a connection the caller
 * supplies. Add first asks Count whether a row with the same name and type exists, and inserts
 * only when none does. So a name may repeat across types but not within one type. Write methods
 * report success either as a returned id or as a boolean built from the affected-row count. Read
 * methods build a new CategoryModel for each row, and a null column becomes an empty string
 * because DBNull.ToString() yields an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;
using RendaDex.DBUtility;

namespace RendaDex.Media.DBDAO
{
    public class CategoryDAO : BaseDAO, ICategoryDAO
    {
        #region ICategoryDAO 成员

        /// <summary>
        /// Returns an empty string when the name/type pair is already taken, or when the insert
        /// does not affect exactly one row. Otherwise it returns model.Id. The id comes from the
        /// model and is not generated here.
        /// </summary>
        public string Add(CategoryModel model, DbConnection connection)
        {
            // 此分组名已存在
            if (Count(model.Name, model.Type, connection) > 0)
                return String.Empty;
 
            var str = new StringBuilder(100);
            str.Append("insert into category (id,name,type,remark)");
            str.Append(" values (@id,@name,@type,@remark)");
            // All four values are sent as strings of at most 64 characters, matching the
            // parameters used by Modify.
            DbParameter[] parameters = new DbParameter[]
            { 
                DbHelper.MakeInParameter("@id", DbType.String, 64, model.Id), 
                DbHelper.MakeInParameter("@name", DbType.String, 64, model.Name), 
                DbHelper.MakeInParameter("@type", DbType.String, 64, model.Type),
                DbHelper.MakeInParameter("@remark", DbType.String, 64, model.Remark)
            };
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(str), parameters) ? model.Id : String.Empty;
        }

        /// <summary>
        /// Returns true only when exactly one row had this id, so an unknown id gives false.
        /// </summary>
        public bool Delete(string id, DbConnection connection)
        {
            var str = "delete from category where id=@id";
            DbParameter[] parameters = new DbParameter[]
            { 
                DbHelper.MakeInParameter("@id", DbType.String, 64, id), 
            };
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(str), parameters);
        }

        /// <summary>
        /// Returns every category in whatever order the database yields, or an empty list when the
        /// table is empty.
        /// </summary>
        public List<CategoryModel> List(DbConnection connection)
        {
            var sql = "select id,name,type,remark from category";
            var list = new List<CategoryModel>();
           
            using (var dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql)))
            {
                while (dr.Read())
                {
                    CategoryModel model = new CategoryModel();
                    model.Id = dr["id"].ToString();
                    model.Name = dr["name"].ToString();
                    model.Type = dr["type"].ToString();
                    model.Remark = dr["remark"].ToString();
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// Overwrites name, type and remark of the row whose id is model.Id, and returns true only
        /// when exactly one row changed. Unlike Add, it runs no Count check before writing.
        /// </summary>
        public bool Modify(CategoryModel model, DbConnection connection)
        {
            var sql = "update category set name=@name, type=@type,remark=@remark where id=@id";
            DbParameter[] parameters = new DbParameter[]
            { 
                DbHelper.MakeInParameter("@id", DbType.String, 64, model.Id), 
                DbHelper.MakeInParameter("@name", DbType.String, 64, model.Name), 
                DbHelper.MakeInParameter("@type", DbType.String, 64, model.Type),
                DbHelper.MakeInParameter("@remark", DbType.String, 64, model.Remark)
            };
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters);
        }


        /// <summary>
        /// Counts rows whose name and type both match, and Add treats any result above zero as a
        /// duplicate. The scalar is converted with Convert.ToInt32 before it is widened to the long
        /// return type.
        /// </summary>
        public long Count(string name, string type, DbConnection connection)
        {
            var sql = "select count(*) from category where name=@name and type=@type";
            DbParameter[] parameters = new DbParameter[]
            { 
                DbHelper.MakeInParameter("@name", DbType.String, 64, name), 
                DbHelper.MakeInParameter("@type", DbType.String, 64, type)
            };
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sql), parameters));
        }

        /// <summary>
        /// Lists the categories of one type, or returns an empty list when none match.
        /// </summary>
        public List<CategoryModel> FindByType(string type, DbConnection connection)
        {
            var sql = "select id,name,type,remark from category where type=@type";
            DbParameter[] parameters = new DbParameter[]
            { 
                DbHelper.MakeInParameter("@type", DbType.String, 64, type), 
            };
            List<CategoryModel> list = new List<CategoryModel>();
            using (DbDataReader dr = DbHelper .ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parameters))
            {
                while (dr.Read())
                {
                    CategoryModel model = new CategoryModel();
                    model.Id = dr["id"].ToString();
                    model.Name = dr["name"].ToString();
                    model.Type = dr["type"].ToString();
                    model.Remark = dr["remark"].ToString();
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the categories of the given type that have at least one program with
        /// createUserId equal to userId, plus every category whose remark equals userId, whatever
        /// its type. The left join yields one row per matching program. For example, a category
        /// with three programs by that user gives three joined rows, and distinct folds them into
        /// one.
        /// </summary>
        public List<CategoryModel> FindByTypeUserId(string type, string userId, DbConnection connection)
        {
            var sql = "select distinct c.id,c.name,c.type,c.remark from category as c left join program as p on p.categoryId = c.id where (c.type=@type and p.createUserId=@userId) or (c.remark=@userId)";       
            DbParameter[] parameters = new DbParameter[]
            { 
                DbHelper.MakeInParameter("@type", DbType.String, 64, type),
                DbHelper.MakeInParameter("@userId", DbType.String, 64, userId)
            };
            List<CategoryModel> list = new List<CategoryModel>();
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parameters))
            {
                while (dr.Read())
                {
                    CategoryModel model = new CategoryModel();
                    model.Id = dr["id"].ToString();
                    model.Name = dr["name"].ToString();
                    model.Type = dr["type"].ToString();
                    model.Remark = dr["remark"].ToString();
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// Reads at most the first matching row and returns null when the id is absent, so callers
        /// must check the result for null.
        /// </summary>
        public CategoryModel FindById(string id, DbConnection connection)
        {
            var sql = "select id,name,type,remark from category where id=@id";
            DbParameter[] parameters = new DbParameter[]
            { 
                DbHelper.MakeInParameter("@id", DbType.String, 64, id), 
            };
            CategoryModel model = null;
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parameters))
            {
                if (dr.Read())
                {
                    model = new CategoryModel();
                    model.Id = dr["id"].ToString();
                    model.Name = dr["name"].ToString();
                    model.Type = dr["type"].ToString();
                    model.Remark = dr["remark"].ToString();
                }
            }
            return model;
        }

        /// <summary>
        /// Removes every category whose id appears in the list, and returns true when at least one
        /// row was deleted. The ids are joined into one string, so a and b become "a,b", and
        /// MySQL's FIND_IN_SET matches each row's id against the elements of that string. A null or
        /// empty list becomes an empty string, which matches nothing and gives false.
        /// </summary>
        public bool Delete(List<string> ids, DbConnection connection)
        {
            var str = "delete from category where FIND_IN_SET(id, @ids) ";
            DbParameter parameter = DbHelper.MakeInParameter("@ids", DbType.String, 1000, string.Join(",", (ids ?? new List<string>()).ToArray()));
            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(str), new DbParameter[] { parameter });
        }
        #endregion
    }
}
