/*
 * Declares lookup, add, modify and delete of TimeSlotUserModel links. It also declares a batch
 * order update and grid listings by time slot or time part id. Every call runs on a DbConnection
 * the caller supplies.
 */
using RendaDex.Media.Web.BehindCode.Models;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// Time axis DAO interface: the links between time slots and users
    /// </summary>
    public interface ITimerShaftDAO
    {
        TimeSlotUserModel FindTimeSlotModelByUserId(string userId, string timeSlotId, DbConnection connection);

        bool AssociatedUsers(TimeSlotUserModel rsu, DbConnection connection);

        bool DeleteAssociatedUsersById(string id, DbConnection connection);

        bool ModifyAssociatedUsersById(TimeSlotUserModel tsu, DbConnection connection);

        /// <summary>
        /// Updates several entries in one call from a dictionary of string keys to string values.
        /// </summary>
        bool ModifyOrderById(Dictionary<string, string> dic, DbConnection connection);

        List<TimeSlotUserModel> FindAssociatedUsersByTimeSlotId(string timeSlotId, DbConnection connection);

        /// <summary>
        /// Returns TimeSlotUserGridModel rows by time part id, a different shape from the
        /// TimeSlotUserModel lists above.
        /// </summary>
        List<TimeSlotUserGridModel> FindUsersByTimePartId(string timePartId, DbConnection connection);
    }
}
