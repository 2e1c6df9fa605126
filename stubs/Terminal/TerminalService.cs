// Stand-in for a terminal: a player with LED screens on its serial ports ("channeling"), to which
// the server's message service hands on PluginRequestOperate messages (at the ip and remoteport of
// the LED model). It reads each message (type, length, payload as MessageHelper packs them), keeps
// what it gets per screen (program and its pictures, power, time set, power timer, LED model) and answers
// PluginResponse from that; an operation it does not know is refused.
// Start: mono stubs/Terminal/bin/Debug/net48/Terminal.exe [port] (5006 when none); runs until stopped.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RendaDex.Media.Model.DB;
using RendaDex.Media.Model.NetWork;
using RendaDex.Media.NetWork;
using RendaDex.Media.Serialization;

namespace RendaDex.Stubs.Terminal
{
    public class TerminalService
    {
        /// <summary>What the terminal keeps of one screen.</summary>
        public class Screen
        {
            public string Program;
            public Dictionary<string, byte[]> Pictures = new Dictionary<string, byte[]>();
            public bool Power;
            public DateTime? Time;
            public string AutoPower;
            public LEDModel Led;
        }

        /// <summary>The screens by DeviceId.</summary>
        public readonly Dictionary<string, Screen> Screens = new Dictionary<string, Screen>();

        private readonly TcpListener listener;

        public TerminalService(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5006;
            new TerminalService(port);
            Console.WriteLine("Terminal stand-in listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    Socket socket = listener.AcceptSocket();
                    new Thread(() => Serve(socket)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
        }

        private void Serve(Socket socket)
        {
            using (socket)
            {
                try
                {
                    while (true)
                    {
                        byte[] data;
                        int type = MessageHelper.Read(socket, out data);
                        if (type == (int)TransitionType.Close) return;
                        TransitResponseModel response = new TransitResponseModel();
                        try
                        {
                            if (type != (int)TransitionType.PluginRequestOperate) throw new ArgumentException("not a plug-in request: " + type);
                            response.Remark = Do(MessageHelper.Unpack<TransitRequestModel>(data));
                            response.Flag = (int)ResponseFlag.YES;
                        }
                        catch (Exception ex)
                        {
                            response.Remark = ex.Message;
                        }
                        TCPSafeOperator.Send(socket, MessageHelper.Pack((int)TransitionType.PluginResponse, response));
                    }
                }
                catch (Exception) { }
            }
        }

        private string Do(TransitRequestModel request)
        {
            LEDModel led = ObjectHelper.DeserializeObject<LEDModel>(request.Data);
            string name = led.DeviceId + " on serial port " + led.GetAttributeValueByName("channelingno");
            lock (Screens)
            {
                Screen screen;
                if (!Screens.TryGetValue(led.DeviceId, out screen)) Screens[led.DeviceId] = screen = new Screen();
                switch ((TransitionType)request.TransitType)
                {
                    case TransitionType.LedSyncProgram:
                        screen.Program = request.Content;
                        screen.Pictures = ObjectHelper.DeserializeObject<Dictionary<string, byte[]>>(request.ImageData);
                        return "program with " + screen.Pictures.Count + " pictures on " + name;
                    case TransitionType.LedOff:
                    case TransitionType.LedOpen:
                        screen.Power = request.TransitType == (int)TransitionType.LedOpen;
                        return name + (screen.Power ? " on" : " off");
                    case TransitionType.LedAdjustTime:
                        screen.Time = DateTime.Now;
                        return name + " time set to " + screen.Time;
                    case TransitionType.LedOpenPower:
                        screen.AutoPower = request.Content;
                        return name + " power timer " + screen.AutoPower;
                    case TransitionType.LedChangedInfo:
                        screen.Led = led;
                        return name + " kept";
                    default:
                        throw new ArgumentException("unknown operation " + request.TransitType);
                }
            }
        }
    }
}
