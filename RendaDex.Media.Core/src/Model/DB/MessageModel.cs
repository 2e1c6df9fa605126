/*
 * One stored message between a source id and a target id. Data holds raw bytes and DataLength
 * their count, which DBWebService sets to zero when Data is null. CreateTime is stamped when the
 * message is stored.
 */
using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Message (a row of the messages table)
    /// </summary>
    [Serializable]
    public class MessageModel
    {
        public string MessageId { get; set; }
        public string SourceId { get; set; }
        public string TargetId { get; set; }
        public int Category { get; set; }
        public int Type { get; set; }
        public byte[] Data { get; set; }
        public int DataLength { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime ExpiredTime { get; set; }
        public int Priority { get; set; }
        public int State { get; set; }
    }
}
