using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

using log4net;    //Ensure that the log4net.dll exists in the Software directory!


namespace Callerio.CallerioNet.UdpVersand
{
    /// <summary>
    /// Managed the UDP receiver and the received data.
    /// </summary>
    public class UdpVersandReceiver
    {
        private readonly static ILog logger = LogManager.GetLogger(typeof(UdpVersandReceiver));
        private IPEndPoint endPoint;
        private UdpClient client;

        /// <summary>
        /// Contains all received UDP data in a message queue system
        /// </summary>
        private readonly Queue<UdpVersandRawData> queue;       //Inhalt ist vom Typ UdpVersandRawData

        /// <summary>
        /// Initialize all needed variabels
        /// </summary>
        public UdpVersandReceiver()
        {
            queue = new Queue<UdpVersandRawData>();
        }

        /// <summary>
        /// Start UDP Receiving
        /// </summary>
        /// <returns>False if the address or the port is invalid.</returns>
        public bool Start(IPAddress addr, int port)
        {
            // The valid port range is 1 to 65535. Port 0 is rejected.
            if (addr == null || port < 1 || port > 65535) return false;

            endPoint = new IPEndPoint(addr, port);
            // Binds the local end point. This throws if the port is already in use.
            client = new UdpClient(endPoint);

            var state = new UdpState
            {
                remoteEnd = null,
                client = client
            };
            // Starts the receive chain. Each callback posts the next receive.
            client.BeginReceive(new AsyncCallback(UdpReceiveCallback), state);

            return true;
        }

        /// <summary>
        /// Stop updating data and closes the connection
        /// </summary>
        public void Stop()
        {
            if (client != null)
            {
                // Closing the socket ends the pending receive. The callback then hits
                // ObjectDisposedException and the chain stops.
                client.Client.Close();
                client = null;
            }

            endPoint = null;

            lock (queue)
            {
                // Entries not yet fetched are dropped on stop.
                queue.Clear();
            }
        }

        /// <summary>
        /// Called after receiving of an UDP message.
        /// Everything received will be written to a global buffer.
        /// </summary>
        /// <param name="ar"></param>
        public void UdpReceiveCallback(IAsyncResult ar)
        {
            try
            {
                UdpState state = ((UdpState)(ar.AsyncState));

                // EndReceive fills state.remoteEnd with the sender, which is then read for port
                // and host.
                byte[] data = state.client.EndReceive(ar, ref state.remoteEnd);

                //Einrueckung wird nicht entfernt, da das Dateninhalt groesser als 0 sein muss
                lock (queue)
                {
                    // Arrival time is taken when the message is dequeued from the socket, as
                    // local-culture text. The lock is needed because the callback runs on a pool
                    // thread while the UI reads the queue.
                    queue.Enqueue(new UdpVersandRawData(data, state.remoteEnd.Port, state.remoteEnd.Address.ToString(), System.DateTime.Now.ToString()));
                }
                // Re-arms the receive only after a successful receive. An exception other than
                // ObjectDisposedException ends the chain and is not caught here.
                state.client.BeginReceive(new AsyncCallback(UdpReceiveCallback), state);
            }
            catch (ObjectDisposedException)
            {
                //Dieser Fehler wird geworfen, wenn die Verbindung beendet wird, waehrend noch auf Empfang gewartet wird
                //Normale Situation, daher kein Handling notwendig
            }
        }

        /// <summary>
        /// Indicates whether there are any new messages available.
        /// </summary>
        /// <returns>True, if new data is available</returns>
        public bool IsUdpVersandEntryAvailable()
        {
            bool value;

            lock (queue)
            {
                value = (queue.Count != 0);
            }

            return value;
        }

        /// <summary>
        /// Get the last entered UDP data (raw format, not parsed)
        /// </summary>
        /// <returns>Raw Data</returns>
        public UdpVersandRawData GetLastUdpVersandEntry()
        {
            UdpVersandRawData actuallyData = null;

            lock (queue)
            {
                if (queue.Count != 0)
                {
                    actuallyData = queue.Dequeue();
                }
            }

            return actuallyData;
        }
    }
}
