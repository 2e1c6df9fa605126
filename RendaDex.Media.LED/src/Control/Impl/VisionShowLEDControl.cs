using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using LEDEngineAPI;
using LEDEngineAPI.ServiceReference1;

namespace RendaDex.Media.LED.Control.Impl
{
    /// <summary>
    /// VisionShow LED controller: drives the screen through the LED engine service, whose address is the
    /// LEDEngineAddress setting in RendaDex.Media.LED.dll.config. The connection opens on the first
    /// call and closes on Dispose. The screen is described to the engine in the form of Leds.xml.
    /// </summary>
    public class VisionShowLEDControl : ILEDControl
    {
        private delegate bool EngineCall(out string message);

        private static readonly XmlSerializer ledSerializer = new XmlSerializer(typeof(LedCommon.LedParam));

        private LEDEngineWCF engine;

        private LEDEngineContractClient Engine
        {
            get
            {
                if (engine == null)
                {
                    Configuration config = ConfigurationManager.OpenExeConfiguration(typeof(VisionShowLEDControl).Assembly.Location);
                    engine = new LEDEngineWCF(config.AppSettings.Settings["LEDEngineAddress"].Value);
                }
                return engine.Client;
            }
        }

        /// <summary>
        /// Sends the program with every picture it names (element type="ledpicture", item src),
        /// each read from folder + src.
        /// </summary>
        public bool SendProgram(LedCommon.LedParam param, string programXml, string folder, ref string error)
        {
            return Call(ref error, (out string message) => Engine.AddProgram(out message, ToLedXml(param), programXml, ReadPictures(programXml, folder)));
        }

        /// <summary>
        /// 0 turns the screen off, any other value on.
        /// </summary>
        public bool SetLedPower(LedCommon.LedParam param, int power, ref string error)
        {
            string ledXml = ToLedXml(param);
            return power == 0
                ? Call(ref error, (out string message) => Engine.PowerOff(out message, ledXml))
                : Call(ref error, (out string message) => Engine.PowerOn(out message, ledXml));
        }

        public bool AdjustTime(LedCommon.LedParam param, ref string error)
        {
            return Call(ref error, (out string message) => Engine.ResizeTime(out message, ToLedXml(param)));
        }

        /// <summary>
        /// Replaces param with the screen as the engine holds it.
        /// </summary>
        public bool GetLedParams(ref LedCommon.LedParam param, ref string error)
        {
            string ledXml = ToLedXml(param);
            string status = null;
            if (!Call(ref status, (out string message) => Engine.GetScreenStatus(out message, ledXml)))
            {
                error = status;
                return false;
            }
            param = (LedCommon.LedParam)ledSerializer.Deserialize(XElement.Parse(status).Element("led").CreateReader());
            return true;
        }

        public void Dispose()
        {
            if (engine != null)
            {
                engine.Dispose();
                engine = null;
            }
        }

        private static bool Call(ref string error, EngineCall call)
        {
            try
            {
                string message;
                bool result = call(out message);
                error = message;
                return result;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        private static string ToLedXml(LedCommon.LedParam param)
        {
            XDocument led = new XDocument();
            using (var writer = led.CreateWriter())
            {
                ledSerializer.Serialize(writer, param);
            }
            return new XElement("root", led.Root).ToString();
        }

        private static program_File_content[] ReadPictures(string programXml, string folder)
        {
            return XDocument.Parse(programXml).Descendants("element")
                .Where(element => (string)element.Attribute("type") == "ledpicture")
                .Elements("item").Select(item => (string)item.Attribute("src")).Where(src => src != null).Distinct()
                .Select(src => new program_File_content { Src = src, Content = File.ReadAllBytes(folder + src) })
                .ToArray();
        }
    }
}
