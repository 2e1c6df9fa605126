/*
 * Maps a LedFirm value to a new ILEDControl instance, creating a fresh object on every call.
 */
using RendaDex.Media.Constant;
using RendaDex.Media.LED.Control;
using RendaDex.Media.LED.Control.Impl;

namespace RendaDex.Media.LED
{
    /// <summary>
    /// LEDControl工厂，用来根据ControlType创建不同类型的ILEDControl的实例
    /// </summary>
    public class LEDControlFactory
    {
        /// <summary>
        /// 根据类型获取控件
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ILEDControl GetControlByType(LedFirm type)
        {
            switch (type)
            {
                case LedFirm.shizhan_vs:
                    return new VisionShowLEDControl();
                case LedFirm.shizhan_vs2010:
                    return new VisionShowLED2010Control();
                default:
                    // Any LedFirm value without its own case ends here and raises ExSys with the
                    // value's name, rather than returning null.
                    throw new ExSys("无法创建实例，找不到匹配的类型{0}", type.ToString());
            }
        } 

    }
}
