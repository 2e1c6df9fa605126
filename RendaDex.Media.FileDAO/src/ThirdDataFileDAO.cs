/*
 * Keeps raw text files with caller-chosen names in the ThirdDatas folder, which is created on
 * first use. It reads them back either as plain text or as an object deserialized from JSON
 * through Read.
 */
using RendaDex.Media.IDAO;
using System.IO;

namespace RendaDex.Media.FileDAO
{
    /// <summary>
    /// 第三方数据文件DAO类
    /// </summary>
    internal class ThirdDataFileDAO : BaseFileDAO, IThirdDataDAO
    {
        protected override string TableName => "ThirdDatas";

        /// <summary>
        /// 添加文字到数据文件
        /// </summary>
        /// <param name="content">文字内容</param>
        /// <param name="fileName">文件名</param>
        /// <returns></returns>
        public string Add(string content, string fileName)
        {
            var filePath = GetTableDirectory();
            var file = Path.Combine(filePath, fileName);

            // WriteAllText replaces any existing file of the same name, so a repeated fileName
            // keeps only the latest content.
            File.WriteAllText(file, content);
            return fileName;
        }

        /// <summary>
        /// 从文件读取文本
        /// </summary>
        /// <param name="fileName">文件名</param>
        public string ReadString(string fileName)
        {
            var filePath = GetTableDirectory();
            fileName = Path.Combine(filePath, fileName);

            // A missing or unreadable file is not caught here, so its exception reaches the
            // caller.
            return File.ReadAllText(fileName);
        }

        /// <summary>
        /// 从文件读取对象
        /// </summary>
        /// <param name="fileName">文件名</param>
        public T ReadObject<T>(string fileName)
        {
            var filePath = GetTableDirectory();
            fileName = Path.Combine(filePath, fileName);

            return Read<T>(fileName);
        }
    }
}
