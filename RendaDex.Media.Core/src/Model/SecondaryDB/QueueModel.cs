/*
 * One queue call for a device. DeivceId keeps that spelling, so any mapping by name must use it
 * exactly. queue_Send stores zero for BusinessCount and AllCount.
 */
using System;

namespace RendaDex.Media.Model.SecondaryDB
{
    /// <summary>
    /// Queue calling information (a row of the queue_send table)
    /// </summary>
    [Serializable]
    public class QueueModel
    {
        public string Id { get; set; }
        public string DeivceId { get; set; }
        public string PlayerName { get; set; }
        public string Number { get; set; }
        public string Window { get; set; }
        public string Business { get; set; }
        public DateTime CreateTime { get; set; }
        public int BusinessCount { get; set; }
        public int AllCount { get; set; }
        public bool IsSend { get; set; }
    }
}
