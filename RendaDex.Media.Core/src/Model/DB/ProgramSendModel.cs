/*
 * Describes sending one program to one device: the program and its name, Len, Priority, Order, a
 * BeginTime to EndTime window, send, check and download states as text, and who sent, checked,
 * unchecked or cancelled it and when. DBWebService returns arrays of it from FindSendsByDeviceId
 * and changes SendState through UpdateSendState. isProgramAlreadySend is text, not a bool.
 */
using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Program send (a row of the program_send table; Account, UserName and isProgramAlreadySend go to
    /// program_send_log, PlayerName comes from the player table)
    /// </summary>
    [Serializable]
    public class ProgramSendModel
    {
        public string Id { get; set; }
        public string ProgramId { get; set; }
        public string Name { get; set; }
        public int Len { get; set; }
        public int Priority { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }
        public int Order { get; set; }
        public string DeviceId { get; set; }
        public string Type { get; set; }
        public string SendState { get; set; }
        public string CheckState { get; set; }
        public string SendUserId { get; set; }
        public string CheckUserId { get; set; }
        public string UncheckUserId { get; set; }
        public string CancelUserId { get; set; }
        public DateTime SendTime { get; set; }
        public DateTime CheckTime { get; set; }
        public DateTime UncheckTime { get; set; }
        public DateTime CancelTime { get; set; }
        public string Data { get; set; }
        public string Batch { get; set; }
        public string DownLoadStatus { get; set; }
        public string PlayerName { get; set; }
        public string Account { get; set; }
        public string UserName { get; set; }
        public string isProgramAlreadySend { get; set; }
    }
}
