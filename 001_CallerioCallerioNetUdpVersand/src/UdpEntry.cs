/*
 * Pairs one received raw datagram with its parsed form and joins both into a single row of
 * strings, with the raw time, host and port columns first and the parsed columns after them.
 */
using System.Collections;


namespace Callerio.CallerioNet.UdpVersand
{
    public class UdpEntry
    {
        private readonly UdpVersandRawData rawData;
        private readonly IUdpData parsedData;

        public UdpEntry(UdpVersandRawData raw, IUdpData parsed)
        {
            rawData = raw;
            parsedData = parsed;
        }

        public UdpVersandRawData RawData
        {
            get
            {
                return rawData;
            }
        }

        public IUdpData ParsedData
        {
            get
            {
                return parsedData;
            }
        }

        public string[] Fill()
        {
            var allData = new ArrayList();

            allData.AddRange(RawData.Fill());
            // Null is passed as the time; the calleRio Home Fill overrides ignore it.
            allData.AddRange(ParsedData.Fill(null));

            return (string[])allData.ToArray(typeof(string));
        }
    }
}
