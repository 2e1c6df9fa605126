using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// WiFi board program content (a row of the wifiboardprogram_content table)
    /// </summary>
    [Serializable]
    public class WifiBoardProgramContent
    {
        public string programid { get; set; }
        public string content { get; set; }
        public byte[] thumbnail { get; set; }
        public string categoryname { get; set; }
    }
}
