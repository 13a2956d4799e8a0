using System.Collections;
using System.Net.Sockets;

using log4net;    //Ensure that the log4net.dll exists in the Software directory!


namespace Callerio.CallerioNet.UdpVersand
{
    /// <summary>
    /// Parsed RARE frame from a calleRio Home converter. IsValid always returns true, so every frame
    /// built here is shown.
    /// </summary>
    public class CallerioHomeRareData : IUdpData
    {
        /*
         * UDP Data Format
         * 
         * "RARE", calleRio Home:                        v1 - "CallerioNet_RARE_callerioHome_Version_AKTION_UID_RS485Adresse_FID_REL_REL_REL_REL_REL_REL"
         * "RARE", calleRio Home:                        v2 - "CallerioNet_RARE_callerioHome_Version_AKTION_UID_RS485Adresse_FID_REL_REL_REL_REL_REL_REL_DeviceID"
         *  
         */

        private readonly int version;    // Frame-Version        0001
        private readonly CallerioHomeAktion action;
        private readonly uint rs485Addr;
        private readonly uint uid;
        private readonly FingerId fid; // fid is fingerId 
        private readonly CallerioHomeRelayID relID;

        /// <summary>
        /// Full form, used when the frame carries UID, FID and relay. Type and source are fixed to
        /// Rare and CallerioHomeConverterLan.
        /// </summary>
        public CallerioHomeRareData(int v, CallerioHomeAktion act, uint rs485addr, uint uid, FingerId fid, CallerioHomeRelayID r) : base(UdpTyp.Rare, UdpSource.CallerioHomeConverterLan)
        {
            version = v;
            action = act;
            rs485Addr = rs485addr;
            this.uid = uid;
            this.fid = fid;
            relID = r;
        }

        /// <summary>
        /// Short form for frames with only action and RS485 address. The other fields fall back to
        /// 0 and the Unknown enum values.
        /// </summary>
        public CallerioHomeRareData(int v, CallerioHomeAktion act, uint rs485addr) : base(UdpTyp.Rare, UdpSource.CallerioHomeConverterLan)
        {
            version = v;
            action = act;
            rs485Addr = rs485addr;
            uid = 0;
            fid = FingerId.Unknown;
            relID = CallerioHomeRelayID.RelayUnknown;
        }

        /// <summary>
        /// Create a string array for output filling
        /// </summary>
        /// <param name="time">Optinal parameter to add arbitrarily a time string</param>
        /// <returns>string array</returns>
        public override ArrayList Fill(string time)
        {
            // Fourteen columns in the same order as the other IUdpData types, so rows line up in
            // one table. Unused columns stay "". rs485Addr is not one of them.
            return new ArrayList { Type.ToString(),
                                   Source.ToString(),
                                   version.ToString(),
                                   action.ToString(),
                                   uid.ToString(),
                                   "",
                                   "",
                                   fid.ToString(),
                                   relID.ToString(),
                                   "",
                                   "",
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
            return string.Format("Version:{0} Aktion:{1} RS485:{2} uid:{3} fid:{4} Relay:{5}",
                version, action, rs485Addr, uid, fid, relID);
        }
    }
}
