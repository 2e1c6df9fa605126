using System;
using System.Xml.Linq;
using RendaDex.Media.LED.Control;
using RendaDex.Media.LED.Utils;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.LED.Player
{
    /// <summary>
    /// LED player: drives the screen that a model describes, through the control of the model's firm.
    /// Each call returns whether it succeeded and puts the answer, or the reason it failed, in
    /// error. Dispose closes the control's connection.
    /// </summary>
    public class LedPlayer : IDisposable
    {
        private LedCommon.LedParam param = new LedCommon.LedParam();
        private ILEDControl control;

        public LedPlayer(LEDModel ledModel)
        {
            ParseUtil.ParseLedParam(ledModel, ref param);
            control = LEDControlFactory.GetControlByType(param.ledFirm);
        }

        /// <summary>
        /// Sends a program, with the pictures it names read from folder + each src.
        /// </summary>
        public bool SendProgram(string programXml, string folder, ref string error)
        {
            return control.SendProgram(param, programXml, folder, ref error);
        }

        /// <summary>
        /// Power on or off: 0 turns the screen off, 1 on.
        /// </summary>
        public bool SetLedPower(int power, ref string error)
        {
            return control.SetLedPower(param, power, ref error);
        }

        /// <summary>
        /// 校时
        /// </summary>
        public bool AdjustTime(ref string error)
        {
            return control.AdjustTime(param, ref error);
        }

        /// <summary>
        /// Reads the screen's parameters and adds them to the model's attributes.
        /// </summary>
        public bool GetLedParams(ref LEDModel ledModel, ref string error)
        {
            LedCommon.LedParam screen = param;
            if (!control.GetLedParams(ref screen, ref error))
            {
                return false;
            }
            ParseUtil.LoadLEDAttr(screen, ref ledModel);
            return true;
        }

        /// <summary>
        /// Sends a debug program: shows the text in a program of the given size.
        /// </summary>
        public bool SendDebugProgram(string text, int width, int height, ref string msg)
        {
            XElement program = new XElement("program", new XAttribute("width", width), new XAttribute("height", height),
                new XElement("element", new XAttribute("type", "ledtext"), new XElement("item", text)));
            return control.SendProgram(param, program.ToString(), string.Empty, ref msg);
        }

        public void Dispose()
        {
            control.Dispose();
        }
    }
}
