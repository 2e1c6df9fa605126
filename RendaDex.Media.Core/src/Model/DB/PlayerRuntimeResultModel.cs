using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// A player's runtime summed over one day, as text.
    /// </summary>
    [Serializable]
    public class PlayerRuntimeResultModel
    {
        public string PlayerName { get; set; }
        public string LogDate { get; set; }
        public string Runtime { get; set; }
    }
}
