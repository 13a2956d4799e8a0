using System;
using System.Collections;

using log4net;    //Ensure that the log4net.dll exists in the Software directory!


namespace Callerio.CallerioNet.UdpVersand
{
    /// <summary>
    /// Holds the raw received UDP data (content plus meta data)
    /// </summary>
    public class UdpVersandRawData
    {
        private readonly static ILog logger = LogManager.GetLogger(typeof(UdpVersandRawData));
        /// <summary>
        /// Number of cells returned by Fill, which is time, host and port.
        /// </summary>
        public static readonly int ElementCount = 3;
        
        private readonly byte[] data;          //Data including \n and \r
        private readonly int port;
        private readonly string host;
        private readonly string receiveTime;

        public UdpVersandRawData(byte[] data, int port, string host, string time)
        {
            this.data = data;
            this.port = port;
            this.host = host;
            this.receiveTime = time;
        }

        public byte[] Data { get { return data; } }
        public int Port { get { return port; } }
        public string Host { get { return host; } }
        public string Time { get { return receiveTime; } }

        /// <summary>
        /// Creates a string Array for easy filling an output table
        /// </summary>
        /// <returns></returns>
        public ArrayList Fill()
        {
            // The order is time, host, port. The count must stay equal to ElementCount.
            return new ArrayList {
                                    Time,
                                    Host,
                                    Port.ToString(),
                                  };
        }
    }
}
