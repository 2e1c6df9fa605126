/*
 * Unlike the other DAO interfaces, takes no DbConnection, and its model comes from the Model.File
 * namespace.
 */
using RendaDex.Media.Model.File;
using System.Collections.Generic;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 登录日志DAO接口
    /// </summary>
    public interface ILoginLogDAO
    {
        string Add(LoginLogModel model);

        List<LoginLogModel> FindByUserName(string userName);
    }
}
