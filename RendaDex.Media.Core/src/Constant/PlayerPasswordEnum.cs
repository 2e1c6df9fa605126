namespace RendaDex.Media.Constant
{
    /// <summary>
    /// Player password state (the enable column of player_password; a new password is stored as 0 until it is enabled)
    /// </summary>
    public enum PlayerPasswordEnum
    {
        有效 = 1
    }
}
