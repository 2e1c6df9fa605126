/*
 * Reads and writes LED display settings kept as child elements of /root/led in Leds.xml, in the
 * application base directory. The constructor loads the file once into an XmlDocument. GetParam
 * and SaveParam then find one element per setting name by XPath, and only SaveXml writes the
 * document back to disk. SetLedParams changes every field in memory before a single save, while
 * SetParam and the IsShouldUp setter save after each change. Settings are only updated, never
 * created: a missing element reads as an empty string and is ignored on write.
 */
using System;
using System.Xml;
using RendaDex.Media.LED;

namespace RendaDex.Media.LED.Utils
{
    /// <summary>
    /// 获取或设置Led配置信息
    /// </summary>
    public class LedConfig
    {
        /// <summary>
        /// Setting names are appended directly, so WIDTH resolves to the XPath /root/led/width; the
        /// trailing slash is required.
        /// </summary>
        private const string LEDROOT = @"/root/led/";
        /// <summary>
        /// This lock is static, so it is shared by every LedConfig instance, although each instance
        /// holds its own XmlDocument.
        /// </summary>
        private static readonly object xmlLock = new object();

        /// <summary>
        /// 节目是否可以向上平滑
        /// </summary>
        private const string ISSHOULDUP = "isShouldUp";

        /// <summary>
        /// LED显示屏名称字段名称
        /// </summary>
        public const string NAME = "name";
        public const string WIDTH = "width";
        public const string HEIGHT = "height";
        public const string IP = "ip";
        public const string BAUDRATE = "buatRate";
        public const string COMPORT = "comPort";
        public const string ADDRESS = "address";
        public const string LOCALPORT = "localPort";
        public const string RMTPORT = "rmtPort";
        /// <summary>
        /// LED显示屏移动速度
        /// </summary>
        public const string SPEED = "speed";
        /// <summary>
        /// LED显示屏亮度
        /// </summary>
        public const string BRIGHT = "bright";
        /// <summary>
        /// LED显示屏制造商
        /// </summary>
        public const string FIRM = "firm";

        private XmlDocument xml = new XmlDocument();
        private string xmlFile = AppDomain.CurrentDomain.BaseDirectory + @"Leds.xml";

        public LedConfig()
        {
            // Load throws if Leds.xml is absent or malformed, so construction fails instead of
            // producing an empty configuration.
            xml.Load(xmlFile);
        }

        /// <summary>
        /// 获取或设置节目是否可以向上平滑
        /// </summary>
        public bool IsShouldUp
        {
            get
            {
                bool value = false;
                // A missing element, or any text other than true/false in any letter case, leaves
                // value false.
                bool.TryParse(GetParam(ISSHOULDUP), out value);
                return value;
            }
            set
            {
                SetParam(ISSHOULDUP, value.ToString());
            }
        }

        private void SaveXml()
        {
            xml.Save(xmlFile);
        }

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="name">参数名称</param>
        /// <returns></returns>
        public string GetParam(string name)
        {
            string value = "";

            lock (xmlLock)
            {
                try
                {
                    // If no element matches, SelectSingleNode returns null and reading InnerText
                    // throws. The empty catch turns that, or any other failure, into an
                    // empty-string result.
                    XmlNode node = xml.SelectSingleNode(LEDROOT + name);
                    value = node.InnerText;
                }
                catch { }
            }
            return value;
        }

        private void SaveParam(string name, string value)
        {
            lock (xmlLock)
            {
                try
                {
                    XmlNode node = xml.SelectSingleNode(LEDROOT + name);
                    // A missing element is skipped silently here and no node is created, so a new
                    // setting name must already exist in the file.
                    node.InnerText = value;
                }
                catch { }
            }
        }

        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="name">参数名称</param>
        /// <param name="value">参数值</param>
        public void SetParam(string name, string value)
        {
            SaveParam(name, value);
            SaveXml();
        }

        /// <summary>
        /// 获取Led配置信息
        /// </summary>
        /// <returns></returns>
        public LedCommon.LedParam GetLedParams()
        {
            LedCommon.LedParam param = new LedCommon.LedParam();

            // Each TryParse writes straight into its field. Empty or unparseable text leaves 0, or
            // the enum's zero value. For example, a width element holding 70000 overflows short
            // and gives a width of 0.
            short.TryParse(GetParam(WIDTH), out param.width);
            short.TryParse(GetParam(HEIGHT), out param.height);
            param.ip = GetParam(IP);
            Enum.TryParse<BaudRate>(GetParam(BAUDRATE), out param.baudrate);
            int.TryParse(GetParam(COMPORT), out param.comPort);
            byte.TryParse(GetParam(ADDRESS), out param.address);
            byte.TryParse(GetParam(SPEED), out param.speed);
            int.TryParse(GetParam(LOCALPORT), out param.localPort);
            int.TryParse(GetParam(RMTPORT), out param.rmtPort);
            short.TryParse(GetParam(BRIGHT), out param.bright);
            Enum.TryParse<LedFirm>(GetParam(FIRM), out param.ledFirm);
            return param;
        }

        /// <summary>
        /// 保存Led配置信息
        /// </summary>
        /// <param name="param">Led配置信息</param>
        public void SetLedParams(LedCommon.LedParam param)
        {
            SaveParam(WIDTH, param.width.ToString());
            SaveParam(HEIGHT, param.height.ToString());
            SaveParam(IP, param.ip);
            SaveParam(BAUDRATE, param.baudrate.ToString());
            SaveParam(COMPORT, param.comPort.ToString());
            SaveParam(ADDRESS, param.address.ToString());
            SaveParam(LOCALPORT, param.localPort.ToString());
            SaveParam(RMTPORT, param.rmtPort.ToString());
            SaveParam(BRIGHT, param.bright.ToString());
            SaveParam(FIRM, param.ledFirm.ToString());
            SaveParam(SPEED, param.speed.ToString());
            // The SaveParam calls above change only the in-memory document; this single save
            // writes them all to disk. param.name is not stored.
            SaveXml();
        }        
    }
}
