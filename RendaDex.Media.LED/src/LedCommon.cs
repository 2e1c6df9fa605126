using System.Xml.Serialization;
using RendaDex.Media.LED.Utils;

namespace RendaDex.Media.LED
{
    /// <summary>
    /// LED显示屏的公共定义
    /// </summary>
    public class LedCommon
    {
        /// <summary>
        /// Screen parameters. As XML it is the led element of Leds.xml, with the element names of LedConfig.
        /// </summary>
        [XmlRoot("led")]
        public struct LedParam
        {
            public string name;
            public short width;
            public short height;
            public string ip;
            [XmlElement(LedConfig.BAUDRATE)]
            public BaudRate baudrate;
            public int comPort;
            public byte address;
            public byte speed;
            public int localPort;
            public int rmtPort;
            public short bright;
            [XmlElement(LedConfig.FIRM)]
            public LedFirm ledFirm;
        }
    }

    /// <summary>
    /// 串口波特率
    /// </summary>
    public enum BaudRate
    {
        SBR_9600,
        SBR_19200,
        SBR_38400,
        SBR_57600,
        SBR_115200
    }

    /// <summary>
    /// LED显示屏制造商
    /// </summary>
    public enum LedFirm
    {
        shizhan_vs,
        shizhan_vs2010
    }
}
