// Example of RendaDex.Media.DBDAO (the database DAOs): opens a connection with the provider and connection string that
// DbHelper's settings name, stores a player with PlayerDAO, finds it by its device id, then removes
// it. Run `bash build.sh` first: it starts MariaDB and loads the schema.
LoadAssembly("System.Data");
using RendaDex.DBUtility;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;

var connection = DbHelper.OpenConnection();
var players = new PlayerDAO();
var player = new PlayerModel { Name = "Lobby screen", DeviceId = "example-" + System.Guid.NewGuid().ToString("N").Substring(0, 8) };
System.Console.WriteLine("stored player " + players.Add(player, connection) + " for device " + player.DeviceId);
bool online = players.SetState(player.DeviceId, 1, connection);
var found = players.FindByDeviceId(player.DeviceId, connection);
System.Console.WriteLine("found: " + found.Name + ", state " + found.State + ", created " + found.CreateTime);
bool attributesRemoved = new PlayerAttributeDAO().DeleteByPlayerId(found.Id, connection);
System.Console.WriteLine("removed: " + players.DeleteByID(found.Id, connection));
connection.Close();
