/*
 * Starts the message service on a free port with the LED plug-in, using ServerSetting.xml with its
 * listen port replaced, and a TerminalService on a second free port; Dispose stops both. Send
 * speaks the service's socket protocol: it packs one message, reads answers until one is neither
 * OperateAsyncStart nor Processing, sends Close, and unpacks the last answer. Request wraps an
 * LEDModel and optional program text and folder into a TransitRequestModel.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using RendaDex.Media.Model.DB;
using RendaDex.Media.Model.NetWork;
using RendaDex.Media.NetWork;
using RendaDex.Media.Serialization;
using RendaDex.Media.Server;
using RendaDex.Media.Server.DeamonPlugin.LED;
using RendaDex.Media.Server.PluginManager.Config;
using RendaDex.Media.Server.PluginManager.PluginDefine;
using RendaDex.Media.Server.PluginManager.Utilities;
using RendaDex.Stubs.Terminal;

namespace RendaDex.Tests.LEDPlugin
{
    /// <summary>
    /// The message service on a free port with the LED plug-in (started, as the server starts it,
    /// with the shipped ServerSetting.xml but that port), and the terminal stand-in on another free
    /// port.
    /// </summary>
    public class LEDPluginFixture : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor, so both ports are chosen before the
        /// setting and the terminal use them.
        /// </summary>
        public readonly DeamonLEDPlugin Plugin = new DeamonLEDPlugin();
        public readonly MessageService Service = new MessageService { ListenPort = FreePort() };
        public readonly int TerminalPort = FreePort();
        public readonly TerminalService Terminal;

        public LEDPluginFixture()
        {
            ServerSetting setting = ServerSetting.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerSetting.xml"));
            // The setting's port is replaced with the service's, so the plug-in is configured for
            // the port actually being listened on.
            setting.ListenPort = Service.ListenPort;
            Plugin.PluginCore = new PluginCore { Server = setting };
            // The plug-in is started before the service lists it and begins listening, so it is
            // ready for the first message.
            Plugin.Start();
            Service.Plugins = new IPlugin[] { Plugin };
            Service.Start();
            Terminal = new TerminalService(TerminalPort);
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free port, which is read back before the listener
            // stops; another process could still take it before it is reused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static TransitRequestModel Request(TransitionType type, LEDModel led, string content = null, string folder = null)
        {
            // The model is serialised into Data, the program text goes into Content, and the
            // picture folder goes into Remark.
            return new TransitRequestModel { TransitType = (int)type, Data = ObjectHelper.SerializeObject(led), Content = content, Remark = folder };
        }

        /// <summary>
        /// Sends a message to the port, reads answers past OperateAsyncStart and Processing as
        /// ServerTool does, then closes; returns the last answer's type.
        /// </summary>
        public static int Send(int port, int type, object model, out TransitResponseModel response)
        {
            using (var client = new TcpClient("127.0.0.1", port))
            {
                TCPSafeOperator.Send(client.Client, MessageHelper.Pack(type, model));
                int answer;
                byte[] data;
                do
                {
                    // Read returns the message type and hands back the payload in data;
                    // intermediate answers are skipped, so only the last payload is kept.
                    answer = MessageHelper.Read(client.Client, out data);
                } while (answer == (int)TransitionType.OperateAsyncStart || answer == (int)TransitionType.Processing);
                // A Close message is sent to end the exchange before the socket is disposed.
                TCPSafeOperator.Send(client.Client, MessageHelper.Pack((int)TransitionType.Close));
                // For some error answers this yields null, as the LedDebugProgram test expects.
                response = MessageHelper.Unpack<TransitResponseModel>(data);
                return answer;
            }
        }

        public TransitionType Send(TransitRequestModel request, out TransitResponseModel response)
        {
            // Every LED request goes as a LedManager message to the service's own port, and the
            // answer type is cast back to the enum.
            return (TransitionType)Send(Service.ListenPort, (int)TransitionType.LedManager, request, out response);
        }

        public void Dispose()
        {
            Service.Stop();
            Terminal.Stop();
        }
    }
}
