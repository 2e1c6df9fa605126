namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Data source (a row of the datasource table)
    /// </summary>
    public class DatasourceModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Src { get; set; }
        public string Remarks { get; set; }
        public string Type { get; set; }
        public string Status { get; set; }
        public string Time { get; set; }
    }
}
