namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Role (a row of the role table)
    /// </summary>
    public class RoleModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string State { get; set; }
    }
}
