using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// A row of the player_variation table.
    /// </summary>
    [Serializable]
    public class PlayerVariationModel
    {
    }
}
