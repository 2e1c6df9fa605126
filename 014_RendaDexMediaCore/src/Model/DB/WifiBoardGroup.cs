using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// WiFi画板分组或节目分组 (a row of the wifiboardgroup or wifiboardprogramgroup table)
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
