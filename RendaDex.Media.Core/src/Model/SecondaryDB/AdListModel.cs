using System;

namespace RendaDex.Media.Model.SecondaryDB
{
    /// <summary>
    /// Ad list (a row of the ad_list table, with the name of the user who made it)
    /// </summary>
    public class AdListModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Remark { get; set; }
        public string CreateUserId { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime AdModifyTime { get; set; }
        public string CreateUserName { get; set; }
    }
}
