/*
 * Converts LED display values between byte arrays, text and model objects. IPv4 and MAC addresses
 * convert to and from dotted or dashed text, and 32-byte name buffers convert to and from strings.
 * LedCommon.LedParam fields map to and from the name/value attributes of an LEDModel. The address
 * methods return success and pass the converted value through an out parameter, with FormatInt and
 * TryParseByte supporting the MAC methods. LoadLEDAttr and ParseLedParam use the same attribute
 * names, so values written by one read back through the other, except the name, which
 * ParseLedParam takes from DeviceId.
 */
using System;
using System.Linq;
using System.Text;
using RendaDex.Media.LED;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.LED.Utils
{
    /// <summary>
    /// 解析类，用来实现一些简单类型的转换计算
    /// </summary>
    public class ParseUtil
    {
        private const byte IPCOUNT = 4;
        private const byte MACCOUNT = 6;


        /// <summary>
        /// IP从byte转换成string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool ByteToIP(byte[] value, out string result)
        {
            bool isSucc = false;
            result = "";
            if (value.Length == IPCOUNT)
            {
                result = value[0] + "." + value[1] + "." + value[2] + "." + value[3];
                isSucc = true;
            }

            return isSucc;
        }

        /// <summary>
        /// IP从string转换成byte
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IPToByte(string value, out byte[] result)
        {
            bool isSucc = true;
            result = new byte[IPCOUNT];
            string[] paraArray = value.Trim().Split(new char[] { '.' });
            if (paraArray.Length == IPCOUNT)
            {
                for (int i = 0; i < paraArray.Length; i++)
                {
                    // byte.TryParse rejects non-numeric parts and parts above 255. The loop stops
                    // at the first failure, leaving earlier bytes parsed and later ones zero.
                    isSucc = byte.TryParse(paraArray[i], out result[i]);
                    if (!isSucc)
                    {
                        break;
                    }
                }
            }
            else
            {
                isSucc = false;
            }

            return isSucc;
        }
        /// <summary>
        /// 将Mac地址从byte转换成string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool ByteToMac(byte[] value, out string result)
        {
            bool isSucc = false;
            result = "";
            if (value.Length == MACCOUNT)
            {
                // Hex digits come out lowercase and padded to two characters, so a first byte of
                // 0x1A gives "1a" and 0x00 gives "00".
                result = FormatInt(value[0], 16, 2) + "-" + FormatInt(value[1], 16, 2) + "-" +
                    FormatInt(value[2], 16, 2) + "-" + FormatInt(value[3], 16, 2) + "-" +
                    FormatInt(value[4], 16, 2) + "-" + FormatInt(value[5], 16, 2);
                isSucc = true;
            }
            return isSucc;
        }

        #region 私有方法

        /// <summary>
        /// Converts value to the given base and left-pads it with zeros up to length. Longer
        /// results are not cut. For example, 10 in base 16 gives "a", which becomes "0a".
        /// </summary>
        private static string FormatInt(int value, int format, int length)
        {
            StringBuilder sb = new StringBuilder();
            string result = Convert.ToString(value, format);
            //因为显示需要Mac地址必须是两位16进制字符，所以不足两位前面补0
            for (int k = result.Length; k < length; k++)
            {
                sb.Append("0");
            }
            sb.Append(result);

            return sb.ToString();
        }

        /// <summary>
        /// 将Mac地址从string转换成byte
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool MacToByte(string value, out byte[] result)
        {
            bool isSucc = true;
            result = new byte[MACCOUNT];

            // Only dash-separated text splits into six parts; colon-separated addresses fail the
            // count check.
            string[] paraArray = value.Trim().Split(new char[] { '-' });
            if (paraArray.Length == MACCOUNT)
            {
                for (int i = 0; i < paraArray.Length; i++)
                {
                    //为了解析返回unsigend int类型的值，使用传入16进制解析格式的方式
                    isSucc = TryParseByte(paraArray[i], 16, out result[i]);
                    if (!isSucc)
                    {
                        break;
                    }
                }
            }
            else
            {
                isSucc = false;
            }

            return isSucc;
        }

        public static bool TryParseByte(string value, int format, out byte result)
        {
            bool isSucc = false;
            result = 0;
            try
            {
                // Hex parts are parsed case-insensitively, so "FF" gives 255. "100" overflows a
                // byte and throws, as do bad digits or an unsupported base; each failure is
                // reported as false with result 0.
                result = Convert.ToByte(value, format);
                isSucc = true;
            }
            catch { }

            return isSucc;
        }

        #endregion

        /// <summary>
        /// 将显示屏对象转换成net对象
        /// </summary>
        /// <param name="param"></param>
        /// <param name="ledModel"></param>
        public static void LoadLEDAttr(LedCommon.LedParam param, ref LEDModel ledModel)
        {
            // Comes with eleven attributes, appended without checking for existing ones. comPort
            // is stored as channelingno and ledFirm as model, and param.name is not added.
            ledModel.Attributes.Add(new LEDAttributeModel() { Name = "ip", Value = param.ip });
            ledModel.Attributes.Add(new LEDAttributeModel() { Name = "height", Value = param.height.ToString() });
            ledModel.Attributes.Add(new LEDAttributeModel() { Name = "address", Value = param.address.ToString() });
            // Drops the first four characters of the enum name, so SBR_57600 becomes "57600",
            // which ParseLedParam matches back through Contains.
            ledModel.Attributes.Add(new LEDAttributeModel() { Name = "baudrate", Value = param.baudrate.ToString().Substring(4) });
            ledModel.Attributes.Add(new LEDAttributeModel() { Name = "channelingno", Value = param.comPort.ToString() });
            ledModel.Attributes.Add(new LEDAttributeModel() { Name = "localport", Value = param.localPort.ToString() });
            ledModel.Attributes.Add(new LEDAttributeModel() { Name = "model", Value = param.ledFirm.ToString() });
            ledModel.Attributes.Add(new LEDAttributeModel() { Name = "remoteport", Value = param.rmtPort.ToString() });
            ledModel.Attributes.Add(new LEDAttributeModel() { Name = "bright", Value = param.bright.ToString() });
            ledModel.Attributes.Add(new LEDAttributeModel() { Name = "width", Value = param.width.ToString() });
            ledModel.Attributes.Add(new LEDAttributeModel() { Name = "speed", Value = param.speed.ToString() });
        }

        /// <summary>
        /// 将net对象转换成对象
        /// </summary>
        /// <param name="ledModel"></param>
        /// <param name="param"></param>
        public static void ParseLedParam(LEDModel ledModel, ref LedCommon.LedParam param)
        {
            param.ip = ledModel.GetAttributeValueByName("ip");
            short.TryParse(ledModel.GetAttributeValueByName("width"), out param.width);
            short.TryParse(ledModel.GetAttributeValueByName("height"), out param.height);
            short.TryParse(ledModel.GetAttributeValueByName("bright"), out param.bright);            
            byte.TryParse(ledModel.GetAttributeValueByName("address"), out param.address);
            byte.TryParse(ledModel.GetAttributeValueByName("speed"), out param.speed);

            //波特率
            string baudrate = ledModel.GetAttributeValueByName("baudrate");
            // A blank or missing baudrate leaves param.baudrate unchanged. Otherwise SBR_57600 is
            // the fallback when no enum name matches.
            if (!string.IsNullOrWhiteSpace(baudrate))
            {
                param.baudrate = BaudRate.SBR_57600;
                foreach (BaudRate v in Enum.GetValues(typeof(BaudRate)))
                {
                    // The first enum value in declaration order whose name contains the text wins,
                    // so "57600" selects SBR_57600. A shorter fragment may match an earlier value.
                    if (v.ToString().Contains(baudrate))
                    {
                        param.baudrate = v;
                        break;
                    }
                }
            }
            
            //端口
            int.TryParse(ledModel.GetAttributeValueByName("channelingno"), out param.comPort);
            int.TryParse(ledModel.GetAttributeValueByName("localport"), out param.localPort);
            // A failed Enum.TryParse sets ledFirm to the enum's zero value instead of keeping the
            // old one. The numeric TryParse calls likewise reset their field to 0.
            Enum.TryParse<LedFirm>(ledModel.GetAttributeValueByName("model"), out param.ledFirm);
            int.TryParse(ledModel.GetAttributeValueByName("remoteport"), out param.rmtPort);

            // name comes from the model's DeviceId, not from an attribute.
            param.name = ledModel.DeviceId;
        }

        /// <summary>
        /// 解析名称到byte
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static void ParseNameByte(string value, out byte[] result)
        {
            // The result is always 32 bytes: characters past the 32nd are dropped and the rest is
            // zero-filled. Each char is cast to byte, which keeps only its low 8 bits.
            result = new byte[32];
            for (int i = 0; i < result.Length; i++)
            {
                if (value.Length > i)
                {
                    result[i] = (byte)value[i];
                }
                else
                {
                    result[i] = 0x00;
                }
            }
        }


        /// <summary>
        /// 解析byte为名称
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static void ParseLedName(byte[] value, out string result)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                // Every zero byte is skipped, not only trailing padding, so text after an embedded
                // zero is still appended. Each nonzero byte becomes the char with that code.
                if (value[i] > 0)
                {
                    sb.Append((char)value[i]);
                }
            }
            result = sb.ToString();
        }
    }
}
