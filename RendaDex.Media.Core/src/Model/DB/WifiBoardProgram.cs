/*
 * Carries one WiFi board program: a text id, name, integer type and categoryid, category name,
 * remark, last-change stamps, the integers T1 to T3 and a spare bak string.
 */
using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// WiFi board program (a row of the wifiboard_program table)
    /// </summary>
    [Serializable]
    public class WifiBoardProgram
    {
        public string id { get; set; }
        public string name { get; set; }
        public int type { get; set; }
        public DateTime modifyTime { get; set; }
        public string modifyUserId { get; set; }
        public string remark { get; set; }
        public int T1 { get; set; }
        public int T2 { get; set; }
        public int T3 { get; set; }
        public string bak { get; set; }
        public string categoryName { get; set; }
        public int categoryid { get; set; }
    }
}
