using System;

namespace RendaDex.Media.LED.Control
{
    /// <summary>
    /// LED controller: drives the screens of one firm. Each call returns whether it succeeded and puts
    /// the answer, or the reason it failed, in error.
    /// </summary>
    public interface ILEDControl : IDisposable
    {
        bool SendProgram(LedCommon.LedParam param, string programXml, string folder, ref string error);

        bool SetLedPower(LedCommon.LedParam param, int power, ref string error);

        bool AdjustTime(LedCommon.LedParam param, ref string error);

        bool GetLedParams(ref LedCommon.LedParam param, ref string error);
    }
}
