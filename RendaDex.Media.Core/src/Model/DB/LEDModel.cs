using System;
using System.Collections.Generic;
using System.Linq;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// LED screen (a row of the led table with its led_attribute rows)
    /// </summary>
    [Serializable]
    public class LEDModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string DeviceId { get; set; }
        public string GroupId { get; set; }
        public DateTime CreateTime { get; set; }
        public List<LEDAttributeModel> Attributes { get; set; } = new List<LEDAttributeModel>();

        /// <summary>
        /// The value of the last attribute of that name, so a value added later replaces an
        /// earlier one; an empty string when there is none.
        /// </summary>
        public string GetAttributeValueByName(string name)
        {
            LEDAttributeModel attribute = Attributes.LastOrDefault(a => a.Name == name);
            return attribute == null ? string.Empty : attribute.Value;
        }
    }
}
