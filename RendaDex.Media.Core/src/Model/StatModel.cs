using System;

namespace RendaDex.Media.Model
{
    /// <summary>
    /// Statistics result (a row of a statistics procedure: a type, a name, counts and free text columns)
    /// </summary>
    [Serializable]
    public class StatModel
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public int Count1 { get; set; }
        public int Count2 { get; set; }
        public int Count3 { get; set; }
        public string Bk1 { get; set; }
        public string Bk2 { get; set; }
        public string Bk3 { get; set; }
        public string Bk4 { get; set; }
        public string Bk5 { get; set; }
        public string Bk6 { get; set; }
        public string Bk7 { get; set; }
    }
}
