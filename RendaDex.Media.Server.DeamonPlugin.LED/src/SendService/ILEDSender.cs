/*
 * Declares the operations the LED plugin dispatches to, each taking the forwarded transit request
 * and returning a response whose non-zero Flag the plugin treats as success. LEDModel is the
 * device description that the plugin sets before calling any operation; OpenConnection differs
 * from the rest by returning an updated device model instead of a response.
 */
using RendaDex.Media.Model.DB;
using RendaDex.Media.Model.NetWork;

namespace RendaDex.Media.Server.DeamonPlugin.LED.SendService
{
    /// <summary>
    /// led send
    /// </summary>
    public interface ILEDSender
    {
        /// <summary>
        /// 修改LED数据
        /// </summary>
        /// <param name="transitRequestModel"></param>
        TransitResponseModel ChangeLEDInfo(TransitRequestModel transitRequestModel);

        /// <summary>
        /// 同步节目
        /// </summary>
        /// <param name="transitRequestModel"></param>
        TransitResponseModel SynchronizeProgram(TransitRequestModel transitRequestModel);

        /// <summary>
        /// 关机
        /// </summary>
        /// <param name="transitRequestModel"></param>
        TransitResponseModel Shutdown(TransitRequestModel transitRequestModel);

        /// <summary>
        /// 开机
        /// </summary>
        /// <param name="transitRequestModel"></param>
        TransitResponseModel Startup(TransitRequestModel transitRequestModel);

        /// <summary>
        /// 校时
        /// </summary>
        /// <param name="transitRequestModel"></param>
        TransitResponseModel AdjustTime(TransitRequestModel transitRequestModel);
                    
        /// <summary>
        /// Device description the operations act on; the plugin assigns it right after building the
        /// sender.
        /// </summary>
        LEDModel LEDModel { get; set; }

        /// <summary>
        /// Returns the device model read back from the panel, or null when that fails; the plugin
        /// turns null into an unflagged response.
        /// </summary>
        LEDModel OpenConnection(TransitRequestModel transitRequestModel);
        TransitResponseModel Debug(TransitRequestModel transitRequestModel);
        TransitResponseModel SetSwitchTime(TransitRequestModel transitRequestModel);
        TransitResponseModel SendTextToLED(TransitRequestModel transitRequestModel);
    }
}
