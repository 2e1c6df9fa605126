namespace RendaDex.Media.Constant
{
    /// <summary>
    /// Message state (the State column of messages)
    /// </summary>
    public enum MessageStateEnum
    {
        NEW = 0,
        READ = 1
    }
}
