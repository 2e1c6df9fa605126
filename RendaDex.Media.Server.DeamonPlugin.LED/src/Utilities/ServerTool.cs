/*
 * Sends a request to the host server on the local machine and waits for its reply over a
 * short-lived TCP connection. Initial must be called first, as the plugin's Start does, because
 * the listen port and web URL come from the stored plugin core. Both send methods pack the
 * request, read framed replies until a final one arrives, then send Close and close the socket.
 * They differ only in the request and response message types.
 */
using System;
using RendaDex.Media.Model.NetWork;
using System.Net.Sockets;
using System.Net;
using System.Windows;
using RendaDex.Media.Server.PluginManager.Utilities;
using RendaDex.Media.Serialization;
using RendaDex.Media.NetWork;

namespace RendaDex.Media.Server.DeamonPlugin.LED.Utilities
{
    public class ServerTool
    {
        /// <summary>
        /// Shared by all callers; null until Initial runs, and then every access to its Server
        /// throws.
        /// </summary>
        private static PluginCore pluginData;
        public static void Initial(PluginCore pluginCore)
        {
            pluginData = pluginCore;
        }

        /// <summary>
        /// Same exchange as Transit but sent as a web request and ended by a web response; it
        /// blocks like Transit does.
        /// </summary>
        public static TransitResponseModel TransitAsyn(TransitRequestModel transitRequestModel)
        {
            byte[] buffer = MessageHelper.Pack((int)TransitionType.WebRequestOperate, transitRequestModel);

            Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // The configured timeout is in seconds; 5 becomes 5000 ms for both sending and
            // receiving.
            client.SendTimeout = client.ReceiveTimeout = ConfigurationHelper<Serialization.LEDConfiguration>.Current.TimeOut * 1000;
            IPEndPoint iPEnd = new IPEndPoint(IPAddress.Parse("127.0.0.1"), pluginData.Server.ListenPort);

            client.Connect(iPEnd);
            TCPSafeOperator.Send(client, buffer);

            bool pending = true;

            TransitResponseModel transitResponseModel = null;

            while (pending)
            {
                pending = false;
                // Each reply frame is a 4-byte type, a 4-byte length, both in network byte order,
                // then the body; header bytes 00 00 00 05 read as 5.
                buffer = TCPSafeOperator.Receive(client, 4);
                int messageType = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(buffer, 0));
                buffer = TCPSafeOperator.Receive(client, 4);
                int length = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(buffer, 0));
                buffer = null;
                // A zero or negative length means no body, and buffer stays null.
                if (0 < length)
                {
                    buffer = TCPSafeOperator.Receive(client, length);
                }
                switch (messageType)
                {
                    // Progress notices keep the loop waiting for the next frame.
                    case (int)TransitionType.Processing:
                    case (int)TransitionType.OperateAsyncStart:
                        pending = true;
                        break;
                    case (int)TransitionType.WebResponse:                                       
                        transitResponseModel = MessageHelper.Unpack<TransitResponseModel>(buffer);
                        break;
                    // Any other type ends the loop with a null result.
                    default:
                        break;
                }
            }
            client.Send(MessageHelper.Pack((int)TransitionType.Close));
            client.Close();
            return transitResponseModel;
        }

        public static TransitResponseModel Transit(TransitRequestModel transitRequestModel)
        {
            // Tagged as a plugin request so the server answers with PluginResponse.
            byte[] buffer = MessageHelper.Pack((int)TransitionType.PluginRequestOperate, transitRequestModel);

            Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            client.SendTimeout = client.ReceiveTimeout = ConfigurationHelper<Serialization.LEDConfiguration>.Current.TimeOut * 1000;
            IPEndPoint iPEnd = new IPEndPoint(IPAddress.Parse("127.0.0.1"), pluginData.Server.ListenPort);

            client.Connect(iPEnd);
            // Connect, send and receive errors are not caught here; they reach the caller.
            TCPSafeOperator.Send(client, buffer);

            bool pending = true;

            TransitResponseModel transitResponseModel = null;

            while (pending)
            {
                pending = false;
                buffer = TCPSafeOperator.Receive(client, 4);
                int messageType = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(buffer, 0));
                buffer = TCPSafeOperator.Receive(client, 4);
                int length = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(buffer, 0));
                buffer = null;
                if (0 < length)
                {
                    buffer = TCPSafeOperator.Receive(client, length);
                }
                switch (messageType)
                {
                    // Processing and async-start frames only report progress, so another frame is
                    // read.
                    case (int)TransitionType.Processing:
                    case (int)TransitionType.OperateAsyncStart:
                        pending = true;
                        break;
                    // The final reply; its body is the serialized response model.
                    case (int)TransitionType.PluginResponse:                       
                        transitResponseModel = MessageHelper.Unpack<TransitResponseModel>(buffer);
                        break;
                    default:
                        break;
                }
            }
            // Tells the server the exchange is over before the socket is closed.
            client.Send(MessageHelper.Pack((int)TransitionType.Close));
            client.Close();
            return transitResponseModel;
        }

        /// <summary>
        /// Web service address taken from the host server's settings; needs Initial to have run.
        /// </summary>
        public static string WebURL
        {
            get
            {
                return pluginData.Server.WebURL;
            }
        }
    }
}
