/*
 * One send to a board identified by mac: command id, program id and name, thumbnail, pattern and
 * synchronizecontents as integers, and refreshside. sendtime is nullable while createtime is not,
 * so a row can exist without any send time.
 */
using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// WiFi board send record (a row of the wifiboardsend table)
    /// </summary>
    [Serializable]
    public class WifiBoardSend
    {
        public int id { get; set; }
        public string cmdid { get; set; }
        public string mac { get; set; }
        public string name { get; set; }
        public DateTime createtime { get; set; }
        public DateTime? sendtime { get; set; }
        public string programid { get; set; }
        public string programname { get; set; }
        public string thumbnail { get; set; }
        public int pattern { get; set; }
        public int synchronizecontents { get; set; }
        public string refreshside { get; set; }
    }
}
