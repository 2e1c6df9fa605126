/*
 * Keeps a message queue in the MySQL-style `messages` table and hands messages out oldest first.
 * The StoreMessage overloads insert one row each, and they can skip the insert when InternalExist
 * finds a row for the same target and category, or for the same target, category and type. Each
 * PopMessage/PopMessages variant selects rows still in state NEW, filtered by some mix of target,
 * category and type, and ordered by CreateTime ascending. It builds MessageModel objects from
 * fixed column positions and then calls SetState to mark the returned rows READ. Every statement
 * runs on the caller's DbConnection through DbHelper after PrepareSql, and this class never opens
 * or closes that connection. Expiry is separate from popping: ClearExpiredMessages deletes rows
 * past ExpiredTime, and DelayMessage moves that time.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using RendaDex.DBUtility;
using NLog;
using RendaDex.Media.Constant;
using RendaDex.Media.Model.DB;
using RendaDex.Media.IDAO;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// 消息队列类
    /// </summary>
    public class MessageDAO:BaseDAO,IMessageDAO
    {
        /// <summary>
        /// 表名
        /// </summary>
        private const string TABLE_NAME = "messages";

        /// <summary>
        /// 存储消息
        /// </summary>
        /// <param name="message"></param>
        /// <param name="connection"></param>
        public void StoreMessage(MessageModel message, DbConnection connection)
        {
            // Inserts with no existence check, so repeated calls with the same content add
            // repeated rows. Every column comes from the model, including State, so the caller
            // decides whether the row starts as NEW and can therefore be seen by the pop methods.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("INSERT INTO `{0}`", TABLE_NAME);
            strSql.Append("(`MessageId`,`SourceId`,`TargetId`,`Category`,`Type`,`Data`,`DataLength`");
            strSql.Append(",`CreateTime`,`ExpiredTime`,`Priority`,`State`)");
            strSql.Append(" VALUES (@mid,@sid,@tid, @category,@type,@data,@len,@ctime,@etime,@priority,@state);");

            // String ids are declared with size 64 and Data as DbType.Object with size 0.
            // DataLength is stored as its own column, and the pop methods read back at most
            // DataLength bytes of Data. A message stored with Data of 10 bytes and DataLength 4
            // therefore comes back with a 4-byte array.
            DbParameter[] p ={
                DbHelper.MakeInParameter("@mid",DbType.String,64,message.MessageId),
                DbHelper.MakeInParameter("@sid",DbType.String,64,message.SourceId),
                DbHelper.MakeInParameter("@tid",DbType.String,64,message.TargetId),
                DbHelper.MakeInParameter("@category",DbType.Int32,4,message.Category),
                DbHelper.MakeInParameter("@type",DbType.Int32,4,message.Type),
                DbHelper.MakeInParameter("@data",DbType.Object,0,message.Data),
                DbHelper.MakeInParameter("@len",DbType.Int32,4,message.DataLength),
                DbHelper.MakeInParameter("@ctime",DbType.DateTime,0,message.CreateTime),
                DbHelper.MakeInParameter("@etime",DbType.DateTime,0,message.ExpiredTime),
                DbHelper.MakeInParameter("@priority",DbType.Int32,4,message.Priority),
                DbHelper.MakeInParameter("@state",DbType.Int32,4,message.State)
            };

            // Runs on the caller's connection, and the affected-row count is not inspected.
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), p);
        }

        /// <summary>
        /// 储存消息
        /// </summary>
        /// <param name="message"></param>
        /// <param name="isSingleton"></param>
        /// 是否检测相同目标、同类、同类型是否存在消息
        /// <param name="connection"></param>
        public void StoreMessage(MessageModel message,bool isSingleton, DbConnection connection)
        {
            // With isSingleton false this overload behaves exactly like the two-argument
            // StoreMessage.
            if (isSingleton)
            {
                // Exist matches target, category and type together. Because InternalExist has no
                // state condition, a message already popped and marked READ still blocks the new
                // insert until it is deleted or cleared. The check and the insert are two separate
                // statements.
                if (Exist(message.TargetId, message.Category, message.Type, connection))
                    return;
            }
            // Same INSERT text as the unconditional overload; if one copy changes, the others need
            // the same change to keep the stored columns consistent.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("INSERT INTO `{0}`", TABLE_NAME);
            strSql.Append("(`MessageId`,`SourceId`,`TargetId`,`Category`,`Type`,`Data`,`DataLength`");
            strSql.Append(",`CreateTime`,`ExpiredTime`,`Priority`,`State`)");
            strSql.Append(" VALUES (@mid,@sid,@tid, @category,@type,@data,@len,@ctime,@etime,@priority,@state);");

            // The parameter list mirrors the INSERT column order, so adding a column means
            // changing both the column list and this array.
            DbParameter[] p ={
                DbHelper.MakeInParameter("@mid",DbType.String,64,message.MessageId),
                DbHelper.MakeInParameter("@sid",DbType.String,64,message.SourceId),
                DbHelper.MakeInParameter("@tid",DbType.String,64,message.TargetId),
                DbHelper.MakeInParameter("@category",DbType.Int32,4,message.Category),
                DbHelper.MakeInParameter("@type",DbType.Int32,4,message.Type),
                DbHelper.MakeInParameter("@data",DbType.Object,0,message.Data),
                DbHelper.MakeInParameter("@len",DbType.Int32,4,message.DataLength),
                DbHelper.MakeInParameter("@ctime",DbType.DateTime,0,message.CreateTime),
                DbHelper.MakeInParameter("@etime",DbType.DateTime,0,message.ExpiredTime),
                DbHelper.MakeInParameter("@priority",DbType.Int32,4,message.Priority),
                DbHelper.MakeInParameter("@state",DbType.Int32,4,message.State)
            };

            // Reached only when no singleton check was asked for, or when the check found no
            // matching row.
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), p);
        }

        /// <summary>
        /// 储存消息
        /// </summary>
        /// <param name="message"></param>
        public void StoreMessage(MessageModel message, bool isSingleton, bool checkOnlyCategory, DbConnection connection)
        {
            // isSingleton turns on the duplicate check. checkOnlyCategory then chooses how wide
            // that check is: true compares target and category only, and false also compares type.
            if (isSingleton)
            {
                // Example: a row exists for target "t1", category 2, type 5, and the new message
                // is "t1", category 2, type 7. With checkOnlyCategory true the insert is skipped.
                // With it false the insert goes ahead because the type differs.
                if (InternalExist(message.TargetId, message.Category, message.Type, checkOnlyCategory, connection))
                    return;
            }
            // Same INSERT as the other overloads; only the pre-check differs.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("INSERT INTO `{0}`", TABLE_NAME);
            strSql.Append("(`MessageId`,`SourceId`,`TargetId`,`Category`,`Type`,`Data`,`DataLength`");
            strSql.Append(",`CreateTime`,`ExpiredTime`,`Priority`,`State`)");
            strSql.Append(" VALUES (@mid,@sid,@tid, @category,@type,@data,@len,@ctime,@etime,@priority,@state);");

            DbParameter[] p ={
                DbHelper.MakeInParameter("@mid",DbType.String,64,message.MessageId),
                DbHelper.MakeInParameter("@sid",DbType.String,64,message.SourceId),
                DbHelper.MakeInParameter("@tid",DbType.String,64,message.TargetId),
                DbHelper.MakeInParameter("@category",DbType.Int32,4,message.Category),
                DbHelper.MakeInParameter("@type",DbType.Int32,4,message.Type),
                DbHelper.MakeInParameter("@data",DbType.Object,0,message.Data),
                DbHelper.MakeInParameter("@len",DbType.Int32,4,message.DataLength),
                DbHelper.MakeInParameter("@ctime",DbType.DateTime,0,message.CreateTime),
                DbHelper.MakeInParameter("@etime",DbType.DateTime,0,message.ExpiredTime),
                DbHelper.MakeInParameter("@priority",DbType.Int32,4,message.Priority),
                DbHelper.MakeInParameter("@state",DbType.Int32,4,message.State)
            };

            // Executes the insert on the caller's connection.
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), p);
        }

        /// <summary>
        /// 某一个目标是否存在某一指定类别和类型的消息
        /// </summary>
        /// <param name="targetId"></param>
        /// <param name="category"></param>
        /// <param name="type"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool Exist(string targetId,int category,int type,DbConnection connection)
        {
            // Full match: target, category and type must all be equal for a row to count.
            return InternalExist(targetId, category, type, false, connection);
        }

        /// <summary>
        /// 某一目标是否存在某一指定类别的消息
        /// </summary>
        /// <param name="targetId"></param>
        /// <param name="category"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool Exist(string targetId,int category, DbConnection connection)
        {
            // int.MinValue is never bound into the query, because checkOnlyCategory true selects
            // the branch whose WHERE clause has no type condition.
            return InternalExist(targetId, category, int.MinValue, true, connection);
        }

        /// <summary>
        /// 是否存在消息
        /// </summary>
        /// <param name="targetId"></param>
        /// <param name="category"></param>
        /// <param name="type"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        private bool InternalExist(string targetId,int category,int type, bool checkOnlyCategory, DbConnection connection)
        {
            // Counts matching rows in any state rather than fetching them, so READ and NEW
            // messages both count.
            StringBuilder strSql = new StringBuilder();
            DbParameter[] p = null;
            // The table name is formatted in, while the filter values go through parameters.
            strSql.AppendFormat("select count(*) from {0}", TABLE_NAME);
            // The two branches differ only in whether `type` is part of the WHERE clause and in
            // the parameter arrays. The parameter names in each array must match the placeholders
            // in that branch's SQL.
            if (checkOnlyCategory)
            {
                // Filters on target and category only; type is ignored.
                strSql.AppendFormat(" where targetId=@tid and category=@cat");
                p = new DbParameter[] 
            { 
                DbHelper.MakeInParameter("@tid",DbType.String,0,targetId),
                DbHelper.MakeInParameter("@cat",DbType.Int32,4,category)
                
            };
            }
            else
            {
                // `type` is back-quoted here as in the other queries in this class.
                strSql.AppendFormat(" where targetId=@tid and `type`=@type and category=@cat");
                p = new DbParameter[] 
            { 
                DbHelper.MakeInParameter("@tid",DbType.String,0,targetId),
                DbHelper.MakeInParameter("@type",DbType.Int32,4,type),
                DbHelper.MakeInParameter("@cat",DbType.Int32,4,category)
                
            };
            }
            // ExecuteScalar returns the single count(*) value as an object.
            object count = DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(strSql), p);
            // The scalar goes through its string form, which gives an int whatever numeric type
            // the provider returns. Any count of 1 or more reports that a message exists.
            return int.Parse(count.ToString()) > 0;
        }

        /// <summary>
        /// 消息出列（将当前时间点以前的所有消息都进行弹出,消息如果是已读取过的暂时不弹出）
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<MessageModel> PopMessages(DbConnection connection)
        {
            // list holds the models returned to the caller, and messageIdList collects their ids
            // for one batch state update after reading.
            List<MessageModel> list = new List<MessageModel>();
            List<string> messageIdList = new List<string>();
            // Takes every NEW message with no row limit. The NEW value is formatted in as an
            // integer, and ordering by createtime ascending gives first-in, first-out order.
            // ExpiredTime is read but not used as a filter, so expired rows that are still NEW are
            // returned too.
            string strSql = string.Format("SELECT MessageId,SourceId,TargetId,Category,Type,DataLength,`Data`,CreateTime,ExpiredTime,Priority,State FROM {0} where state={1} order by createtime asc",
                TABLE_NAME, (int)MessageStateEnum.NEW);
            // The reader is disposed at the end of this using block, before SetState runs. A
            // connection with an open data reader generally cannot run another command.
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql)))
            {
                MessageModel message = null;
                long retval = 0;
                byte[] byteArr = null;
                // Reads every row, building a fresh model for each one.
                while (dataReader.Read())
                {
                    message = new MessageModel();
                    // The ordinals 0 to 10 follow the column order of the SELECT text. Reordering
                    // that column list without changing these indexes would read the wrong fields.
                    message.MessageId = dataReader.GetString(0);
                    message.SourceId = dataReader.GetString(1);
                    message.TargetId = dataReader.GetString(2);
                    message.Category = dataReader.GetInt32(3);
                    message.Type = dataReader.GetInt32(4);
                    message.DataLength = dataReader.GetInt32(5);
                    // DataLength decides the payload. A positive value allocates exactly that many
                    // bytes and copies from the start of the `Data` column. Zero or a negative
                    // value leaves Data null, whatever the column holds.
                    if (message.DataLength > 0)
                    {
                        byteArr = new byte[message.DataLength];
                        // Example: DataLength 5 makes a 5-byte array, and GetBytes copies up to 5
                        // bytes from offset 0 of column 6 into it.
                        retval = dataReader.GetBytes(6, 0, byteArr, 0, message.DataLength);
                        message.Data = byteArr;
                    }
                    else
                        message.Data = null;
                    message.CreateTime = dataReader.GetDateTime(7);
                    message.ExpiredTime = dataReader.GetDateTime(8);
                    message.Priority = dataReader.GetInt32(9);
                    message.State = dataReader.GetInt32(10);
                    // The id is gathered so that all rows read here can be marked READ together in
                    // one statement.
                    messageIdList.Add(message.MessageId);
                    list.Add(message);//添加到消息列表中
                }
            }

            //把已经弹出的消息全部设置为已读状态
            if (messageIdList.Count > 0)
            {
                // Marks the returned rows READ so that later pops, which only select NEW, do not
                // return them again.
                SetState(messageIdList, (int)MessageStateEnum.READ, connection);
            }

            // Returns an empty list, not null, when nothing was pending.
            return list;
        }

        /// <summary>
        /// 消息出列（指定允许出列的消息数量）
        /// </summary>
        /// <param name="count"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<MessageModel> PopMessages(int count, DbConnection connection)
        {
            // Same flow as the parameterless PopMessages, but at most count rows are returned.
            List<MessageModel> list = new List<MessageModel>();
            List<string> messageIdList = new List<string>();
            // The format placeholders are out of order on purpose: {0} is count in the LIMIT, {1}
            // is the table and {2} is the NEW state. With count 10 the query ends in "limit 0,10",
            // meaning 10 rows from offset 0.
            string strSql = string.Format("SELECT MessageId,SourceId,TargetId,Category,Type,DataLength,`Data`,CreateTime,ExpiredTime,Priority,State FROM {1} where state={2} order by createtime asc limit 0,{0}",
                count, TABLE_NAME, (int)MessageStateEnum.NEW);
            // The reader is closed before SetState runs on the same connection.
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql)))
            {
                MessageModel message = null;
                long retval = 0;
                byte[] byteArr = null;
                // Reads at most count rows, oldest first.
                while (dataReader.Read())
                {
                    message = new MessageModel();
                    message.MessageId = dataReader.GetString(0);
                    message.SourceId = dataReader.GetString(1);
                    message.TargetId = dataReader.GetString(2);
                    message.Category = dataReader.GetInt32(3);
                    message.Type = dataReader.GetInt32(4);
                    // The payload handling here is the same as in the other pop methods; see
                    // DataLength above.
                    message.DataLength = dataReader.GetInt32(5);
                    if (message.DataLength > 0)
                    {
                        byteArr = new byte[message.DataLength];
                        retval = dataReader.GetBytes(6, 0, byteArr, 0, message.DataLength);
                        message.Data = byteArr;
                    }
                    else
                        message.Data = null;
                    message.CreateTime = dataReader.GetDateTime(7);
                    message.ExpiredTime = dataReader.GetDateTime(8);
                    message.Priority = dataReader.GetInt32(9);
                    message.State = dataReader.GetInt32(10);
                    // Only ids of rows actually returned are collected, so rows beyond the limit
                    // stay NEW.
                    messageIdList.Add(message.MessageId);
                    list.Add(message);//添加到消息列表中
                }
            }

            //把已经弹出的消息全部设置为已读状态
            if (messageIdList.Count > 0)
            {
                // Only the rows handed out in this call are switched to READ.
                SetState(messageIdList, (int)MessageStateEnum.READ, connection);
            }

            // Returns an empty list when nothing was pending.
            return list;
        }

        /// <summary>
        /// 给定类别，获取指定数量的消息
        /// </summary>
        /// <param name="count"></param>
        /// <param name="category"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<MessageModel> PopMessages(int count, int category, DbConnection connection)
        {
            // Limits the rows by category and by count, oldest NEW first.
            List<MessageModel> list = new List<MessageModel>();
            List<string> messageIdList = new List<string>();
            StringBuilder strSql = new StringBuilder();
            // The SQL is built in pieces, but the column order it produces must still match the
            // reader ordinals used below.
            strSql.Append("SELECT");
            strSql.Append(" MessageId,SourceId,TargetId,Category,Type");
            strSql.Append(",DataLength,`Data`,CreateTime,ExpiredTime,Priority");
            strSql.AppendFormat(",State FROM {0}", TABLE_NAME);
            // category is bound as a parameter, while the NEW state is formatted in as an integer.
            strSql.AppendFormat(" where category=@category and state={0}", (int)MessageStateEnum.NEW);
            // The row limit is bound through the @count parameter, not formatted into the text.
            strSql.AppendFormat(" order by createtime asc limit 0,@count");

            // Parameter names must match the @category and @count placeholders above.
            DbParameter[] p ={
                DbHelper.MakeInParameter("@category",DbType.Int32,4,category),
                DbHelper.MakeInParameter("@count",DbType.Int32,100,count)
            };

            // The reader is disposed before the state update on the same connection.
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql),p))
            {
                MessageModel message = null;
                long retval = 0;
                byte[] byteArr = null;
                // Reads up to count rows of the requested category.
                while (dataReader.Read())
                {
                    message = new MessageModel();
                    message.MessageId = dataReader.GetString(0);
                    message.SourceId = dataReader.GetString(1);
                    message.TargetId = dataReader.GetString(2);
                    // The category comes from the argument, not from column 3, because the WHERE
                    // clause only lets through rows whose category equals it.
                    message.Category = category;
                    message.Type = dataReader.GetInt32(4);
                    message.DataLength = dataReader.GetInt32(5);
                    if (message.DataLength > 0)
                    {
                        byteArr = new byte[message.DataLength];
                        retval = dataReader.GetBytes(6, 0, byteArr, 0, message.DataLength);
                        message.Data = byteArr;
                    }
                    else
                        message.Data = null;
                    message.CreateTime = dataReader.GetDateTime(7);
                    message.ExpiredTime = dataReader.GetDateTime(8);
                    message.Priority = dataReader.GetInt32(9);
                    message.State = dataReader.GetInt32(10);
                    // The ids are gathered for the batch READ update after the reader closes.
                    messageIdList.Add(message.MessageId);
                    list.Add(message);//添加到消息列表中
                }
            }

            //把已经弹出的消息全部设置为已读状态
            if (messageIdList.Count > 0)
            {
                // Marks exactly the returned messages READ.
                SetState(messageIdList, (int)MessageStateEnum.READ, connection);
            }

            // Returns an empty list when no NEW message of this category exists.
            return list;
        }

        /// <summary>
        /// 获取指定类别和类型的的消息列表
        /// </summary>
        /// <param name="count"></param>
        /// <param name="category"></param>
        /// <param name="type"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<MessageModel> PopMessages(int count, int category, int type, DbConnection connection)
        {
            // Filters by category and type together, oldest NEW first, up to count rows.
            List<MessageModel> list = new List<MessageModel>();
            List<string> messageIdList = new List<string>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT");
            strSql.Append(" MessageId,SourceId,TargetId,Category,Type");
            strSql.Append(",DataLength,`Data`,CreateTime,ExpiredTime,Priority");
            strSql.AppendFormat(",State FROM {0}",TABLE_NAME);
            // Here the state is a bound parameter instead of being formatted into the SQL as the
            // other queries do. It filters on the same NEW value either way.
            strSql.Append(" where category=@category and `type`=@type and state=@state");
            // The LIMIT offset is fixed at 0, so every call starts from the oldest matching NEW
            // row.
            strSql.AppendFormat(" order by createtime asc limit 0,@count");

            // Four parameters, one per placeholder; a renamed placeholder needs the matching name
            // changed here.
            DbParameter[] p ={
                DbHelper.MakeInParameter("@category",DbType.Int32,4,category),
                DbHelper.MakeInParameter("@type",DbType.Int32,4,type),
                DbHelper.MakeInParameter("@state",DbType.Int32,4,(int)MessageStateEnum.NEW),
                DbHelper.MakeInParameter("@count",DbType.Int32,100,count)
            };

            // Disposed before SetState so that the connection is free for the update.
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), p))
            {
                MessageModel message = null;
                long retval = 0;
                byte[] byteArr = null;
                while (dataReader.Read())
                {
                    message = new MessageModel();
                    message.MessageId = dataReader.GetString(0);
                    message.SourceId = dataReader.GetString(1);
                    message.TargetId = dataReader.GetString(2);
                    // Category and type are both copied from the arguments, because the WHERE
                    // clause makes them equal to the row values.
                    message.Category = category;
                    message.Type = type;
                    // Column 5 is still read from the row, since payload length varies from
                    // message to message.
                    message.DataLength = dataReader.GetInt32(5);
                    if (message.DataLength > 0)
                    {
                        byteArr = new byte[message.DataLength];
                        retval = dataReader.GetBytes(6, 0, byteArr, 0, message.DataLength);
                        message.Data = byteArr;
                    }
                    else
                        message.Data = null;
                    message.CreateTime = dataReader.GetDateTime(7);
                    message.ExpiredTime = dataReader.GetDateTime(8);
                    message.Priority = dataReader.GetInt32(9);
                    message.State = dataReader.GetInt32(10);
                    // Collected for the single batch update below.
                    messageIdList.Add(message.MessageId);
                    list.Add(message);//添加到消息列表中
                }
            }

            //把已经弹出的消息全部设置为已读状态
            if (messageIdList.Count > 0)
            {
                // Switches the returned rows to READ so that the next call moves on to newer ones.
                SetState(messageIdList, (int)MessageStateEnum.READ, connection);
            }

            // Returns an empty list when nothing matched.
            return list;
        }

        /// <summary>
        /// 消息出列（将当前时间点以前的所有消息都进行弹出,消息如果是已读取过的暂时不弹出）
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public MessageModel PopMessage(DbConnection connection)
        {
            // message stays null unless a row is found, and that null is what the caller gets back
            // for an empty queue.
            MessageModel message = null;
            // "limit 0,1" returns only the oldest NEW message by CreateTime.
            string strSql = string.Format("SELECT  MessageId,SourceId,TargetId,Category,Type,DataLength,`Data`,CreateTime,ExpiredTime,Priority,State FROM {0} where state={1} order by createtime asc limit 0,1",
                TABLE_NAME, (int)MessageStateEnum.NEW);
            // The reader is closed before the single-row SetState runs.
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql)))
            {
                long retval = 0;
                byte[] byteArr = null;
                // With at most one row, a single Read replaces the loop used in PopMessages.
                if (dataReader.Read())
                {
                    message = new MessageModel();
                    message.MessageId = dataReader.GetString(0);
                    message.SourceId = dataReader.GetString(1);
                    message.TargetId = dataReader.GetString(2);
                    message.Category = dataReader.GetInt32(3);
                    message.Type = dataReader.GetInt32(4);
                    message.DataLength = dataReader.GetInt32(5);
                    // A positive DataLength gives a byte array of that size, and otherwise Data is
                    // null.
                    if (message.DataLength > 0)
                    {
                        byteArr = new byte[message.DataLength];
                        retval = dataReader.GetBytes(6, 0, byteArr, 0, message.DataLength);
                        message.Data = byteArr;
                    }
                    else
                        message.Data = null;
                    message.CreateTime = dataReader.GetDateTime(7);
                    message.ExpiredTime = dataReader.GetDateTime(8);
                    message.Priority = dataReader.GetInt32(9);
                    message.State = dataReader.GetInt32(10);
                }
            }

            //把已经弹出的消息设置为已读
            if (message != null)
            {
                // Uses the single-id SetState overload instead of the batch one.
                SetState(message.MessageId, (int)MessageStateEnum.READ, connection);
            }

            // Null means that no NEW message was pending.
            return message;
        }

        /// <summary>
        /// 指定类别，弹出消息
        /// </summary>
        /// <param name="category"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public MessageModel PopMessage(int category, DbConnection connection)
        {
            // Returns the oldest NEW message in the given category, or null.
            MessageModel message = null;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT");
            strSql.Append(" MessageId,SourceId,TargetId,Category,Type");
            strSql.Append(",DataLength,`Data`,CreateTime,ExpiredTime,Priority");
            strSql.AppendFormat(",State FROM {0}", TABLE_NAME);
            // The category is bound and the state is inlined.
            strSql.AppendFormat(" where category=@category and state={0}", (int)MessageStateEnum.NEW);
            // Only the first row in CreateTime order is fetched.
            strSql.Append(" order by createtime asc limit 0,1");

            // One parameter, matching @category.
            DbParameter[] p ={
                DbHelper.MakeInParameter("@category",DbType.Int32,4,category)
            };

            // Disposed before the state update that follows.
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql),p))
            {
                long retval = 0;
                byte[] byteArr = null;
                // At most one row is read.
                if (dataReader.Read())
                {
                    message = new MessageModel();
                    message.MessageId = dataReader.GetString(0);
                    message.SourceId = dataReader.GetString(1);
                    message.TargetId = dataReader.GetString(2);
                    // Taken from the argument, because the WHERE clause guarantees the row has
                    // this category.
                    message.Category = category;
                    message.Type = dataReader.GetInt32(4);
                    message.DataLength = dataReader.GetInt32(5);
                    if (message.DataLength > 0)
                    {
                        byteArr = new byte[message.DataLength];
                        retval = dataReader.GetBytes(6, 0, byteArr, 0, message.DataLength);
                        message.Data = byteArr;
                    }
                    else
                        message.Data = null;
                    message.CreateTime = dataReader.GetDateTime(7);
                    message.ExpiredTime = dataReader.GetDateTime(8);
                    message.Priority = dataReader.GetInt32(9);
                    message.State = dataReader.GetInt32(10);
                }
            }

            //把已经弹出的消息设置为已读
            if (message != null)
            {
                // Marks the handed-out message READ.
                SetState(message.MessageId, (int)MessageStateEnum.READ, connection);
            }

            // Returns null when nothing matched.
            return message;
        }

        /// <summary>
        /// 获取指定类别和类型的第一条消息
        /// </summary>
        /// <param name="category"></param>
        /// <param name="type"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public MessageModel PopMessage(int category, int type, DbConnection connection)
        {
            // Returns the oldest NEW message matching both category and type, or null.
            MessageModel message = null;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT");
            strSql.Append(" MessageId,SourceId,TargetId,Category,Type");
            strSql.Append(",DataLength,`Data`,CreateTime,ExpiredTime,Priority");
            strSql.AppendFormat(",State FROM {0}", TABLE_NAME);
            // Here the state comes first in the WHERE clause; the filter is equivalent to the
            // other overloads'.
            strSql.AppendFormat(" where state={0} and category=@category and `type`=@type", (int)MessageStateEnum.NEW);
            strSql.Append(" order by createtime asc limit 0,1");

            // The two parameters bind @category and @type.
            DbParameter[] p ={
                DbHelper.MakeInParameter("@category",DbType.Int32,4,category),
                DbHelper.MakeInParameter("@type",DbType.Int32,4,type)
            };

            // The reader is closed before SetState runs.
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), p))
            {
                long retval = 0;
                byte[] byteArr = null;
                if (dataReader.Read())
                {
                    message = new MessageModel();
                    message.MessageId = dataReader.GetString(0);
                    message.SourceId = dataReader.GetString(1);
                    message.TargetId = dataReader.GetString(2);
                    // Category is taken from the argument, while type is still read from column 4.
                    message.Category = category;
                    message.Type = dataReader.GetInt32(4);
                    message.DataLength = dataReader.GetInt32(5);
                    if (message.DataLength > 0)
                    {
                        byteArr = new byte[message.DataLength];
                        retval = dataReader.GetBytes(6, 0, byteArr, 0, message.DataLength);
                        message.Data = byteArr;
                    }
                    else
                        message.Data = null;
                    message.CreateTime = dataReader.GetDateTime(7);
                    message.ExpiredTime = dataReader.GetDateTime(8);
                    message.Priority = dataReader.GetInt32(9);
                    message.State = dataReader.GetInt32(10);
                }
            }

            //把已经弹出的消息设置为已读
            if (message != null)
            {
                // Marks this message READ so that it is not popped again.
                SetState(message.MessageId, (int)MessageStateEnum.READ, connection);
            }

            // Returns null when nothing matched.
            return message;
        }

        /// <summary>
        /// 从指定的目标上弹出一条消息
        /// </summary>
        /// <param name="targetId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public MessageModel PopMessage(string targetId, DbConnection connection)
        {
            // Returns the oldest NEW message addressed to one target, or null.
            MessageModel message = null;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT");
            strSql.Append(" MessageId,SourceId,TargetId,Category,Type");
            strSql.Append(",DataLength,`Data`,CreateTime,ExpiredTime,Priority");
            strSql.AppendFormat(",State FROM {0}", TABLE_NAME);
            // The target id is bound as a parameter.
            strSql.AppendFormat(" where state={0} and TargetId=@tid", (int)MessageStateEnum.NEW);
            strSql.Append(" order by createtime asc limit 0,1");

            // The id is declared with size 64, the same as in the insert.
            DbParameter[] p ={DbHelper.MakeInParameter("@tid",DbType.String,64,targetId)};

            // Disposed before the state update.
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), p))
            {
                long retval = 0;
                byte[] byteArr = null;
                if (dataReader.Read())
                {
                    message = new MessageModel();
                    message.MessageId = dataReader.GetString(0);
                    message.SourceId = dataReader.GetString(1);
                    // Copied from the argument, because the WHERE clause makes the row's TargetId
                    // equal to it.
                    message.TargetId = targetId;
                    message.Category = dataReader.GetInt32(3);
                    message.Type = dataReader.GetInt32(4);
                    message.DataLength = dataReader.GetInt32(5);
                    if (message.DataLength > 0)
                    {
                        byteArr = new byte[message.DataLength];
                        retval = dataReader.GetBytes(6, 0, byteArr, 0, message.DataLength);
                        message.Data = byteArr;
                    }
                    else
                        message.Data = null;
                    message.CreateTime = dataReader.GetDateTime(7);
                    message.ExpiredTime = dataReader.GetDateTime(8);
                    message.Priority = dataReader.GetInt32(9);
                    message.State = dataReader.GetInt32(10);
                }
            }

            //把已经弹出的消息设置为已读
            if (message != null)
            {
                // Marks the returned message READ.
                SetState(message.MessageId, (int)MessageStateEnum.READ, connection);
            }

            // Returns null when the target has nothing pending.
            return message;
        }

        /// <summary>
        /// 指定类别，指定目标，弹出消息
        /// </summary>
        /// <param name="targetId"></param>
        /// <param name="category"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public MessageModel PopMessage(string targetId, int category, DbConnection connection)
        {
            // Narrows the target pop to one category as well.
            MessageModel message = null;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT");
            strSql.Append(" MessageId,SourceId,TargetId,Category,Type");
            strSql.Append(",DataLength,`Data`,CreateTime,ExpiredTime,Priority");
            strSql.AppendFormat(",State FROM {0}", TABLE_NAME);
            // All three filters are combined with AND, and only NEW rows qualify.
            strSql.AppendFormat(" where state={0} and TargetId=@tid and category=@category", (int)MessageStateEnum.NEW);
            strSql.Append(" order by createtime asc limit 0,1");

            // Binds @tid and @category.
            DbParameter[] p ={
                DbHelper.MakeInParameter("@tid",DbType.String,64,targetId),
                DbHelper.MakeInParameter("@category",DbType.Int32,4,category)
            };

            // The reader is closed before the update.
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), p))
            {
                long retval = 0;
                byte[] byteArr = null;
                if (dataReader.Read())
                {
                    message = new MessageModel();
                    message.MessageId = dataReader.GetString(0);
                    message.SourceId = dataReader.GetString(1);
                    // Target and category come from the arguments, because the WHERE clause
                    // guarantees they are equal to the row values.
                    message.TargetId = targetId;
                    message.Category = category;
                    message.Type = dataReader.GetInt32(4);
                    message.DataLength = dataReader.GetInt32(5);
                    if (message.DataLength > 0)
                    {
                        byteArr = new byte[message.DataLength];
                        retval = dataReader.GetBytes(6, 0, byteArr, 0, message.DataLength);
                        message.Data = byteArr;
                    }
                    else
                        message.Data = null;
                    message.CreateTime = dataReader.GetDateTime(7);
                    message.ExpiredTime = dataReader.GetDateTime(8);
                    message.Priority = dataReader.GetInt32(9);
                    message.State = dataReader.GetInt32(10);
                }
            }

            //把已经弹出的消息设置为已读
            if (message != null)
            {
                // Marks this message READ.
                SetState(message.MessageId, (int)MessageStateEnum.READ, connection);
            }

            // Returns null when no match was found.
            return message;
        }

        /// <summary>
        /// 指定目标，类别，类型来弹出消息
        /// </summary>
        /// <param name="targetId"></param>
        /// <param name="category"></param>
        /// <param name="type"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public MessageModel PopMessage(string targetId, int category, int type, DbConnection connection)
        {
            // The narrowest pop: target, category and type must all match a NEW row.
            MessageModel message = null;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT");
            strSql.Append(" MessageId,SourceId,TargetId,Category,Type");
            strSql.Append(",DataLength,`Data`,CreateTime,ExpiredTime,Priority");
            strSql.AppendFormat(",State FROM {0}", TABLE_NAME);
            // Every filter except state is bound as a parameter.
            strSql.AppendFormat(" where state={0} and TargetId=@tid and category=@category and `type`=@type", (int)MessageStateEnum.NEW);
            strSql.Append(" order by createtime asc limit 0,1");

            // Three parameters, one for each placeholder.
            DbParameter[] p ={
                DbHelper.MakeInParameter("@tid",DbType.String,64,targetId),
                DbHelper.MakeInParameter("@category",DbType.Int32,4,category),
                DbHelper.MakeInParameter("@type",DbType.Int32,4,type)
            };

            // Disposed before SetState runs on the connection.
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql),p))
            {
                long retval = 0;
                byte[] byteArr = null;
                if (dataReader.Read())
                {
                    message = new MessageModel();
                    message.MessageId = dataReader.GetString(0);
                    message.SourceId = dataReader.GetString(1);
                    // Target, category and type are all taken from the arguments, so only the
                    // remaining fields are read from the row.
                    message.TargetId = targetId;
                    message.Category = category;
                    message.Type = type;
                    message.DataLength = dataReader.GetInt32(5);
                    if (message.DataLength > 0)
                    {
                        byteArr = new byte[message.DataLength];
                        retval = dataReader.GetBytes(6, 0, byteArr, 0, message.DataLength);
                        message.Data = byteArr;
                    }
                    else
                        message.Data = null;
                    message.CreateTime = dataReader.GetDateTime(7);
                    message.ExpiredTime = dataReader.GetDateTime(8);
                    message.Priority = dataReader.GetInt32(9);
                    message.State = dataReader.GetInt32(10);
                }
            }

            //把已经弹出的消息设置为已读
            if (message != null)
            {
                // Marks the returned message READ.
                SetState(message.MessageId, (int)MessageStateEnum.READ, connection);
            }

            // Returns null when nothing matched.
            return message;
        }

        /// <summary>
        /// 设置消息状态
        /// </summary>
        /// <param name="messageId"></param>
        /// <param name="state"></param>
        /// <param name="connection"></param>
        public void SetState(string messageId,int state,DbConnection connection)
        {
            // Sets the state on whatever row has the given id, whatever its current state. An
            // unknown id updates zero rows without error.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("update {0} set  `state`=@state", TABLE_NAME);
            strSql.AppendFormat(" where MessageId =@messageId");
            DbParameter[] p = {
                DbHelper.MakeInParameter("@state",DbType.Int32,4,state),
                DbHelper.MakeInParameter("@messageId",DbType.String,64,messageId)
            };
            // Runs on the caller's connection, and the row count is not checked.
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), p);
        }

        /// <summary>
        /// 批量设置消息状态
        /// </summary>
        /// <param name="messageIdSet"></param>
        /// <param name="state"></param>
        /// <param name="connection"></param>
        public void SetState(List<string> messageIdSet, int state, DbConnection connection)
        {
            // An empty list issues no statement at all.
            if (messageIdSet.Count > 0)
            {
                StringBuilder strSql = new StringBuilder();
                strSql.AppendFormat("update {0} set  `state`=@state", TABLE_NAME);
                // FIND_IN_SET matches each MessageId against a single comma-separated string, so
                // one bound parameter covers the whole batch.
                strSql.AppendFormat(" where FIND_IN_SET(MessageId, @messageIdSet) ");
                DbParameter[] p = {
                DbHelper.MakeInParameter("@state",DbType.Int32,4,state),
                DbHelper.MakeInParameter("@messageIdSet",DbType.String,1000,String.Join(",",messageIdSet.ToArray()))
                };
                // Executes the batch update on the caller's connection.
                DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), p);
            }
        }
        /// <summary>
        /// 清除过期消息
        /// </summary>
        /// <param name="connection"></param>
        public void ClearExpiredMessages(DbConnection connection)
        {
            // Deletes by ExpiredTime alone, whatever the state, so both NEW and READ messages past
            // expiry are removed.
            string strSql = string.Format("delete from {0} where ExpiredTime<@now",TABLE_NAME);
            // The cutoff is DateTime.Now taken from the application's local clock, not the
            // database server's clock.
            DbParameter[] p = { DbHelper.MakeInParameter("@now",DbType.DateTime,0,DateTime.Now) };
            // Executes on the caller's connection.
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), p);
        }

        /// <summary>
        /// 删除消息
        /// </summary>
        /// <param name="messageId"></param>
        /// <param name="connection"></param>
        public void Delete(string messageId,DbConnection connection)
        {
            // Deletes by id; an id with no matching row deletes nothing.
            string strSql = string.Format("delete from {0} where MessageId=@mid", TABLE_NAME);
            DbParameter[] p = { 
                DbHelper.MakeInParameter("@mid",DbType.String,0,messageId)
            };
            // Executes on the caller's connection.
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), p);
        }

        /// <summary>
        /// 删除多个消息
        /// </summary>
        /// <param name="messageIdSet"></param>
        /// <param name="connection"></param>
        public void Delete(List<string> messageIdSet, DbConnection connection)
        {
            // Returns early so that an empty list never reaches the database.
            if (messageIdSet.Count == 0)
                return;

            // Uses the same FIND_IN_SET batch matching as the list overload of SetState.
            string strSql = string.Format("delete from {0} where FIND_IN_SET(MessageId, @messageIdSet) ", TABLE_NAME);
            DbParameter[] p = { 
                DbHelper.MakeInParameter("@messageIdSet",DbType.String,1000,String.Join(",",messageIdSet.ToArray()))
            };
            // Removes every listed message in one statement.
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), p);
        }

        /// <summary>
        /// 延长或缩短消息的过期时间
        /// </summary>
        /// <param name="messageId"></param>
        /// <param name="seconds">秒数，可正可负</param>
        /// <param name="connection"></param>
        public void DelayMessage(string messageId,int seconds,DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            // date_add shifts the stored ExpiredTime by a number of seconds. A positive value
            // pushes expiry later, and a negative value brings it earlier. For example, an expiry
            // 60 seconds away with seconds = -30 becomes 30 seconds away.
            strSql.AppendFormat("update {0} set `ExpiredTime`=date_add(`ExpiredTime`, interval @seconds SECOND)", TABLE_NAME);
            strSql.Append(" where MessageId =@mid");
            // Binds @seconds and @mid.
            DbParameter[] p = {
                DbHelper.MakeInParameter("@seconds",DbType.Int32,10,seconds),
                DbHelper.MakeInParameter("@mid",DbType.String,64,messageId)
            };
            // Runs on the caller's connection; an unknown id changes nothing.
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), p);
        }
    }
}
