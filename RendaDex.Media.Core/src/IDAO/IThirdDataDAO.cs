/*
 * Stores content under a file name without any DbConnection, and reads it back as a string or as
 * an object of a caller-chosen type.
 */
namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 第三方数据DAO接口
    /// </summary>
    public interface IThirdDataDAO
    {
        string Add(string content, string fileName);

        string ReadString(string fileName);

        T ReadObject<T>(string fileName);
    }
}
