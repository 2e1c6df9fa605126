/*
 * Gathers one player's row (ids, name, unsigned State, create and refresh times) together with
 * screen, SD and system readings, most of them kept as strings. The lower-case members mirror
 * attribute keys: the DB service's UpdateAttribute calls use keys spelled the same way, such as
 * player_local_ip, lastonlinetime, switch and password.
 */
using System;
using System.Collections.Generic;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Player (a row of the player table; the lower-case members hold its player_attribute values)
    /// </summary>
    [Serializable]
    public class PlayerModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string DeviceId { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime RefreshTime { get; set; }
        public uint State { get; set; }
        /// <summary>
        /// The attribute rows themselves. DBWebService sets them only through WithAttributes
        /// (FindPlayerByDeviceId), so GetAllPlayers returns players with this member left unset.
        /// </summary>
        public List<PlayerAttributeModel> Attributes { get; set; }
        public int Variation { get; set; }
        public string SDInfo { get; set; }
        public DateTime SDTime { get; set; }
        /// <summary>
        /// Read back by GetScreenStateByDeviceId, which answers 0 when no player has that device
        /// id.
        /// </summary>
        public int ScreenState { get; set; }
        public DateTime ScreenTime { get; set; }
        public string SysDateTime { get; set; }
        public string SetScreenTime { get; set; }
        public string SetMachineTime { get; set; }
        public string ExeScreenTime { get; set; }
        public string ExeMachineTime { get; set; }
        public string SysMemory { get; set; }
        public string SysCPU { get; set; }
        public string SysSD { get; set; }
        public string bk1 { get; set; }
        public string bk2 { get; set; }
        public string bk3 { get; set; }
        public string playerplatform { get; set; }
        public string playerprograminfo { get; set; }
        public string playerdownloadinfo { get; set; }
        public string playerscreeninfo { get; set; }
        public string version { get; set; }
        public string receiver_version { get; set; }
        public string firmware_version { get; set; }
        /// <summary>
        /// This is text, not a DateTime: UpdateLastOnlineTime writes the local time to it in
        /// yyyy-MM-dd HH:mm:ss form.
        /// </summary>
        public string lastonlinetime { get; set; }
        public string mac { get; set; }
        public string player_local_ip { get; set; }
        public string player_network_ip { get; set; }
        public string server_ip { get; set; }
        public string playersystemruntime { get; set; }
        public string network_statu { get; set; }
        public string downloadthreshold { get; set; }
        public string downloadtime { get; set; }
        public string registered { get; set; }
        public string uptime { get; set; }
        /// <summary>
        /// The @ lets the keyword switch serve as a property name. Reflection still sees the name
        /// as switch, which is how mapping by property name matches it.
        /// </summary>
        public string @switch { get; set; }
        public string remark { get; set; }
        public string password { get; set; }
        public string weatherArea { get; set; }
        public string code { get; set; }
        public string number { get; set; }
        public string identifier { get; set; }
        public string address { get; set; }
    }
}
