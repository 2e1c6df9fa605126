using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// A column of a wifiboard table with its comment and its table's comment, from information_schema
    /// </summary>
    [Serializable]
    public class Information_Schema
    {
        public string TABLE_NAME { get; set; }
        public string TABLE_COMMENT { get; set; }
        public string COLUMN_NAME { get; set; }
        public string COLUMN_COMMENT { get; set; }
    }
}
