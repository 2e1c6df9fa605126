using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Schedule (a row of the scheduling table with its category's name)
    /// </summary>
    [Serializable]
    public class SchedulingModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string CreateUserId { get; set; }
        public DateTime CreateTime { get; set; }
        public string ModifyUserId { get; set; }
        public DateTime ModifyTime { get; set; }
        public string Remark { get; set; }
    }
}
