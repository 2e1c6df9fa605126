/*
 * Carries one user account's row: account, Password and Code as strings, name, state, an
 * ExpiredTime, creator and modifier ids with their times, a remark and ten spare slots Bak0 to
 * Bak9. No checks are made, so an unset ExpiredTime stays at DateTime.MinValue. Unlike most models
 * here, this class is not marked [Serializable].
 */
using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// User (a row of the user table)
    /// </summary>
    public class UserModel
    {
        public string Id { get; set; }
        public string Account { get; set; }
        public string Password { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string State { get; set; }
        public DateTime ExpiredTime { get; set; }
        public string CreateUserId { get; set; }
        public DateTime CreateTime { get; set; }
        public string ModifyUserId { get; set; }
        public DateTime ModifyTime { get; set; }
        public string Remark { get; set; }
        public string Bak0 { get; set; }
        public string Bak1 { get; set; }
        public string Bak2 { get; set; }
        public string Bak3 { get; set; }
        public string Bak4 { get; set; }
        public string Bak5 { get; set; }
        public string Bak6 { get; set; }
        public string Bak7 { get; set; }
        public string Bak8 { get; set; }
        public string Bak9 { get; set; }
    }
}
