using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// LED screen attribute (a row of the led_attribute table)
    /// </summary>
    [Serializable]
    public class LEDAttributeModel
    {
        public string Id { get; set; }
        public string LEDId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string Remark { get; set; }
    }
}
