// Stand-in for the DB web service (see DBWebService.cs): its operations on players (PlayerDAO,
// PlayerAttributeDAO).
using System;
using System.Data.Common;
using System.Linq;
using System.Web.Services;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using W = DBServiceClient.DBClient;

namespace RendaDex.Stubs.DBService
{
    public partial class DBWebService
    {
        [WebMethod]
        public W.PlayerModel FindPlayerByDeviceId(string deviceId)
        {
            return Run(c => Map<W.PlayerModel>(WithAttributes(new PlayerDAO().FindByDeviceId(deviceId, c), c)));
        }

        /// <summary>Fills the player's attributes, both as its list and as the members they stand for.</summary>
        static PlayerModel WithAttributes(PlayerModel player, DbConnection c)
        {
            if (player != null)
            {
                var dao = new PlayerAttributeDAO();
                dao.FindListByPlayerId(player.Id, c, player);
                player.Attributes = dao.FindListByPlayerId(player.Id, c);
            }
            return player;
        }

        [WebMethod]
        public W.PlayerModel[] GetAllPlayers()
        {
            return Run(c => Map<W.PlayerModel[]>(new PlayerDAO().GetAllPlayerList(c)));
        }

        [WebMethod]
        public string[] GetAllPlayerMacs()
        {
            return Run(c => new PlayerDAO().GetAllPlayerList(c).Select(player => WithAttributes(player, c).mac).ToArray());
        }

        [WebMethod]
        public string[] GetAllDidNames()
        {
            return Run(c => new PlayerDAO().FindAllDidNames(c).ToArray());
        }

        [WebMethod]
        public bool UpdateInfo(W.PlayerModel player)
        {
            return Run(c => new PlayerDAO().UpdatePlayerUInfo(Map<PlayerModel>(player), c));
        }

        [WebMethod]
        public bool UpdateSelfIP(string deviceId, string ip)
        {
            return UpdateAttribute(deviceId, "player_local_ip", ip);
        }

        [WebMethod]
        public bool UpdateIP(string deviceId, string ip)
        {
            return UpdateAttribute(deviceId, "player_network_ip", ip);
        }

        [WebMethod]
        public bool UpdateLastOnlineTime(string deviceId)
        {
            return UpdateAttribute(deviceId, "lastonlinetime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        [WebMethod]
        public bool UpdateName(string deviceId, string name)
        {
            var dao = new PlayerDAO();
            return Run(c =>
            {
                PlayerModel player = dao.FindByDeviceId(deviceId, c);
                if (player == null) return false;
                player.Name = name;
                return dao.Modify(player, c);
            });
        }

        [WebMethod]
        public bool UpdateSchedulingName(string deviceId, string schedulingName)
        {
            return UpdateAttribute(deviceId, "schedulingName", schedulingName);
        }

        [WebMethod]
        public bool UpdateSwitchTime(string deviceId, string switchTime)
        {
            return UpdateAttribute(deviceId, "switch", switchTime);
        }

        [WebMethod]
        public bool UpdateAttribute(string deviceId, string name, string value)
        {
            return UpdateAttributes(deviceId, new[] { name }, new[] { value });
        }

        [WebMethod]
        public bool UpdateAttributes(string deviceId, string[] keys, string[] values)
        {
            return Run(c => new PlayerAttributeDAO().UpdateAttributes(deviceId, keys, values, c));
        }

        // The licence check stays in force: the stand-in refuses every registration and stores no key.
        [WebMethod]
        public bool Register(string deviceId, string key)
        {
            return false;
        }

        [WebMethod]
        public bool SetState(string deviceId, uint state)
        {
            return Run(c => new PlayerDAO().SetState(deviceId, state, c));
        }

        [WebMethod]
        public bool SetPlayerState(string values)
        {
            return Run(c => new PlayerDAO().SetState(values, c));
        }

        [WebMethod]
        public void ResetPlayerStatus()
        {
            Run(c => new PlayerDAO().ResetPlayerStatus(c));
        }

        [WebMethod]
        public string ExportState()
        {
            return Run(c => new PlayerDAO().ExportPlayerState(c).ToString());
        }

        [WebMethod]
        public string GetDownloadInfoByDeviceId(string deviceId)
        {
            return FindPlayerByDeviceId(deviceId)?.playerdownloadinfo;
        }

        [WebMethod]
        public int GetScreenStateByDeviceId(string deviceId)
        {
            return FindPlayerByDeviceId(deviceId)?.ScreenState ?? 0;
        }

        [WebMethod]
        public string GetDeviceTimeByDeviceId(string deviceId)
        {
            return FindPlayerByDeviceId(deviceId)?.SysDateTime;
        }

        [WebMethod]
        public bool UpdatePasswordByDeviceId(string deviceId, string password)
        {
            return UpdateAttribute(deviceId, "password", password);
        }

        [WebMethod]
        public bool SetScreenStateByDeviceId(string deviceId, int screenState)
        {
            var dao = new PlayerDAO();
            return Run(c =>
            {
                PlayerModel player = dao.FindByDeviceId(deviceId, c);
                if (player == null) return false;
                player.ScreenState = screenState;
                player.ScreenTime = DateTime.Now;
                return dao.SetScreenState(player, c);
            });
        }

        [WebMethod]
        public void UpdateOnlinePlayersState(string[] onlinePlayers)
        {
            Run(c => new PlayerDAO().UpdateOnlinePlayersState(onlinePlayers.ToList(), c));
        }

        [WebMethod]
        public string[] GetPlayersOnlineInfo()
        {
            return Run(c => new PlayerDAO().GetAllTerminalOnline(c).Select(player => player["deviceId"] + "$" + player["online"]).ToArray());
        }

        [WebMethod]
        public int ny_UploadLoadTerminalCount()
        {
            return Run(c => new PlayerDAO().Count(c));
        }

        // The values of the platform attribute that these counts look for, x86 and android, are taken
        // from the operations' names; online is state 1, as UpdateOnlinePlayersState sets it.
        [WebMethod]
        public int ny_UploadLoadX86Count()
        {
            return Run(c => new PlayerDAO().GetPlayerCountByAttribute("platform", "x86", null, c));
        }

        [WebMethod]
        public int ny_UploadLoadAndroidCount()
        {
            return Run(c => new PlayerDAO().GetPlayerCountByAttribute("platform", "android", null, c));
        }

        [WebMethod]
        public int ny_UploadLoadOnlineX86Count()
        {
            return Run(c => new PlayerDAO().GetPlayerCountByStateAndPlatform(1, "x86", null, c));
        }

        [WebMethod]
        public int ny_UploadLoadOnlineAndroidCount()
        {
            return Run(c => new PlayerDAO().GetPlayerCountByStateAndPlatform(1, "android", null, c));
        }
    }
}
