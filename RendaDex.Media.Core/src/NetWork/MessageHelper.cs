using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using RendaDex.Media.Serialization;

namespace RendaDex.Media.NetWork
{
    /// <summary>
    /// A message of the server's message service: the type code and the payload's length, each
    /// 4 bytes in network byte order, then the payload, a model as UTF-8 JSON (none when no model).
    /// </summary>
    public static class MessageHelper
    {
        public static byte[] Pack(int type)
        {
            return Pack(type, null);
        }

        public static byte[] Pack(int type, object model)
        {
            byte[] payload = model == null ? new byte[0] : Encoding.UTF8.GetBytes(JsonHelper.SerializeObject(model, false));
            byte[] data = new byte[8 + payload.Length];
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(type)).CopyTo(data, 0);
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(payload.Length)).CopyTo(data, 4);
            payload.CopyTo(data, 8);
            return data;
        }

        /// <summary>
        /// Reads one message from the socket: returns its type, with its payload in data.
        /// </summary>
        public static int Read(Socket socket, out byte[] data)
        {
            int type = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(TCPSafeOperator.Receive(socket, 4), 0));
            int length = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(TCPSafeOperator.Receive(socket, 4), 0));
            data = TCPSafeOperator.Receive(socket, length);
            return type;
        }

        /// <summary>
        /// The model in a payload; the default for no payload.
        /// </summary>
        public static T Unpack<T>(byte[] data)
        {
            return data == null ? default(T) : JsonHelper.DeserializeObject<T>(Encoding.UTF8.GetString(data));
        }
    }
}
