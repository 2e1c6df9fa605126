namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Group (a row of the group table; parentId makes the tree)
    /// </summary>
    public class GroupModel
    {
        public string Id { get; set; }
        public string ParentId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Desc { get; set; }
        public string Remark { get; set; }
    }
}
