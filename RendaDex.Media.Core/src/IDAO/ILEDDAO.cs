/*
 * Declares data access for LED screens and their attribute records. Attributes are written through
 * AddAttribute and ModifyAttribute and read back by LED id. LEDs are looked up by id, device id,
 * group or IP. DeleteLED and DeleteAttribute are separate calls that both take the LED id.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// LED显示屏DAO接口
    /// </summary>
    public interface ILEDDAO
    {
        string Add(LEDModel led, DbConnection connection);

        /// <summary>
        /// Returns every LED with its attributes in one call, instead of one FindAttrs call per
        /// LED.
        /// </summary>
        List<LEDModel> FindAllLedWithAttrs(DbConnection conn);

        LEDModel FindById(string ledId, DbConnection connection);

        LEDModel FindByDeviceId(string deviceId, DbConnection connection);

        List<LEDModel> FindByGroupId(string groupId, DbConnection connection);

        List<LEDAttributeModel> FindAttrs(string ledId, DbConnection connection);

        /// <summary>
        /// Assigns an LED to a group by passing both ids, so no model object is needed.
        /// </summary>
        bool AllocationGroup(string ledID, string groupId, DbConnection connection);

        bool ModifyAttribute(LEDAttributeModel attr, DbConnection connection);

        bool DeleteLED(string ledId, DbConnection connection);

        bool DeleteAttribute(string ledId, DbConnection connection);

        string AddAttribute(LEDAttributeModel attr, DbConnection connection);

        bool Modify(LEDModel led, DbConnection connection);

        List<LEDModel> FindByIp(string ip, DbConnection connection);
    }
}
