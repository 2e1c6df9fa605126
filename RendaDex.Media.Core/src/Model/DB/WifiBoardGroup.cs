using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// WiFi board group or program group (a row of the wifiboardgroup or wifiboardprogramgroup table)
    /// </summary>
    [Serializable]
    public class WifiBoardGroup
    {
        public int id { get; set; }
        public string name { get; set; }
        public int parentid { get; set; }
        public DateTime? modifytime { get; set; }
        public string modifyuser { get; set; }
    }
}
