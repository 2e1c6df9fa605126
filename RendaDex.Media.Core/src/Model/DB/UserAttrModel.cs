namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// User attribute (a row of the user_attr table)
    /// </summary>
    public class UserAttrModel
    {
        public string Id { get; set; }
        public string UserId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string NameDesc { get; set; }
        public string ValueDesc { get; set; }
    }
}
