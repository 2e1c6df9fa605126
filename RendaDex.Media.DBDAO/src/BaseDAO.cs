/*
 * Base class for data-access objects, mapping reader rows to model objects by reflection and
 * offering small single-field helpers. A static constructor builds a table of delegates over the
 * typed IDataRecord getters, and GetField uses it to read a column by its CLR type. FillCollection
 * and FillObject match public properties to result columns by name and copy values through setters
 * from PropertySetterFactory. The Field family reads or updates one column of the row picked by a
 * key. GetTotal, NewID, PrepareSql and MakeInParameters help derived classes build SQL text and
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Data;
using System.Transactions;
using NLog;
using System.Reflection;
using RendaDex.DBUtility;
using RendaDex.Media.DBDAO.Utilities;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// 数据访问基类类。
    /// </summary>
    /// 
    public class BaseDAO
    {
        /// <summary>
        /// One logger, created once by the static constructor and shared by this class and its
        /// derived classes.
        /// </summary>
        protected static Logger nlog;
        /// <summary>
        /// Maps a return type to an open delegate over the IDataRecord getter that takes a column
        /// ordinal, e.g. typeof(int) to GetInt32. It is filled once here and only read afterwards.
        /// </summary>
        static Dictionary<Type, Delegate> fTable;
        static BaseDAO()
        {
            //初始化日志
            nlog = LogManager.GetCurrentClassLogger();

            //建立委托映射表
            fTable = new Dictionary<Type, Delegate>();

            Type idr = typeof(IDataRecord);
            Type intType = typeof(int);
            Type func = typeof(Func<,,>);

            // Only public instance methods declared on IDataRecord whose names start with Get are
            // considered. The check below keeps those with a single int parameter, which drops
            // GetOrdinal, GetValues, GetBytes and GetChars.
            var getMethods = from m in idr.GetMethods(BindingFlags.Public | BindingFlags.Instance) where
                                 m.Name.StartsWith("Get") select m;
            foreach (var m in getMethods)
            {
                var parameters = m.GetParameters();
                if (parameters.Length == 1 && parameters[0].ParameterType == typeof(int))
                {

                    Type returntype = m.ReturnType;
                    // An open Func<IDataRecord,int,R> takes the reader as its first argument at
                    // call time, so one delegate serves every reader.
                    var delType = func.MakeGenericType(idr, intType, returntype);
                    var deleg = Delegate.CreateDelegate(delType, m);
                    // Entries are keyed by return type. When two qualifying getters return the
                    // same type, the one enumerated later replaces the earlier entry.
                    fTable[m.ReturnType] = deleg;

                }
            }
        }

        /// <summary>
        /// Reads column ord as T. A NULL column gives default(T), e.g. 0 for int or null for
        /// string.
        /// </summary>
        protected virtual T GetField<T>(DbDataReader rd, int ord)
        {
            if (rd.IsDBNull(ord)) return default(T);

            Type t = typeof(T);
            T val;
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Empty:
                    val = default(T);
                    break;
                case TypeCode.Object:
                    // Types with TypeCode.Object, such as Guid, byte[] or int?, are read as the
                    // raw value. The value passes through the overridable ConvertValue and is then
                    // cast, and the cast throws InvalidCastException when the boxed value is not a
                    // T.
                    val = (T)this.ConvertValue(rd.GetValue(ord));
                    break;
                case TypeCode.DBNull:
                    object v = DBNull.Value;
                    val = (T)v;
                    break;
                default:
                    // Types such as int, long, DateTime or decimal call the typed getter from
                    // fTable. A type with no entry there, such as UInt32, makes the lookup throw
                    // KeyNotFoundException.
                    var func = fTable[t];
                    var f = func as Func<IDataRecord, int, T>;
                    val = f(rd, ord);
                    break;
            }
            return val;
        }

        /// <summary>
        /// Identity hook that derived classes can override to translate object-typed values before
        /// GetField casts them.
        /// </summary>
        protected virtual object ConvertValue(object o)
        {
            return o;
        }

        /// <summary>
        /// 将数据库查询的记录集填充到实体类型中的对象属性中返回
        /// sql 有严格要求，需要按照 数据库中的字段名，依次查询，或者查询所有字段（不推荐）
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="conn">数据库连接</param>
        /// <param name="cmdtype">命令类型</param>
        /// <param name="sql">SQL 查询语句</param>
        /// <param name="parameters">SQL 参数序列</param>
        /// <returns>返回填充记录集后的实体 Model List 集合</returns>
        public List<T> FillCollection<T>(DbConnection conn, CommandType cmdtype, string sql, params DbParameter[] parameters) where T : new()
        {
            List<T> list = null;
            // The reader is disposed once the list is built, so the returned objects hold no link
            // to it.
            using (DbDataReader rd = DbHelper.ExecuteReader(conn, cmdtype, sql, parameters))
            {
                list = this.FillCollection<T>(rd);
            }
            return list;
        }

        /// <summary>
        /// 将数据库查询的记录集填充到实体类型中的对象属性中返回
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="rd">数据库查询的记录集</param>
        /// <returns>返回填充记录集后的实体 Model List 集合</returns>
        protected virtual List<T> FillCollection<T>(DbDataReader rd) where T : new()
        {
            List<T> list = new List<T>();
            // An empty result returns an empty list without touching the schema.
            if (!rd.HasRows) return list;

            Type t = typeof(T);
            Dictionary<string, ISetValue> setValueDic = new Dictionary<string, ISetValue>();
            PropertyInfo[] ps = t.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            Dictionary<string, int> columnDic = new Dictionary<string, int>();
            DataTable tbl = rd.GetSchemaTable();
            HashSet<string> collection = new HashSet<string>();
            foreach (DataRow r in tbl.Rows)
            {
                // Column 0 of the schema table is read as the result column name. It is lowercased
                // so properties match columns regardless of case.
                string s = r[0].ToString();
                collection.Add(s.ToLower());
            }
            //初始化 列名字典 和设置属性的委托
            string tbname = tbl.TableName;
            foreach (PropertyInfo p in ps)
            {
                string name = p.Name.ToLower();
                if (collection.Contains(name))
                {
                    // Two properties whose names differ only in case produce the same key, and Add
                    // throws ArgumentException. A property with no matching column gets no setter
                    // and keeps the value new T() gave it.
                    setValueDic.Add(name, PropertySetterFactory.CreateSetterWrapper(p));
                    // The ordinal is resolved once here and reused for every row.
                    columnDic.Add(String.Format("{0}_{1}", tbname, name), rd.GetOrdinal(name));
                }
            }

            while (rd.Read())
            {
                T obj = new T();
                foreach (PropertyInfo p in ps)
                {
                    string colName = String.Format("{0}_{1}", tbname, p.Name.ToLower());
                    ISetValue sv = null;
                    if (setValueDic.TryGetValue(p.Name.ToLower(), out sv))
                    {
                        // The raw value, including DBNull for a NULL column, goes to the setter,
                        // which decides how to store it.
                        sv.Set(obj, rd.GetValue(columnDic[colName]));
                    }
                }
                list.Add(obj);
            }
            return list;
        }

        #region FillObject
        /// <summary>
        /// 映射数据库，封装
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rd"></param>
        /// <returns></returns>
        protected T FillObject<T>(DbDataReader rd) where T : new()
        {
            // 初始化返回对象
            T entity = default(T);

            // With no rows the result is default(T), which is null for a class type, unlike
            // FillCollection's empty list.
            if (!rd.HasRows)
                return entity;
            //建立属性和查询结果的映射关系
            Type entityType = typeof(T);
            Dictionary<string, ISetValue> setterDictionary = new Dictionary<string, ISetValue>();
            PropertyInfo[] propertyInfoItems = entityType.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            Dictionary<string, int> columnDictionary = new Dictionary<string, int>();

            // 获取列名, 分析列是否存在于 Model 实体中
            DataTable schemaTable = rd.GetSchemaTable();
            HashSet<string> collection = new HashSet<string>();
            foreach (DataRow r in schemaTable.Rows)
            {
                string s = r[0].ToString();
                // Unlike FillCollection, names keep their case here, so a property maps only to a
                // column spelled with exactly the same case.
                collection.Add(s);
            }
            //初始化 列名字典 和设置属性的委托
            string tbName = schemaTable.TableName;
            foreach (PropertyInfo p in propertyInfoItems)
            {
                string name = p.Name;
                if (collection.Contains(name))
                {
                    setterDictionary.Add(name, PropertySetterFactory.CreateSetterWrapper(p));
                    columnDictionary.Add(String.Format("{0}_{1}", schemaTable.TableName, name), rd.GetOrdinal(name));
                }
            }
            //映射记录
            if (rd.Read())
            {
                entity = new T();
                foreach (PropertyInfo propertyInfo in propertyInfoItems)
                {
                    var colName = String.Format("{0}_{1}", tbName, propertyInfo.Name);
                    ISetValue propertySetter;
                    if (setterDictionary.TryGetValue(propertyInfo.Name, out propertySetter))
                    {
                        propertySetter.Set(entity, rd.GetValue(columnDictionary[colName]));
                    }
                }
            }
            return entity;
        }
        #endregion

        #region 通过表名,关键字段名等图获取单类型 Object >>//
        /// <param name="table">数据库表名</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="key">主键名</param>
        /// <param name="keyValue">主键值</param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public Object Field(string table, string fieldName, string key, string keyValue, DbConnection connection)
        {
            // Table, column and key names are formatted straight into the SQL text and must be
            // valid identifiers as written. Only keyValue is a parameter.
            string sql = string.Format("select {0} from {1} where {2} = @id", fieldName, table, key);
            DbParameter[] parms = new DbParameter[]{
								DbHelper.MakeInParameter("@id", DbType.String, 64, keyValue)
							};
            // Returns the first column of the first row. The helpers below treat null as no row
            // and DBNull.Value as a NULL column.
            return DbHelper.ExecuteScalar(connection, CommandType.Text, sql, parms);
        }
        #endregion

        #region 通过表名,关键字段名等图获取布尔类型 Bool >>//
        /// <param name="table">数据库表名</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="key">主键名</param>
        /// <param name="keyValue">主键值</param>
        /// <param name="connection"></param>
        /// <param name="isSuccess"></param>
        /// <returns></returns>
        public bool FieldBool(string table, string fieldName, string key, string keyValue, DbConnection connection, bool isSuccess = false)
        {
            Object value = Field(table, fieldName, key, keyValue, connection);
            // Convert.ToBoolean turns null into false and turns a number into a nonzero test, e.g.
            // 1 gives true and 0 gives false. It throws for DBNull.Value. The isSuccess argument
            // is always overwritten.
            if (Convert.ToBoolean(value))
            { isSuccess = true; }
            else
            { isSuccess = false; }
            return isSuccess;
        }
        #endregion

        #region 通过表名,关键字段名等图获取日期类型 DateTime >>//
        /// <param name="table">数据库表名</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="key">主键名</param>
        /// <param name="keyValue">主键值</param>
        /// <param name="connection"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public DateTime TryFieldDateTime(string table, string fieldName, string key, string keyValue, DbConnection connection, DateTime defaultValue)
        {
            Object value = Field(table, fieldName, key, keyValue, connection);
            DateTime val = defaultValue;
            // No row (null) or a NULL column (DBNull) keeps defaultValue.
            if (value != null && value != DBNull.Value) val = Convert.ToDateTime(value);
            return val;
        }
        #endregion

        #region 通过表名,关键字段名等图获取整数32位类型 Int32 >>//
        /// <param name="table">数据库表名</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="key">主键名</param>
        /// <param name="keyValue">主键值</param>
        /// <param name="connection"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public int FieldInt32(string table, string fieldName, string key, string keyValue, DbConnection connection, int defaultValue)
        {
            Object value = Field(table, fieldName, key, keyValue, connection);
            int val = defaultValue;
            // No row (null) or a NULL column (DBNull) keeps defaultValue. Convert.ToInt32 rounds a
            // double half to even, e.g. 2.5 to 2, and throws on a value outside the Int32 range.
            if (value != null && value != DBNull.Value) val = Convert.ToInt32(value);
            return val;
        }
        #endregion

        #region 通过表名,关键字段名等图获取整数64位类型 Int64 >>//
        /// <param name="table">数据库表名</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="key">主键名</param>
        /// <param name="keyValue">主键值</param>
        /// <param name="connection"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public long FieldInt64(string table, string fieldName, string key, string keyValue, DbConnection connection, long defaultValue)
        {
            Object value = Field(table, fieldName, key, keyValue, connection);
            long val = defaultValue;
            // No row (null) or a NULL column (DBNull) keeps defaultValue. Convert.ToInt64 throws on
            // a value outside the Int64 range.
            if (value != null && value != DBNull.Value) val = Convert.ToInt64(value);
            return val;
        }
        #endregion

        #region 通过表名,关键字段名等图获取字符串String >>//
        /// <param name="table">数据库表名</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="key">主键名</param>
        /// <param name="keyValue">主键值</param>
        /// <param name="connection"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public string FieldString(string table, string fieldName, string key, string keyValue, DbConnection connection, string defaultValue)
        {
            Object value = Field(table, fieldName, key, keyValue, connection);
            // Only a missing row gets defaultValue. A NULL column arrives as DBNull.Value, whose
            // ToString() is an empty string, so an empty string is returned.
            return value == null ? defaultValue : value.ToString();
        }
        #endregion

        #region 通用更新字段 >>//
        /// <param name="table">数据库表名</param>
        /// <param name="key">主键名</param>
        /// <param name="keyValue">主键值</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="connection">数据库链接对象</param>
        /// <param name="fieldlen">字段最大长度</param>
        /// <returns></returns>
        public bool UpdateField(string table, string key, string keyValue, string fieldName, string value, DbConnection connection, int fieldlen = 256)
        {
            // Identifiers are built into the text as in Field, while the new value and the key are
            // parameters. @value is sized by fieldlen, which defaults to 256.
            var sql = string.Format("update {0} set {1}=@value where {2} = @id", table, fieldName, key);

            DbParameter[] parms = new DbParameter[]{
								DbHelper.MakeInParameter("@value", DbType.String, fieldlen, value),
								DbHelper.MakeInParameter("@id", DbType.String, 64, keyValue)
							};
            int rows = 0;
            rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql, parms);
            // Returns true only when exactly one row changed. No match gives false. Several rows
            // sharing the key value also give false, although the update has already run on all of
            // them.
            return rows == 1;
        }
        public bool UpdateField(string table, string key, string keyValue, string fieldName, int value, DbConnection connection)
        {
            var sql = string.Format("update {0} set {1}=@value where {2} = @id", table, fieldName, key);

            DbParameter[] parms = new DbParameter[]{
								DbHelper.MakeInParameter("@value", DbType.Int32,4, value),
								DbHelper.MakeInParameter("@id", DbType.String, 64, keyValue)
							};
            int rows = 0;
            rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql, parms);
            // Same one-row rule as the string overload, with the value bound as Int32.
            return rows == 1;
        }
        public bool UpdateField(string table, string key, string keyValue, string fieldName, DateTime value, DbConnection connection)
        {
            var sql = string.Format("update {0} set {1}=@value where {2} = @id", table, fieldName, key);

            DbParameter[] parms = new DbParameter[]{
								DbHelper.MakeInParameter("@value", DbType.DateTime,0,value),
								DbHelper.MakeInParameter("@id", DbType.String, 64, keyValue)
							};
            int rows = 0;
            rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql, parms);
            // Same one-row rule, with the value bound as DateTime.
            return rows == 1;
        }
        #endregion

        #region 获取数据总条数 >>//
        /// <summary>
        /// 获取数据总条数。
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="tablename">数据表名</param>
        /// <param name="where">条件语句</param>
        /// <param name="parameters">条件语句所用的参数</param>
        /// <returns>数据总条数</returns>
        protected virtual int GetTotal(DbConnection connection, string tablename, string where = null, params DbParameter[] parameters)
        {
            // The where text goes after WHERE unchanged, so any parameter names it uses must match
            // those passed in parameters. A null or empty where counts every row.
            var strSql = new StringBuilder(string.Format("SELECT count(1) FROM {0} ", tablename));
            if (!String.IsNullOrEmpty(where))
            {
                strSql.AppendFormat("WHERE {0}", where);
            }
            // Convert.ToInt32 accepts whichever numeric type the provider returns for count(1). It
            // throws if the value exceeds the Int32 range.
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, strSql.ToString(), parameters));
        }
        #endregion

        #region 获取 Newid >>//
        /// <summary>
        /// 获取新建 ID。
        /// </summary>
        /// <returns>新 ID 值</returns>
        protected string NewID()
        {
            // Format D gives 36 characters: 32 hexadecimal digits in groups of 8-4-4-4-12, joined
            // by hyphens and without braces.
            return Guid.NewGuid().ToString("D");
        }
        #endregion

        #region 准备 SQL 语句 >>//
        /// <summary>
        /// 准备 Sql 语句。
        /// </summary>
        /// <param name="sql">SQL 语句。</param>
        /// <returns>SQL 语句</returns>
        protected string PrepareSql(StringBuilder sql)
        {
            // The markers are replaced in place, so the caller's builder changes too. Replacements
            // run one after another, so text inserted by one call can be rewritten by a later
            // call. Markers inside string literals are replaced as well.
            sql.Replace("@", DbHelper.Provider.ParameterPrefix);
            sql.Replace("{", DbHelper.Provider.TablePrefix);
            sql.Replace("}", DbHelper.Provider.TableSuffix);
            sql.Replace("[", DbHelper.Provider.FieldPrefix);
            sql.Replace("]", DbHelper.Provider.FieldSuffix);
            return sql.ToString();
        }

        /// <summary>
        /// 准备 Sql 语句。
        /// </summary>
        /// <param name="sql">SQL 语句。</param>
        /// <returns>SQL 语句。</returns>
        protected string PrepareSql(string sql)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(sql)) return sql;

            // Each marker character becomes only the first character of the provider string, so
            // the length never changes. The loop reads from the original sql, so a substituted
            // character is never substituted again, unlike in the StringBuilder overload.
            char[] array = sql.ToCharArray();
            for (int i = 0; i < sql.Length; i++)
            {
                switch (sql[i])
                {
                    case '@': array[i] = DbHelper.Provider.ParameterPrefix[0]; break;
                    case '{': array[i] = DbHelper.Provider.TablePrefix[0]; break;
                    case '}': array[i] = DbHelper.Provider.TableSuffix[0]; break;
                    case '[': array[i] = DbHelper.Provider.FieldPrefix[0]; break;
                    case ']': array[i] = DbHelper.Provider.FieldSuffix[0]; break;
                }
            }
            return new string(array);
        }
        #endregion

        #region 数据库映射
        /// <summary>
        /// 将实体类型的序列映射为数据库的类型
        /// </summary>
        /// <param name="models">映射数据序列</param>
        /// <returns>映射数据库类型</returns>
        public List<DbParameter> MakeInParameters(List<Object> models)
        {
            // Null or empty input gives null, not an empty list.
            if (models == null || models.Count == 0) return null;

            //建立实体类型属性序列和数据库参数类型之间的映射关系
            var modelType = models[0].GetType();
            var pis = modelType.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            if (pis.Length == 0) return null;

            //建立数据库参数映射序列
            int index = 0;
            var paras = new List<DbParameter>();
            // Getter delegates are built once per property name and reused for every model.
            var getterDic = new Dictionary<string, Delegate>(pis.Length);
            var func = typeof(Func<,>);
            foreach (var o in models)
            {
                foreach (var p in pis)
                {
                    Delegate getter;
                    if (!getterDic.TryGetValue(p.Name, out getter))
                    {
                        // GetGetMethod returns only a public getter. A property with no public
                        // getter yields null, and CreateDelegate then throws.
                        var getm = p.GetGetMethod();
                        var funcType = func.MakeGenericType(p.DeclaringType, p.PropertyType);
                        var getterDeleg = Delegate.CreateDelegate(funcType, getm);
                        getterDic[p.Name] = getterDeleg;
                        getter = getterDeleg;
                    }
                    string fieldName = p.Name;
                    // Parameter names follow @Property_index, grouped by model. For example, two
                    // models with properties Id and Name give @Id_0, @Name_0, @Id_1 and @Name_1.
                    // DynamicInvoke calls the cached getter late-bound on each model.
                    paras.Add(DbHelper.MakeInParameter(string.Format("@{0}_{1}", fieldName, index), GetDbType(p.PropertyType.Name), 0, getter.DynamicInvoke(o)));
                }
                index++;
            }
            return paras;
        }

        /// <summary>
        /// 映射成对应的类型
        /// </summary>
        /// <param name="typename">类型的名称</param>
        /// <returns>对应类型的枚举值</returns>
        public DbType GetDbType(string typename)
        {
            // Matching uses Type.Name, the short name without namespace. So int?, named
            // Nullable`1, and any other unlisted type fall through to DbType.Object. Guid is sent
            // as a string.
            switch (typename)
            {
                case "Byte[]":
                    return DbType.Binary;
                case "Byte":
                    return DbType.Byte;
                case "Boolean":
                    return DbType.Boolean;
                case "DateTime":
                    return DbType.DateTime;
                case "Decimal":
                    return DbType.Decimal;
                case "Double":
                    return DbType.Double;
                case "Guid":
                    return DbType.String;
                case "Int16":
                    return DbType.Int16;
                case "Int32":
                    return DbType.Int32;
                case "Int64":
                    return DbType.Int64;
                case "Object":
                    return DbType.Object;
                case "Single":
                    return DbType.Single;
                case "String":
                    return DbType.String;
                case "UInt16":
                    return DbType.UInt16;
                case "UInt32":
                    return DbType.UInt32;
                case "UInt64":
                    return DbType.UInt64;
                case "DateTimeOffset":
                    return DbType.DateTimeOffset;
                default:
                    return DbType.Object;
            }
        }
        #endregion
    }
}
