namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Names of LED attributes (LEDAttributeModel.Name is the lower-case name).
    /// </summary>
    public enum AttributeType
    {
        WIDTH,
        HEIGHT,
        AUTOPOWER
    }
}
