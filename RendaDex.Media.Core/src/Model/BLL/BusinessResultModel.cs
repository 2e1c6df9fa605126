/*
 * Pairs a business operation's success flag with an explanatory message.
 */
namespace RendaDex.Media.Model.BLL
{
    /// <summary>
    /// 业务操作的结果
    /// </summary>
    public class BusinessResultModel
    {
        public bool Result { get; set; }
        public string Message { get; set; }
    }
}
