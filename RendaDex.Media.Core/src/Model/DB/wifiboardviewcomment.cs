using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// The comment of a column of a view (a row of the wifiboardviewcomment table)
    /// </summary>
    [Serializable]
    public class wifiboardviewcomment
    {
        public int id { get; set; }
        public string source { get; set; }
        public string name { get; set; }
        public string comment { get; set; }
    }
}
