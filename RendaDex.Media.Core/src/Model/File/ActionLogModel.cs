/*
 * One operation log entry: who did which Actions (account, user name, IP), of what Type and when.
 */
using System;

namespace RendaDex.Media.Model.File
{
    /// <summary>
    /// 操作日志
    /// </summary>
    public class ActionLogModel
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string Account { get; set; }
        public string UserName { get; set; }
        public string Ip { get; set; }
        public string Actions { get; set; }
        public DateTime Time { get; set; }
    }
}
