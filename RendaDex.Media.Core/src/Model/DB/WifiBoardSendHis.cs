/*
 * One history row of a board send: board mac and name, the program, a byte snapshot, the sender,
 * and a state code with a remark. sendtime may be null, while updatetime always holds a value and
 * stays at DateTime.MinValue when unset.
 */
using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// WiFi board send history (a row of the wifiboardsendhis table)
    /// </summary>
    [Serializable]
    public class WifiBoardSendHis
    {
        public int id { get; set; }
        public string mac { get; set; }
        public string name { get; set; }
        public string programid { get; set; }
        public string programname { get; set; }
        public byte[] snapshot { get; set; }
        public DateTime? sendtime { get; set; }
        public DateTime updatetime { get; set; }
        public string sender { get; set; }
        public int state { get; set; }
        public string remark { get; set; }
        public int synchronizecontents { get; set; }
        public string refreshside { get; set; }
    }
}
