/*
 * Carries one ad's row values: its list, path, name and type, Length and Volume, a BeginDate to
 * EndDate window with an optional timed BeginTime (IsTiming), Priority, and a user id and time for
 * each review step: send, modify, check, uncheck and resubmit. The members are bare
 * auto-properties with no checks. Unset DateTime members therefore stay at DateTime.MinValue and
 * unset numbers at zero.
 */
using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Ad (a row of the ad table: one ad of an ad list)
    /// </summary>
    public class AdModel
    {
        public string Id { get; set; }
        public string AdListId { get; set; }
        public string Path { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public double Length { get; set; }
        public int Volume { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsTiming { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime SendTime { get; set; }
        public string SendUserId { get; set; }
        public string State { get; set; }
        public DateTime ModifyTime { get; set; }
        public string ModifyUserId { get; set; }
        public DateTime CheckTime { get; set; }
        public string CheckUserId { get; set; }
        public int Priority { get; set; }
        public string Bak0 { get; set; }
        public string Bak1 { get; set; }
        public DateTime UncheckTime { get; set; }
        public string UncheckUserId { get; set; }
        public DateTime ResubmitTime { get; set; }
        public string ResubmitUserId { get; set; }
        public string RIndex { get; set; }
    }
}
