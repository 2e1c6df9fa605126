// Example of RendaDex.Media.CommonLibrary: parse a connection string, then run a command
// through cmd.exe (stubs/cmd.exe stands in for it on this machine).
using RendaDex.Media.CommonLibrary;

var conn = CommonMethod.ParseConnectionString("server=127.0.0.1;port=3306;user id=rendadex;password=secret;database=rendadex");
System.Console.WriteLine("server " + conn.Ip + ", port " + conn.Port + ", database " + conn.Database);

var result = CommonMethod.ExecuteCommand("echo hello from cmd");
System.Console.WriteLine("command succeeded: " + result.Result);
