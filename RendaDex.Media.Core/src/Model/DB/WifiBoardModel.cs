/*
 * Holds one WiFi display board: integer id and group, mac, name, width and height, epdsize,
 * version, model and manufacturer. The nullable members (mode, lastreporttime, battery, sleeptime,
 * temperature) let a missing reading stay null instead of becoming zero or DateTime.MinValue.
 */
using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// WiFi board (a row of the wifiboard table)
    /// </summary>
    [Serializable]
    public class WifiBoardModel
    {
        public int id { get; set; }
        public string mac { get; set; }
        public int groupid { get; set; }
        public int? mode { get; set; }
        public string name { get; set; }
        public double width { get; set; }
        public double height { get; set; }
        public int epdsize { get; set; }
        public string version { get; set; }
        public string model { get; set; }
        public string manufacturer { get; set; }
        public DateTime? lastreporttime { get; set; }
        public double? battery { get; set; }
        public int? sleeptime { get; set; }
        public double? temperature { get; set; }
        public string downloadstate { get; set; }
    }
}
