/*
 * Records one action reported for a device: responder, action and type, content and target, an X
 * and Y location and an IP. Every member except CreateTime is a string, including ActionTime and
 * both coordinates, so nothing is parsed here.
 */
using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Player action (a row of the player_action table)
    /// </summary>
    [Serializable]
    public class PlayerActionModel
    {
        public string Id { get; set; }
        public string ResponderId { get; set; }
        public string Action { get; set; }
        public string DeviceId { get; set; }
        public string ActionType { get; set; }
        public string ActionTime { get; set; }
        public string Content { get; set; }
        public string Target { get; set; }
        public string LocationX { get; set; }
        public string LocationY { get; set; }
        public string Ip { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
