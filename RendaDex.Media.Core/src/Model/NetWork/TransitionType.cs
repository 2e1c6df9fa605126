namespace RendaDex.Media.Model.NetWork
{
    /// <summary>
    /// Message type: the type code at the head of each message of the server's message service.
    /// </summary>
    public enum TransitionType
    {
        Close = 1,
        Processing = 2,
        OperateAsyncStart = 3,
        PluginRequestOperate = 4,
        PluginResponse = 5,
        WebRequestOperate = 6,
        WebResponse = 7,
        LedManager = 100,
        LedResponse = 101,
        LedChangedInfo = 102,
        LedSyncProgram = 103,
        LedOff = 104,
        LedOpen = 105,
        LedAdjustTime = 106,
        LedDebugProgram = 107,
        LedOpenPower = 108,
        LedText = 109,
        LedOpenConnection = 110,
        ErrorDeviceNoMatchLed = 900,
        ErrorInvokeSendService = 901
    }
}
