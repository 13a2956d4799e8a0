using System.Net;
using System.Net.Sockets;

namespace Callerio.CallerioNet.UdpVersand
{
    /// <summary>
    /// Container für asynchrones Empfangen von UDP-Daten
    /// </summary>
    public class UdpState
    {
        /// <summary>
        /// The remote endpoint and client are passed together as the state object of an
        /// asynchronous receive.
        /// </summary>
        public IPEndPoint remoteEnd;
        public UdpClient client;
    }
}
