// Example of RendaDex.MySqlDBProvider with RendaDex.DBUtility: DbHelper loads the MySQL provider that its settings
// name, connects to MariaDB and runs statements with parameters. Run `bash build.sh` first: it
// starts MariaDB and makes the database and its user.
LoadAssembly("System.Data");
using System.Data;
using RendaDex.DBUtility;

var connection = DbHelper.OpenConnection();
int rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, "CREATE TEMPORARY TABLE example (name VARCHAR(20), screens INT)");
foreach (var player in new[] { "hall:3", "lift:1", "shop:2" })
    rows += DbHelper.ExecuteNonQuery(connection, CommandType.Text, "INSERT INTO example VALUES (?name, ?screens)",
        DbHelper.MakeInParameter("@name", DbType.String, 20, player.Split(':')[0]),
        DbHelper.MakeInParameter("@screens", DbType.Int32, 4, int.Parse(player.Split(':')[1])));

System.Console.WriteLine(rows + " players inserted; those with at least 2 screens:");
using (var reader = DbHelper.ExecuteReader(connection, CommandType.Text, "SELECT name, screens FROM example WHERE screens >= ?least ORDER BY name",
    DbHelper.MakeInParameter("@least", DbType.Int32, 4, 2)))
    while (reader.Read())
        System.Console.WriteLine("  " + reader.GetString(0) + ": " + reader.GetInt32(1));
connection.Close();
