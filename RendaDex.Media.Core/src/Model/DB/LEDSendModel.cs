/*
 * Carries one LED send: the program and the screen it targets (ProgramId, DeviceId, LedName), its
 * send and check states, a BeginTime to EndTime window, Len, Priority, Order and Batch, and who
 * sent, checked or unchecked it and when. DBWebService.LEDSend fills it from the client's send
 * model by matching property names. Any member with no same-named source therefore stays at its
 * default.
 */
using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// LED send record (a row of the led_send table, with the name of its screen)
    /// </summary>
    [Serializable]
    public class LEDSendModel
    {
        public string Id { get; set; }
        public string ProgramId { get; set; }
        public string Name { get; set; }
        public string LedName { get; set; }
        public string DeviceId { get; set; }
        public string Type { get; set; }
        public string SendState { get; set; }
        public string CheckState { get; set; }
        public int Len { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }
        public string SendUserId { get; set; }
        public string CheckUserId { get; set; }
        public string UncheckUserId { get; set; }
        public DateTime SendTime { get; set; }
        public DateTime CheckTime { get; set; }
        public DateTime UncheckTime { get; set; }
        public string Data { get; set; }
        public int Priority { get; set; }
        public int Order { get; set; }
        public string Batch { get; set; }
    }
}
