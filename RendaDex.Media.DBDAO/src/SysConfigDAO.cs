/*
 * Provides data access for the sysconfig table: each method builds one parameterized SQL
 * statement, runs it through DbHelper on a connection the caller supplies, and turns the result
 * into a bool, a row count, a single SysConfigModel or a list. Insert, update and delete
 * statements are passed through the inherited PrepareSql before running, as are most selects. The
 * prefix-match methods send their SQL text as built instead. Rows are read column by column into
 * SysConfigModel, with null or empty timestamps replaced by DateTime.MinValue. No method opens,
 * closes or keeps the connection, so its lifetime and any transaction belong to the caller.
 */
using System;
using RendaDex.Media.IDAO;
using System.Data.Common;
using System.Text;
using System.Data;
using RendaDex.DBUtility;
using RendaDex.Media.Model.DB;
using System.Collections.Generic;

namespace RendaDex.Media.DBDAO
{
    public class SysConfigDAO : BaseDAO, ISysConfigDAO
    {
        #region ISysConfigDAO 成员

        /// <summary>
        /// Writes every model field into a new row, including both create and modify audit columns,
        /// and returns true when the database reports more than zero affected rows. The declared
        /// sizes (50 for tagkey, 200 for value and name, 2 for state, 4000 for remark) set the
        /// parameter lengths passed to the provider.
        /// </summary>
        public bool Add(SysConfigModel model, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("INSERT into sysconfig (`tagkey`,`value`,`name`,`state`,`remark`,`createTime`,`modifyTime`,`createUserId`,`modifyUserId`) ");
            sbSql.Append(" VALUES (@tagkey,@value,@name,@state,@remark,@createTime,@modifyTime,@createUserId,@modifyUserId)");
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@tagkey", DbType.String, 50, model.TagKey),
                DbHelper.MakeInParameter("@value", DbType.String, 200, model.Value),
                DbHelper.MakeInParameter("@name", DbType.String, 200, model.Name),
                DbHelper.MakeInParameter("@state", DbType.String, 2, model.State),
                DbHelper.MakeInParameter("@remark", DbType.String, 4000, model.Remark),
                DbHelper.MakeInParameter("@createTime", DbType.DateTime, 64, model.CreateTime),
                DbHelper.MakeInParameter("@modifyTime", DbType.DateTime, 64, model.ModifyTime),
                DbHelper.MakeInParameter("@createUserId", DbType.String, 64, model.CreateUserId),
                DbHelper.MakeInParameter("@modifyUserId", DbType.String, 64, model.ModifyUserId)
            };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters) > 0;
        }

        /// <summary>
        /// Rewrites value, name, state, remark and the modify audit fields of every row whose
        /// tagkey matches model.TagKey. createTime and createUserId are not in the SET list, so
        /// they keep their stored values. Returns true when any row is reported as affected.
        /// </summary>
        public bool UpdateByTagkey(SysConfigModel model, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update sysconfig set `value`=@value,`name`=@name,`state`=@state,`remark`=@remark,`modifyTime`=@modifyTime,`modifyUserId`=@modifyUserId where `tagkey`=@tagkey");
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@tagkey", DbType.String, 50, model.TagKey),
                DbHelper.MakeInParameter("@value", DbType.String, 200, model.Value),
                DbHelper.MakeInParameter("@name", DbType.String, 200, model.Name),
                DbHelper.MakeInParameter("@state", DbType.String, 2, model.State),
                DbHelper.MakeInParameter("@remark", DbType.String, 4000, model.Remark),
                DbHelper.MakeInParameter("@modifyTime", DbType.DateTime, 0, model.ModifyTime),
                DbHelper.MakeInParameter("@modifyUserId", DbType.String, 64, model.ModifyUserId)
            };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters) > 0;
        }

        /// <summary>
        /// Matches rows on value, so tagkey is overwritten here rather than used as the key. If
        /// several rows share one value, all of them receive the same tagkey, name and state.
        /// Unlike UpdateByTagkey, this also rewrites createUserId, but it leaves createTime alone.
        /// </summary>
        public bool UpdateByValue(SysConfigModel model, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update sysconfig set `tagkey`=@tagkey,`name`=@name,`state`=@state,`remark`=@remark,`modifyTime`=@modifyTime,`createUserId`=@createUserId,`modifyUserId`=@modifyUserId where `value`=@value");
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@tagkey", DbType.String, 50, model.TagKey),
                DbHelper.MakeInParameter("@value", DbType.String, 200, model.Value),
                DbHelper.MakeInParameter("@name", DbType.String, 200, model.Name),
                DbHelper.MakeInParameter("@state", DbType.String, 2, model.State),
                DbHelper.MakeInParameter("@remark", DbType.String, 4000, model.Remark),
                DbHelper.MakeInParameter("@modifyTime", DbType.DateTime, 0, model.ModifyTime),
                DbHelper.MakeInParameter("@createUserId", DbType.String, 64, model.CreateUserId),
                DbHelper.MakeInParameter("@modifyUserId", DbType.String, 64, model.ModifyUserId)
            };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters) > 0;
        }

        /// <summary>
        /// Both tagkey and value appear only in the WHERE clause, so neither can be changed through
        /// this method. Only the descriptive and audit columns are rewritten on the matching rows.
        /// </summary>
        public bool UpdateByTagkeyAndValue(SysConfigModel model, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update sysconfig set `name`=@name,`state`=@state,`remark`=@remark,`modifyTime`=@modifyTime,`createUserId`=@createUserId,`modifyUserId`=@modifyUserId where `tagkey`=@tagkey and `value`=@value");
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@tagkey", DbType.String, 50, model.TagKey),
                DbHelper.MakeInParameter("@value", DbType.String, 200, model.Value),
                DbHelper.MakeInParameter("@name", DbType.String, 200, model.Name),
                DbHelper.MakeInParameter("@state", DbType.String, 2, model.State),
                DbHelper.MakeInParameter("@remark", DbType.String, 4000, model.Remark),
                DbHelper.MakeInParameter("@modifyTime", DbType.DateTime, 0, model.ModifyTime),
                DbHelper.MakeInParameter("@createUserId", DbType.String, 64, model.CreateUserId),
                DbHelper.MakeInParameter("@modifyUserId", DbType.String, 64, model.ModifyUserId)
            };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters) > 0;
        }

        /// <summary>
        /// value and name select the rows and are not rewritten. tagkey, state, remark and the
        /// audit columns take the model's values on every match.
        /// </summary>
        public bool UpdateByValueAndName(SysConfigModel model, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update sysconfig set `tagkey`=@tagkey,`state`=@state,`remark`=@remark,`modifyTime`=@modifyTime,`createUserId`=@createUserId,`modifyUserId`=@modifyUserId where `value`=@value and `name`=@name");
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@tagkey", DbType.String, 50, model.TagKey),
                DbHelper.MakeInParameter("@value", DbType.String, 200, model.Value),
                DbHelper.MakeInParameter("@name", DbType.String, 200, model.Name),
                DbHelper.MakeInParameter("@state", DbType.String, 2, model.State),
                DbHelper.MakeInParameter("@remark", DbType.String, 4000, model.Remark),
                DbHelper.MakeInParameter("@modifyTime", DbType.DateTime, 0, model.ModifyTime),
                DbHelper.MakeInParameter("@createUserId", DbType.String, 64, model.CreateUserId),
                DbHelper.MakeInParameter("@modifyUserId", DbType.String, 64, model.ModifyUserId)
            };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters) > 0;
        }

        /// <summary>
        /// Removes every row with this exact tagkey and returns true if at least one row went.
        /// </summary>
        public bool DeleteByTagkey(String tagkey, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from sysconfig where `tagkey`=@tagkey");
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@tagkey", DbType.String, 50, tagkey)
			};
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters) > 0;
        }

        /// <summary>
        /// Returns the number of deleted rows rather than a bool. A null list throws at the Count
        /// check before any SQL runs.
        /// </summary>
        public int DeleteByTagkeySet(List<string> tagkeySet, DbConnection connection)
        {
            //sql不支持in（‘a’,“b”），支持find_in_set
            if (tagkeySet.Count == 0)
            {
                // An empty list returns 0 without sending a statement, so the connection is not
                // used.
                return 0;
            }
            // The keys are joined with commas into one string parameter, and FIND_IN_SET matches
            // each row's tagkey against the items of that list. For example, ["a","b"] becomes
            // "a,b" and deletes rows whose tagkey is a or b. A key that itself contains a comma is
            // split and cannot match as a whole. The joined string is declared with size 1000.
            String sql = "delete from sysconfig where FIND_IN_SET(`tagkey`, @tagkeySet) ";
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@tagkeySet", DbType.String, 1000, String.Join(",", tagkeySet.ToArray()))
			};
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters);
        }

        /// <summary>
        /// Deletes every row with this exact value, which may be more than one row.
        /// </summary>
        public bool DeleteByValue(String value, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from sysconfig where `value`=@value");
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@value", DbType.String, 200, value)
			};
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters) > 0;
        }

        /// <summary>
        /// Deletes every row with this exact name, and true means at least one row was removed.
        /// </summary>
        public bool DeleteByName(String name, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from sysconfig where `name`=@name");
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@name", DbType.String, 200, name)
			};
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters) > 0;
        }

        /// <summary>
        /// A row is removed only if both its tagkey and its value match.
        /// </summary>
        public bool DeleteByTagkeyAndValue(String tagkey, String value,DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from sysconfig where `tagkey`=@tagkey and `value`=@value");
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@tagkey", DbType.String, 50, tagkey),
				DbHelper.MakeInParameter("@value", DbType.String, 200, value)
			};
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters) > 0;
        }

        /// <summary>
        /// A row is removed only if both its value and its name match.
        /// </summary>
        public bool DeleteByValueAndName(String value, String name, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from sysconfig where `value`=@value and `name`=@name");
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@value", DbType.String, 200, value),
				DbHelper.MakeInParameter("@name", DbType.String, 200, name)
			};
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters) > 0;
        }

        public bool DeleteByStartLikeTagkey(string tagkey, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendFormat("delete from `sysconfig` where `tagkey` like concat(@tagkey,'%')");
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@tagkey", DbType.String, 64, tagkey)
			};
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, sbSql.ToString(), parameters) > 0;
        }

        /// <summary>
        /// Never returns null. When no row matches, the caller gets a fresh SysConfigModel with
        /// default fields. When several rows match, each one overwrites the model, so the last row
        /// read is returned.
        /// </summary>
        public SysConfigModel FindByTagkey(String tagkey, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select * from sysconfig where `tagkey`=@tagkey");
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@tagkey", DbType.String, 50, tagkey)
			};
            SysConfigModel model = new SysConfigModel();
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), parameters))
            {
                while (dr.Read())
                {
                    // Reading a NULL column through ToString yields an empty string, so string
                    // fields become "" rather than null.
                    model.TagKey = dr["tagkey"].ToString();
                    model.Value = dr["value"].ToString();
                    model.Name = dr["name"].ToString();
                    model.State = dr["state"].ToString();
                    model.Remark = dr["remark"].ToString();
                    // The null test uses ordinal positions 7 and 8 of the select * row, while the
                    // value is read by column name, so the result depends on the table's column
                    // order. A null or empty value becomes DateTime.MinValue. Otherwise the text
                    // is parsed by Convert.ToDateTime, which throws if it cannot parse it.
                    model.CreateTime = !dr.IsDBNull(7) && !string.IsNullOrEmpty((dr["createTime"]).ToString()) ? Convert.ToDateTime((dr["createTime"]).ToString()) : DateTime.MinValue;
                    model.ModifyTime = !dr.IsDBNull(8) && !string.IsNullOrEmpty((dr["modifyTime"]).ToString()) ? Convert.ToDateTime((dr["modifyTime"]).ToString()) : DateTime.MinValue;
                    model.CreateUserId = dr["createUserId"].ToString();
                    model.ModifyUserId = dr["modifyUserId"].ToString();
                }
            }
            return model;
        }

        /// <summary>
        /// Builds one new model per matching row. The list is empty, not null, when nothing
        /// matches.
        /// </summary>
        public List<SysConfigModel> FindByValue(String value,DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select * from sysconfig  where `value`=@value");
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@value", DbType.String, 200, value)
			};
            List<SysConfigModel> list = new List<SysConfigModel>();
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), parameters))
            {
                while (dr.Read())
                {
                    SysConfigModel model = new SysConfigModel();
                    model.TagKey = dr["tagkey"].ToString();
                    model.Value = dr["value"].ToString();
                    model.Name = dr["name"].ToString();
                    model.State = dr["state"].ToString();
                    model.Remark = dr["remark"].ToString();
                    model.CreateTime = !dr.IsDBNull(7) && !string.IsNullOrEmpty((dr["createTime"]).ToString()) ? Convert.ToDateTime((dr["createTime"]).ToString()) : DateTime.MinValue;
                    model.ModifyTime = !dr.IsDBNull(8) && !string.IsNullOrEmpty((dr["modifyTime"]).ToString()) ? Convert.ToDateTime((dr["modifyTime"]).ToString()) : DateTime.MinValue;
                    model.CreateUserId = dr["createUserId"].ToString();
                    model.ModifyUserId = dr["modifyUserId"].ToString();
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// Same single-model contract as FindByTagkey: an empty model when there is no match, and
        /// the last row when there are several.
        /// </summary>
        public SysConfigModel FindByTagkeyAndValue(String tagkey, String value, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select * from sysconfig where `tagkey`=@tagkey and `value`=@value");
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@tagkey", DbType.String, 50, tagkey),
				DbHelper.MakeInParameter("@value", DbType.String, 200, value)
			};
            SysConfigModel model = new SysConfigModel();
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), parameters))
            {
                while (dr.Read())
                {
                    model.TagKey = dr["tagkey"].ToString();
                    model.Value = dr["value"].ToString();
                    model.Name = dr["name"].ToString();
                    model.State = dr["state"].ToString();
                    model.Remark = dr["remark"].ToString();
                    model.CreateTime = !dr.IsDBNull(7) && !string.IsNullOrEmpty((dr["createTime"]).ToString()) ? Convert.ToDateTime((dr["createTime"]).ToString()) : DateTime.MinValue;
                    model.ModifyTime = !dr.IsDBNull(8) && !string.IsNullOrEmpty((dr["modifyTime"]).ToString()) ? Convert.ToDateTime((dr["modifyTime"]).ToString()) : DateTime.MinValue;
                    model.CreateUserId = dr["createUserId"].ToString();
                    model.ModifyUserId = dr["modifyUserId"].ToString();
                }
            }
            return model;
        }

        /// <summary>
        /// Returns every row matching both value and name, in the order the reader delivers them,
        /// and an empty list when none match.
        /// </summary>
        public List<SysConfigModel> FindByValueAndName(String value, String name,DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select * from sysconfig  where `value`=@value and name=@name");
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@value", DbType.String, 200, value),
				DbHelper.MakeInParameter("@name", DbType.String, 200, name)
			};
            List<SysConfigModel> list = new List<SysConfigModel>();
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), parameters))
            {
                while (dr.Read())
                {
                    SysConfigModel model = new SysConfigModel();
                    model.TagKey = dr["tagkey"].ToString();
                    model.Value = dr["value"].ToString();
                    model.Name = dr["name"].ToString();
                    model.State = dr["state"].ToString();
                    model.Remark = dr["remark"].ToString();
                    model.CreateTime = !dr.IsDBNull(7) && !string.IsNullOrEmpty((dr["createTime"]).ToString()) ? Convert.ToDateTime((dr["createTime"]).ToString()) : DateTime.MinValue;
                    model.ModifyTime = !dr.IsDBNull(8) && !string.IsNullOrEmpty((dr["modifyTime"]).ToString()) ? Convert.ToDateTime((dr["modifyTime"]).ToString()) : DateTime.MinValue;
                    model.CreateUserId = dr["createUserId"].ToString();
                    model.ModifyUserId = dr["modifyUserId"].ToString();
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// Requires tagkey, value and name all to match. As with the other single lookups, the
        /// result is an empty model when there is no match and the last row read when there are
        /// several.
        /// </summary>
        public SysConfigModel FindByTagkeyAndValueAndName(String tagkey, String value, String name, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select * from sysconfig where `tagkey`=@tagkey and `value`=@value and `name`=@name");
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@tagkey", DbType.String, 50, tagkey),
				DbHelper.MakeInParameter("@value", DbType.String, 200, value),
				DbHelper.MakeInParameter("@name", DbType.String, 200, name)
			};
            SysConfigModel model = new SysConfigModel();
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), parameters))
            {
                while (dr.Read())
                {
                    model.TagKey = dr["tagkey"].ToString();
                    model.Value = dr["value"].ToString();
                    model.Name = dr["name"].ToString();
                    model.State = dr["state"].ToString();
                    model.Remark = dr["remark"].ToString();
                    model.CreateTime = !dr.IsDBNull(7) && !string.IsNullOrEmpty((dr["createTime"]).ToString()) ? Convert.ToDateTime((dr["createTime"]).ToString()) : DateTime.MinValue;
                    model.ModifyTime = !dr.IsDBNull(8) && !string.IsNullOrEmpty((dr["modifyTime"]).ToString()) ? Convert.ToDateTime((dr["modifyTime"]).ToString()) : DateTime.MinValue;
                    model.CreateUserId = dr["createUserId"].ToString();
                    model.ModifyUserId = dr["modifyUserId"].ToString();
                }
            }
            return model;
        }

        /// <summary>
        /// Prefix lookup using the same LIKE pattern as DeleteByStartLikeTagkey, so "media."
        /// returns rows whose tagkey begins with "media.". The parameter is sized 50 here against
        /// 64 in the delete, and the SQL is sent without PrepareSql.
        /// </summary>
        public List<SysConfigModel> FindByStartLikeTagkey(string tagkey, DbConnection connection)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select * from `sysconfig`  where `tagkey` like concat(@tagkey,'%')");
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@tagkey", DbType.String, 50, tagkey)
			};
            List<SysConfigModel> list = new List<SysConfigModel>();
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, sbSql.ToString(), parameters))
            {
                while (dr.Read())
                {
                    SysConfigModel model = new SysConfigModel();
                    model.TagKey = dr["tagkey"].ToString();
                    model.Value = dr["value"].ToString();
                    model.Name = dr["name"].ToString();
                    model.State = dr["state"].ToString();
                    model.Remark = dr["remark"].ToString();
                    model.CreateTime = !dr.IsDBNull(7) && !string.IsNullOrEmpty((dr["createTime"]).ToString()) ? Convert.ToDateTime((dr["createTime"]).ToString()) : DateTime.MinValue;
                    model.ModifyTime = !dr.IsDBNull(8) && !string.IsNullOrEmpty((dr["modifyTime"]).ToString()) ? Convert.ToDateTime((dr["modifyTime"]).ToString()) : DateTime.MinValue;
                    model.CreateUserId = dr["createUserId"].ToString();
                    model.ModifyUserId = dr["modifyUserId"].ToString();
                    list.Add(model);
                }
            }
            return list;
        }

        #endregion
    }
}
