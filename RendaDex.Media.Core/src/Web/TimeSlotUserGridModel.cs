namespace RendaDex.Media.Web.BehindCode.Models
{
    /// <summary>
    /// A user's link to a time slot as the grid shows it: with the user's name, the state of the
    /// user's recipe for the slot, and the names of the slot and of its program.
    /// </summary>
    public class TimeSlotUserGridModel : TimeSlotUserModel
    {
        public string UserName { get; set; }
        public string State { get; set; }
        public string ProgramName { get; set; }
        public string TimePartName { get; set; }
    }
}
