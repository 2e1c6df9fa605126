namespace RendaDex.Media.Model.NetWork
{
    /// <summary>
    /// TransitResponseModel.Flag: YES on success, 0 otherwise.
    /// </summary>
    public enum ResponseFlag
    {
        YES = 1
    }
}
