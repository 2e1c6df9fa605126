using System;

namespace RendaDex.Media.Web.BehindCode.Models
{
    /// <summary>
    /// 时间片与用户的关系 (a row of the timesolt_recipe_user_ref table)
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
