/*
 * Declares a message queue over MessageModel. StoreMessage overloads add isSingleton and then
 * checkOnlyCategory flags. Exist checks by target id and category, optionally with type.
 * PopMessages and PopMessage overloads narrow by count, category, type and target id. State
 * changes, deletion, delay and expiry cleanup act on message ids.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 消息队列DAO接口
    /// </summary>
    public interface IMessageDAO
    {
        void StoreMessage(MessageModel message, DbConnection connection);

        /// <summary>
        /// Each StoreMessage overload adds one flag to the previous one, so the two-argument form
        /// leaves both flags to the implementation.
        /// </summary>
        void StoreMessage(MessageModel message, bool isSingleton, DbConnection connection);

        void StoreMessage(MessageModel message, bool isSingleton, bool checkOnlyCategory, DbConnection connection);

        bool Exist(string targetId, int category, int type, DbConnection connection);

        bool Exist(string targetId, int category, DbConnection connection);

        /// <summary>
        /// The PopMessages overloads add count, then category, then type in order, each narrowing
        /// the previous form.
        /// </summary>
        List<MessageModel> PopMessages(DbConnection connection);

        List<MessageModel> PopMessages(int count, DbConnection connection);

        List<MessageModel> PopMessages(int count, int category, DbConnection connection);

        List<MessageModel> PopMessages(int count, int category, int type, DbConnection connection);

        /// <summary>
        /// The single PopMessage overloads narrow by category and type, or by target id with
        /// optional category and type, and return one MessageModel.
        /// </summary>
        MessageModel PopMessage(DbConnection connection);

        MessageModel PopMessage(int category, DbConnection connection);

        MessageModel PopMessage(int category, int type, DbConnection connection);

        MessageModel PopMessage(string targetId, DbConnection connection);

        MessageModel PopMessage(string targetId, int category, DbConnection connection);

        MessageModel PopMessage(string targetId, int category, int type, DbConnection connection);

        /// <summary>
        /// SetState and Delete each have a single-id and an id-list overload, so a batch of popped
        /// messages can be updated in one call.
        /// </summary>
        void SetState(string messageId, int state, DbConnection connection);

        void SetState(List<string> messageIdSet, int state, DbConnection connection);

        void ClearExpiredMessages(DbConnection connection);

        void Delete(string messageId, DbConnection connection);

        void Delete(List<string> messageIdSet, DbConnection connection);

        /// <summary>
        /// Takes the delay as an int number of seconds for one message id.
        /// </summary>
        void DelayMessage(string messageId, int seconds, DbConnection connection);
    }
}
