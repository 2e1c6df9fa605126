using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RendaDex.Media.Model.DB;
using RendaDex.Media.Model.NetWork;
using RendaDex.Media.NetWork;
using RendaDex.Media.Serialization;
using RendaDex.Media.Server.PluginManager.Categories;
using RendaDex.Media.Server.PluginManager.PluginDefine;

namespace RendaDex.Media.Server
{
    /// <summary>
    /// The server's message service: listens on ListenPort and reads the messages of each
    /// connection (see MessageHelper) until TransitionType.Close. A message goes to the ITCPPlugin
    /// of its type, which answers on the socket. PluginRequestOperate and WebRequestOperate go on,
    /// as PluginRequestOperate, to the terminal at the ip and remoteport of the LED model in the
    /// request's Data; both answer OperateAsyncStart, then PluginResponse or WebResponse (to
    /// WebRequestOperate) with the payload of the terminal's answer. Any other message gets
    /// ErrorInvokeSendService, and a terminal that cannot be reached ErrorDeviceNoMatchLed. A
    /// message that cannot be read ends its connection.
    /// </summary>
    public class MessageService
    {
        private TcpListener listener;

        public int ListenPort { get; set; }

        public IEnumerable<IPlugin> Plugins { get; set; }

        public void Start()
        {
            if (listener != null) return;
            listener = new TcpListener(IPAddress.Any, ListenPort);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start(listener);
        }

        public void Stop()
        {
            if (listener == null) return;
            listener.Stop();
            listener = null;
        }

        private void Accept(object state)
        {
            var accepting = (TcpListener)state;
            try
            {
                while (true)
                {
                    Socket accept = accepting.AcceptSocket();
                    new Thread(() => Serve(accept)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(Socket accept)
        {
            using (accept)
            {
                try
                {
                    int type;
                    byte[] data;
                    while ((type = MessageHelper.Read(accept, out data)) != (int)TransitionType.Close)
                    {
                        Handle(accept, type, data);
                    }
                }
                catch (Exception) { }
            }
        }

        private void Handle(Socket accept, int type, byte[] data)
        {
            ITCPPlugin plugin = Plugin(type);
            if (plugin != null)
            {
                plugin.Do(accept, data);
                return;
            }
            bool web = type == (int)TransitionType.WebRequestOperate;
            TransitRequestModel request = web || type == (int)TransitionType.PluginRequestOperate ? MessageHelper.Unpack<TransitRequestModel>(data) : null;
            if (request == null)
            {
                TCPSafeOperator.Send(accept, MessageHelper.Pack((int)TransitionType.ErrorInvokeSendService));
                return;
            }
            TCPSafeOperator.Send(accept, MessageHelper.Pack((int)TransitionType.OperateAsyncStart));
            try
            {
                LEDModel led = ObjectHelper.DeserializeObject<LEDModel>(request.Data);
                TransitResponseModel response = Forward(led.GetAttributeValueByName("ip"), int.Parse(led.GetAttributeValueByName("remoteport")), request);
                TCPSafeOperator.Send(accept, MessageHelper.Pack((int)(web ? TransitionType.WebResponse : TransitionType.PluginResponse), response));
            }
            catch (Exception)
            {
                TCPSafeOperator.Send(accept, MessageHelper.Pack((int)TransitionType.ErrorDeviceNoMatchLed));
            }
        }

        private ITCPPlugin Plugin(int type)
        {
            return Plugins.OfType<ITCPPlugin>().FirstOrDefault(p => p.Type == type);
        }

        /// <summary>
        /// Sends the request to the terminal at host:port and reads the answer's model.
        /// </summary>
        private static TransitResponseModel Forward(string host, int port, TransitRequestModel request)
        {
            using (var client = new TcpClient(host, port))
            {
                byte[] answer;
                TCPSafeOperator.Send(client.Client, MessageHelper.Pack((int)TransitionType.PluginRequestOperate, request));
                MessageHelper.Read(client.Client, out answer);
                TCPSafeOperator.Send(client.Client, MessageHelper.Pack((int)TransitionType.Close));
                return MessageHelper.Unpack<TransitResponseModel>(answer);
            }
        }
    }
}
