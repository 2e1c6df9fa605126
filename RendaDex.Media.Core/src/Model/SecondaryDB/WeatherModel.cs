using System;

namespace RendaDex.Media.Model.SecondaryDB
{
    /// <summary>
    /// Weather forecast (a row of the weather table: one day of a city's forecast)
    /// </summary>
    [Serializable]
    public class WeatherModel
    {
        public string Id { get; set; }
        public string CityId { get; set; }
        public DateTime Date { get; set; }
        public DateTime CollectTime { get; set; }
        public string DayWeather { get; set; }
        public string NightWeather { get; set; }
        public int MaxTemperature { get; set; }
        public int MinTemperature { get; set; }
        public string Wind { get; set; }
        public string WindDescription { get; set; }
        public DateTime IssueTime { get; set; }
        public string DisplayName { get; set; }
    }
}
