using System;

namespace RendaDex.Media.Model.SecondaryDB
{
    /// <summary>
    /// Current weather (a row of the currentWeather table: a city's weather now)
    /// </summary>
    [Serializable]
    public class CurrentWeatherModel
    {
        public string Id { get; set; }
        public string CityId { get; set; }
        public DateTime CollectTime { get; set; }
        public string WindDirection { get; set; }
        public int WindLevel { get; set; }
        public string Humidity { get; set; }
        public string Temperature { get; set; }
        public DateTime IssueTime { get; set; }
        public string DisplayName { get; set; }
    }
}
