namespace RendaDex.Media.Constant
{
    /// <summary>
    /// 消息状态 (the State column of messages)
    /// </summary>
    public enum MessageStateEnum
    {
        NEW = 0,
        READ = 1
    }
}
