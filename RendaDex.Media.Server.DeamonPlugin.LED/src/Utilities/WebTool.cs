/*
 * Looks up LED device data by calling a remote web service through the shared HttpClient. The
 * finders build the service call as a parameter string naming the LEDService class, the
 * FindByDeviceId method and the device id. Post then URL-encodes that whole string into one data
 * field, posts it to the given URL and deserializes the JSON reply into the requested type.
 */
using RendaDex.Media.NetWork;
using RendaDex.Media.Serialization;
using RendaDex.Media.Model.DB;
using System.Web;

namespace RendaDex.Media.Server.DeamonPlugin.LED.Utilities
{
    public class WebTool
    {       
        /// <summary>
        /// HTTP工具
        /// </summary>
        private static HttpClient client = new HttpClient();

        /// <summary>
        /// 调用远程WebService类别的PostRemoteMethod方法,获取LEDModel对象
        /// </summary>
        /// <param name="deviceId">设备编号</param>
        /// <returns>LEDModel对象</returns>
        public static LEDModel FindLEDModel(string deviceId)
        {
            // The device id is placed unescaped inside a one-element array literal: "A1" gives
            // guments=['A1']; the whole string is encoded later in Post.
            string parameters = string.Format("?responderId=common&class=LEDService&method=FindByDeviceId&guments=['{0}']", deviceId);
            return Post<LEDModel>(ServerTool.WebURL, parameters);
        }

        /// <summary>
        /// Same service call as FindLEDModel but the reply is read as an LEDSendModel.
        /// </summary>
        public static LEDSendModel FindLEDSendModel(string deviceId)
        {
            string parameters = string.Format("responderId=common&class=LEDService&method=FindByDeviceId&guments=['{0}']", deviceId);
            return Post<LEDSendModel>(ServerTool.WebURL, parameters);
        }
        
        public static TResult Post<TResult>(string url, string parameters)
        {
            // The complete parameter string is URL-encoded into a single data value, so its own
            // ampersands and equals signs travel as part of that value.
            parameters = "data=" + HttpUtility.UrlEncode(parameters);
            string text = client.Post(url, parameters).ResponseText;

            // The response text is parsed as JSON into TResult.
            return JsonHelper.DeserializeObject<TResult>(text);
        }
    }
}
