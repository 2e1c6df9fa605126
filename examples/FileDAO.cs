// Example of RendaDex.Media.FileDAO: add an action log and find it again. The DAOs keep
// their files under logs/FileDAO in the application's folder; csharp's own folder is Mono's, so the
// example runs itself again in an application domain based in RendaDex.Media.FileDAO's build folder, and removes what
// it wrote at the end.
using System.IO;
using RendaDex.Media.FileDAO;
using RendaDex.Media.Model.File;

var folder = Path.GetDirectoryName(typeof(ActionLogFileDAO).Assembly.Location) + "/";
if (AppDomain.CurrentDomain.BaseDirectory != folder)
{
    var domain = AppDomain.CreateDomain("FileDAO", null, new AppDomainSetup { ApplicationBase = folder });
    domain.ExecuteAssembly(System.Reflection.Assembly.GetEntryAssembly().Location, Environment.GetCommandLineArgs().Skip(1).ToArray());
} else {
    var actionLogs = new ActionLogFileDAO();
    var id = actionLogs.Add(null, new ActionLogModel { UserName = "admin", Ip = "127.0.0.1", Actions = "published program 1", Time = DateTime.Now });
    Console.WriteLine("added action log " + id);
    foreach (var log in actionLogs.Find("program", DateTime.Today, DateTime.Today.AddDays(1)))
        Console.WriteLine("found: " + log.Time + " " + log.UserName + " " + log.Actions);

    Directory.Delete(folder + "logs", true);
}
