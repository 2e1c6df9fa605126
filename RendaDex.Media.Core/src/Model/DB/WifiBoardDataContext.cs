using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// WiFi board data context (a row of the wifiboarddatacontext table; devicename is the name of its board)
    /// </summary>
    [Serializable]
    public class WifiBoardDataContext
    {
        public int? id { get; set; }
        public string name { get; set; }
        public string content { get; set; }
        public string catalog { get; set; }
        public DateTime? modifytime { get; set; }
        public string mac { get; set; }
        public string devicename { get; set; }
    }
}
