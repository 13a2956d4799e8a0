using System.Collections;
using System.Net.Sockets;

using log4net;    //Ensure that the log4net.dll exists in the Software directory!


namespace Callerio.CallerioNet.UdpVersand
{
    /// <summary>
    /// Parsed HOME frame from a calleRio Home converter. IsValid always returns true.
    /// </summary>
    public class CallerioHomeHomeData : IUdpData
    {
        /*
         * UDP Data Format
         * 
         * "HOME", calleRio Home:                        v1 - "CallerioNet_HOME_callerioHome_Version_AKTION_UID_FID_REL_SERIAL_REL_REL_REL_REL_REL"
         * "HOME", calleRio Home:                        v2 - "CallerioNet_HOME_callerioHome_Version_AKTION_UID_FID_REL_SERIAL_REL_REL_REL_REL_REL_DeviceID"
         *  
         */

        private readonly int version;    // Frame-Version        0001
        private readonly uint uid;
        private readonly FingerId fid; // fid is fingerId 
        private readonly string serial;
        private readonly CallerioHomeAktion action;
        private readonly CallerioHomeRelayID relId;

        /// <summary>
        /// Full form with UID, FID, serial and relay. Type is fixed to Home and source to
        /// CallerioHomeConverterLan.
        /// </summary>
        public CallerioHomeHomeData(int v, CallerioHomeAktion act, uint uid, FingerId fid, string serial, CallerioHomeRelayID rel) :
            base(UdpTyp.Home, UdpSource.CallerioHomeConverterLan)
        {
            version = v;
            this.uid = uid;
            this.fid = fid;
            this.serial = serial;
            action = act;
            relId = rel;
        }

        /// <summary>
        /// Short form carrying only action and serial. UID becomes 0, FID and relay become Unknown.
        /// </summary>
        public CallerioHomeHomeData(int v, CallerioHomeAktion act, string serial) : base(UdpTyp.Home, UdpSource.CallerioHomeConverterLan)
        {
            version = v;
            uid = 0;
            fid = FingerId.Unknown;
            this.serial = serial;
            action = act;
            relId = CallerioHomeRelayID.RelayUnknown;
        }

        /// <summary>
        /// Create a string array for output filling
        /// </summary>
        /// <param name="time">Optinal parameter to add arbitrarily a time string</param>
        /// <returns>string array</returns>
        public override ArrayList Fill(string time)
        {
            // Fourteen columns in the shared order. The serial goes in column 11, the same slot
            // that MULTI uses for its serial.
            return new ArrayList { Type.ToString(),
                                   Source.ToString(),
                                   version.ToString(),
                                   action.ToString(),
                                   uid.ToString(),
                                   "",
                                   "",
                                   fid.ToString(),
                                   relId.ToString(),
                                   "",
                                   serial,
                                   "",
                                   "",
                                   "" };
        }

        public override bool IsValid()
        {
            return true;
        }

        public override string ToString()
        {
            return string.Format("Version:{0} Aktion:{1} uid:{2} fid:{3} Serial:{4} Relay:{5}",
                version, action, uid, fid, serial, relId);
        }
    }
}
