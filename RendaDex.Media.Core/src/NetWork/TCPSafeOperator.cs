using System.IO;
using System.Net.Sockets;

namespace RendaDex.Media.NetWork
{
    /// <summary>
    /// Sends all the bytes given, receives exactly the bytes asked for.
    /// </summary>
    public static class TCPSafeOperator
    {
        public static void Send(Socket socket, byte[] data)
        {
            for (int sent = 0; sent < data.Length; )
            {
                sent += socket.Send(data, sent, data.Length - sent, SocketFlags.None);
            }
        }

        /// <summary>
        /// Throws EndOfStreamException when the other end closes first.
        /// </summary>
        public static byte[] Receive(Socket socket, int count)
        {
            byte[] data = new byte[count];
            for (int received = 0; received < count; )
            {
                int read = socket.Receive(data, received, count - received, SocketFlags.None);
                if (read == 0)
                {
                    throw new EndOfStreamException();
                }
                received += read;
            }
            return data;
        }
    }
}
