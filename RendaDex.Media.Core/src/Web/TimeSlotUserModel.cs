using System;

namespace RendaDex.Media.Web.BehindCode.Models
{
    /// <summary>
    /// Relation of a time slice to a user (a row of the timesolt_recipe_user_ref table)
    /// </summary>
    public class TimeSlotUserModel
    {
        public string Id { get; set; }
        public string UserId { get; set; }
        public string ManagerUserId { get; set; }
        public string TimeSlotId { get; set; }
        public int Order { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime ModifyTime { get; set; }
    }
}
