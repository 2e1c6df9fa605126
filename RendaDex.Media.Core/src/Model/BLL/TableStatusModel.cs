/*
 * Per-table status and success flag; DBWebService's repair and optimize calls need every flag
 * true.
 */
namespace RendaDex.Media.Model.BLL
{
    /// <summary>
    /// 数据表修复、优化的结果
    /// </summary>
    public class TableStatusModel
    {
        public string TableName { get; set; }
        public string Status { get; set; }
        public bool OperationResult { get; set; }
    }
}
