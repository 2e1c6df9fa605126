namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// 统计结果 (one row of a statistic: a label, a name, counts and other values)
    /// </summary>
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
    }
}
