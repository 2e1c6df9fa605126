// Example of DBServiceClient, the SOAP client of the DB web service: it calls the service at the address of
// its setting (the default of Settings.cs), here the stand-in stubs/DBService on the database of `bash build.sh`.
// Start the stand-in first, as the README says.
LoadAssembly("System.Web.Services");
using System.Text;
using System.Threading;
using DBServiceClient.DBClient;

var service = new DBService();
Console.WriteLine("DB web service at " + service.Url);
bool saved = service.SaveWeather(new CurrentWeatherModel { Id = "example", CityId = "101010100", DisplayName = "Beijing", Temperature = "21",
    Humidity = "40%", WindDirection = "N", WindLevel = 2, CollectTime = DateTime.Now, IssueTime = DateTime.Now });
var weather = service.FindCurrentWeatherByCityId("101010100", null);
Console.WriteLine(weather.DisplayName + ": " + weather.Temperature + " C, humidity " + weather.Humidity);

// A message stored for the hall screen, then popped by an asynchronous call.
service.StoreMessage("example", "hall", 1, 1, Encoding.UTF8.GetBytes("doors open at 9"), DateTime.Now.AddMinutes(5), 0);
var popped = new ManualResetEvent(false);
service.PopMessagesCompleted += (sender, e) =>
{
    foreach (var message in e.Result)
        Console.WriteLine("message for " + message.Second + ": " + Encoding.UTF8.GetString((byte[])message.Fifth));
    popped.Set();
};
service.PopMessagesAsync(10);
bool answered = popped.WaitOne(60000);
Console.WriteLine(service.ny_UploadLoadProgramCount() + " programs; tables in error: " + service.CheckAllTable().Length);
