/*
 * Stores and looks up media resource records in the resources table as ResourceModel objects, each
 * call running on the caller's DbConnection. Every write and every lookup by path lowercases the
 * path first, so "D:\Media\A.mp4" is stored and searched as "d:\media\a.mp4". Writes return the
 * affected row count. Single lookups return null when nothing matches, and list lookups return an
 * empty list. Folder lookups and GetCount match by path prefix with LIKE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data;
using RendaDex.DBUtility;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.DBDAO
{
	/// <summary>
	/// 插放资料库接口
	/// </summary>
	public class ResourceDAO : BaseDAO, IResourceDAO
	{
		/// <summary>
		/// The caller must supply a non-zero Id, since the database gets exactly model.Id; 0 is
		/// rejected with ArgumentNullException naming "model". Path must not be null because it is
		/// lowercased before binding. The return value is the inserted row count, and the SQL text
		/// is used directly without PrepareSql.
		/// </summary>
		public int Insert(ResourceModel model, DbConnection connection)
		{
			if (model.Id == 0) {
				throw new ArgumentNullException("model");
			}
			StringBuilder strSql = new StringBuilder();
			strSql.Append("INSERT INTO resources");
			strSql.Append("(Id, name, path, size, extension, category, hash, modifyTime, modifyUser, duration,state)");
			strSql.Append(" VALUES (@id,@name,@path,@size, @ext, @cat,@hash,@mtime,@muser,@dur,@state)");
			
			DbParameter[] parameters = {
				DbHelper.MakeInParameter("@id", DbType.Int64,64,model.Id),
				DbHelper.MakeInParameter("@name", DbType.String,64,model.Name),
				DbHelper.MakeInParameter("@path", DbType.String,200,model.Path.ToLower()),
				DbHelper.MakeInParameter("@size", DbType.Int64,8,model.Size),
				DbHelper.MakeInParameter("@ext", DbType.String,20,model.Extension),
				DbHelper.MakeInParameter("@cat", DbType.String,50,model.Category),
				DbHelper.MakeInParameter("@hash", DbType.String,50,model.Hash),
				DbHelper.MakeInParameter("@mtime", DbType.DateTime,0,model.ModifyTime),
				DbHelper.MakeInParameter("@muser", DbType.String,50,model.ModifyUser),
				DbHelper.MakeInParameter("@dur", DbType.Decimal,0,model.Duration),
				DbHelper.MakeInParameter("@state", DbType.Int32,4,model.State)
				};
			return DbHelper.ExecuteNonQuery(connection, CommandType.Text,
				strSql.ToString(), parameters);
		}
		
		/// <summary>
		/// Overwrites every column of the row with this Id and returns 0 when no row has it. An Id
		/// of 0 is rejected, this time with ArgumentException.
		/// </summary>
		public int Update(ResourceModel model, DbConnection connection)
		{
			if (model.Id == 0) throw new ArgumentException("ResourceModel.Id");
			StringBuilder strSql = new StringBuilder();
			strSql.Append("UPDATE resources SET ");
			strSql.Append("name=@name, path=@path, size=@size,extension=@ext");
			strSql.Append(",category=@cat,hash=@hash, modifyTime=@mtime, modifyUser=@muser,duration=@dur,state=@state");
			strSql.Append(" WHERE Id=@id");
			
			DbParameter[] parameters = {
				DbHelper.MakeInParameter("@id", DbType.Int64,8,model.Id),
				DbHelper.MakeInParameter("@name", DbType.String,64,model.Name),
				DbHelper.MakeInParameter("@path", DbType.String,200,model.Path.ToLower()),
				DbHelper.MakeInParameter("@size", DbType.Int64,8,model.Size),
				DbHelper.MakeInParameter("@ext", DbType.String,20,model.Extension),
				DbHelper.MakeInParameter("@cat", DbType.String,50,model.Category),
				DbHelper.MakeInParameter("@hash", DbType.String,50,model.Hash),
				DbHelper.MakeInParameter("@mtime", DbType.DateTime,0,model.ModifyTime),
				DbHelper.MakeInParameter("@muser", DbType.String,50,model.ModifyUser),
				DbHelper.MakeInParameter("@dur", DbType.Decimal,0,model.Duration),
				DbHelper.MakeInParameter("@state", DbType.Int32,4,model.State)
				};
			return DbHelper.ExecuteNonQuery(connection, CommandType.Text,
				strSql.ToString(), parameters);
		}
		
		/// <summary>
		/// Runs one UPDATE per model and returns the sum of their counts; for example, three models
		/// of which two exist give 2. There is no zero-Id check here, and path is bound with size
		/// 1000 rather than the 200 of the single-model Update. An exception partway through leaves
		/// the earlier updates applied.
		/// </summary>
		public int Update(List<ResourceModel> modes, DbConnection connection)
		{
			int result = 0;
			foreach (ResourceModel model in modes)
			{
				StringBuilder strSql = new StringBuilder();
				strSql.Append("UPDATE resources SET ");
				strSql.Append("name=@name, path=@path, size=@size,extension=@ext");
				strSql.Append(",category=@cat,hash=@hash, modifyTime=@mtime, modifyUser=@muser,duration=@dur,state=@state");
				strSql.Append(" WHERE Id=@id");
			
				DbParameter[] parameters = {
				DbHelper.MakeInParameter("@id", DbType.Int64,8,model.Id),
				DbHelper.MakeInParameter("@name", DbType.String,64,model.Name),
				DbHelper.MakeInParameter("@path", DbType.String,1000,model.Path.ToLower()),
				DbHelper.MakeInParameter("@size", DbType.Int64,8,model.Size),
				DbHelper.MakeInParameter("@ext", DbType.String,20,model.Extension),
				DbHelper.MakeInParameter("@cat", DbType.String,50,model.Category),
				DbHelper.MakeInParameter("@hash", DbType.String,50,model.Hash),
				DbHelper.MakeInParameter("@mtime", DbType.DateTime,0,model.ModifyTime),
				DbHelper.MakeInParameter("@muser", DbType.String,50,model.ModifyUser),
				DbHelper.MakeInParameter("@dur", DbType.Decimal,0,model.Duration),
				DbHelper.MakeInParameter("@state", DbType.Int32,4,model.State)
				};
				result += DbHelper.ExecuteNonQuery(connection, CommandType.Text,
				strSql.ToString(), parameters);
			}
			return result;
		}

        /// <summary>
        /// Changes only the state column of one row and passes its SQL through PrepareSql, unlike
        /// the full updates.
        /// </summary>
        public int UpdateState(long id, int state, DbConnection connection)
        {
            string strSql = @"UPDATE resources SET [state]=@state WHERE Id=@id";
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@id", DbType.Int64,8,id),
                DbHelper.MakeInParameter("@state", DbType.Int32,4,state)
				};
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text,
                PrepareSql(strSql), parameters);
        }

        /// <summary>
        /// Matches on the lowercased path, so every row sharing that path gets the new state and
        /// the count can exceed 1.
        /// </summary>
        public int UpdateState(string path, int state, DbConnection connection)
        {
            string strSql = @"UPDATE resources SET [state]=@state WHERE path=@path";
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@path", DbType.String,1000,path.ToLower()),
                DbHelper.MakeInParameter("@state", DbType.Int32,4,state)
				};
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text,
                PrepareSql(strSql), parameters);
        }
		
		/// <summary>
		/// Returns 1 when the row existed and 0 otherwise.
		/// </summary>
		public int Delete(long id, DbConnection connection)
		{
			string strSql = @"DELETE FROM resources WHERE Id=@id";
			DbParameter[] parameters = {
				DbHelper.MakeInParameter("@id",DbType.Int64,8,id)
			};
			return DbHelper.ExecuteNonQuery(connection, CommandType.Text,
				strSql, parameters);
		}
		
		public int Delete(List<long> ids, DbConnection connection)
		{
			// 阻止清空整表的可能性
			if (ids.Count == 0) return 0;
			StringBuilder strSql = new StringBuilder();
			// The ids are numbers, so they are written into the SQL text rather than bound; for
			// example, {3, 7} becomes "DELETE FROM resources WHERE Id IN (3,7)".
			strSql.Append("DELETE FROM resources WHERE Id IN (");
			strSql.Append(string.Join(",", ids.ToArray()));
			strSql.Append(")");
			return DbHelper.ExecuteNonQuery(connection, CommandType.Text,
				strSql.ToString());
		}

        /// <summary>
        /// Removes every row whose stored path equals the lowercased argument; a null path throws
        /// before any query runs.
        /// </summary>
        public int Delete(string path, DbConnection connection)
        {
            string strSql = @"DELETE FROM resources WHERE path=@path";
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@path",DbType.String,0,path.ToLower())
			};
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text,
                strSql, parameters);
        }
		
		/// <summary>
		/// Loads the whole table into memory. Each column is parsed from its string form, so a
		/// DBNull in id, size, modifyTime, duration or state throws FormatException.
		/// </summary>
		public List<ResourceModel> FindAll(DbConnection connection)
		{
			List<ResourceModel> listResult = new List<ResourceModel>();
			string strSql = "SELECT * FROM resources";
			using(DbDataReader dataReadr = DbHelper.ExecuteReader(connection, CommandType.Text, strSql))
			{
				ResourceModel model = null;
				while (dataReadr.Read() == true) {
					model = new ResourceModel();					
					model.Id = Int64.Parse(dataReadr["id"].ToString());
					model.Name = dataReadr["name"].ToString();
					model.Path = dataReadr["path"].ToString();
					model.Size = Int64.Parse(dataReadr["size"].ToString());
					model.Extension = dataReadr["extension"].ToString();
					model.Category = dataReadr["category"].ToString();
					model.Hash = dataReadr["hash"].ToString();
					model.ModifyTime = DateTime.Parse(dataReadr["modifyTime"].ToString());
					model.ModifyUser = dataReadr["modifyUser"].ToString();
					model.Duration = decimal.Parse(dataReadr["duration"].ToString());
					model.State = int.Parse(dataReadr["state"].ToString());
					listResult.Add(model);
				}
			}
			return listResult;
		}
		
		/// <summary>
		/// Maps only the first row read; because Id is the key, there is at most one.
		/// </summary>
		public ResourceModel Find(long id, DbConnection connection)
		{
			ResourceModel result = null;
			string strSql = @"SELECT * FROM resources WHERE Id=@id";
			DbParameter[] parameters = {
				DbHelper.MakeInParameter("@id",DbType.Int64,8,id)
			};
			using (DbDataReader dataReadr = DbHelper.ExecuteReader(connection,
				CommandType.Text,
				strSql,
				parameters))
			{
				if (dataReadr.Read() == true) {
					result = new ResourceModel();
					result.Id = Int64.Parse(dataReadr["id"].ToString());
					result.Name = dataReadr["name"].ToString();
					result.Path = dataReadr["path"].ToString();
					result.Size = Int64.Parse(dataReadr["size"].ToString());
					result.Extension = dataReadr["extension"].ToString();
					result.Category = dataReadr["category"].ToString();
					result.Hash = dataReadr["hash"].ToString();
					result.ModifyTime = DateTime.Parse(dataReadr["modifyTime"].ToString());
					result.ModifyUser = dataReadr["modifyUser"].ToString();
					result.Duration = decimal.Parse(dataReadr["duration"].ToString());
					result.State = int.Parse(dataReadr["state"].ToString());
				}
			}
			return result;
		}

        /// <summary>
        /// Only the first matching row is mapped. If several rows share the path, which one comes
        /// back depends on the order the database returns them in.
        /// </summary>
        public ResourceModel Find(string path, DbConnection connection)
        {
            ResourceModel result = null;
            string strSql = @"SELECT * FROM resources WHERE path=@path";
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@path",DbType.String,1000,path.ToLower())
			};
            using (DbDataReader dataReadr = DbHelper.ExecuteReader(connection,
                CommandType.Text,
                PrepareSql(strSql),
                parameters))
            {
                if (dataReadr.Read() == true)
                {
                    result = new ResourceModel();
                    result.Id = Int64.Parse(dataReadr["id"].ToString());
                    result.Name = dataReadr["name"].ToString();
                    result.Path = dataReadr["path"].ToString();
                    result.Size = Int64.Parse(dataReadr["size"].ToString());
                    result.Extension = dataReadr["extension"].ToString();
                    result.Category = dataReadr["category"].ToString();
                    result.Hash = dataReadr["hash"].ToString();
                    result.ModifyTime = DateTime.Parse(dataReadr["modifyTime"].ToString());
                    result.ModifyUser = dataReadr["modifyUser"].ToString();
                    result.Duration = decimal.Parse(dataReadr["duration"].ToString());
                    result.State = int.Parse(dataReadr["state"].ToString());
                }
            }
            return result;
        }

		/// <summary>
		/// 查找某个文件夹下的全部文件（递归）
		/// </summary>
		/// <param name="folderPath"></param>
		/// <param name="connection"></param>
		/// <returns></returns>
		public List<ResourceModel> FindAllByfolderPath(string folderPath, DbConnection connection)
		{
			List<ResourceModel> listResult = new List<ResourceModel>();
            // Prefix match: "d:\media\" returns files in that folder and in every nested
            // subfolder. A folderPath without a trailing separator, such as "d:\med", also matches
            // "d:\media2\...", and '%' or '_' inside folderPath act as LIKE wildcards.
            string strSql = string.Format(@"SELECT * FROM resources where path like concat(@folderPath,'%')");
			DbParameter[] parameters = {
				DbHelper.MakeInParameter("@folderPath",DbType.String,1000,folderPath.ToLower())
			};
			using (DbDataReader dataReadr = DbHelper.ExecuteReader(connection,
				CommandType.Text,
				strSql,
				parameters))
			{
				ResourceModel model = null;
				while (dataReadr.Read() == true) {
					model = new ResourceModel();					
					model.Id = Int64.Parse(dataReadr["id"].ToString());
					model.Name = dataReadr["name"].ToString();
					model.Path = dataReadr["path"].ToString();
					model.Size = Int64.Parse(dataReadr["size"].ToString());
					model.Extension = dataReadr["extension"].ToString();
					model.Category = dataReadr["category"].ToString();
					model.Hash = dataReadr["hash"].ToString();
					model.ModifyTime = DateTime.Parse(dataReadr["modifyTime"].ToString());
					model.ModifyUser = dataReadr["modifyUser"].ToString();
					model.Duration = decimal.Parse(dataReadr["duration"].ToString());
					model.State = int.Parse(dataReadr["state"].ToString());
					listResult.Add(model);
				}
			}
			return listResult;
		}
		
		/// <summary>
		/// A null or empty likePath counts every row; otherwise it counts paths starting with the
		/// lowercased prefix. The table name is written in braces here, unlike the other queries,
		/// and the text goes through PrepareSql before it runs. The scalar result is converted with
		/// Convert.ToInt32.
		/// </summary>
		public int GetCount(string likePath, DbConnection connection)
		{
			string strSql = "SELECT COUNT(id) FROM {resources} ";
			if (!string.IsNullOrEmpty(likePath)) {
				// Lowercasing keeps this prefix consistent with the lowercased paths that Insert
				// and Update store.
				strSql += " WHERE path like concat(@path,'%')";
				DbParameter[] parameters = {
				DbHelper.MakeInParameter("@path",DbType.String,128,likePath.ToLower())
			};
		return Convert.ToInt32(DbHelper.ExecuteScalar(connection,
			CommandType.Text,
			PrepareSql(strSql),
			parameters));
			}
			return Convert.ToInt32(DbHelper.ExecuteScalar(connection,
			CommandType.Text,
			PrepareSql(strSql)));
		}
	}
	
}
