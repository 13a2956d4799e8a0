using System.Collections;
using System.Net.Sockets;

using log4net;    //Ensure that the log4net.dll exists in the Software directory!


namespace Callerio.CallerioNet.UdpVersand
{
    /// <summary>
    /// Parsed MULTI frame from a calleRio Home converter. It is the only calleRio Home type that
    /// fills the user, key and input columns. IsValid always returns true.
    /// </summary>
    public class CallerioHomeMultiData : IUdpData
    {
        /*
         * UDP Data Format
         * 
         * "MULTI", calleRio Home:                       v1 - "CallerioNet_MULTI_callerioHome_Version_AKTION_UID_USERNAME_USESATUS_FID_KeyID_SERIAL_FSNAME_InputID_"
         * "MULTI", calleRio Home:                       v2 - "CallerioNet_MULTI_callerioHome_Version_AKTION_UID_USERNAME_USESATUS_FID_KeyID_SERIAL_FSNAME_InputID_DeviceID"
         *  
         */

        private readonly int version;    // Frame-Version        
        private readonly uint uid;
        private readonly string userName;
        private readonly CallerioHomeUserStatus userStatus;
        private readonly FingerId fid; // fid is fingerId 
        private readonly CallerioHomeKeyID keyId;
        private readonly string serial;
        private readonly string fsName;
        private readonly CallerioHomeAktion action;
        private readonly CallerioHomeInputID inputId;

        /// <summary>
        /// Full form with user data. Type is fixed to Multi and source to CallerioHomeConverterLan.
        /// </summary>
        public CallerioHomeMultiData(int v, uint uid, string uname, CallerioHomeUserStatus uStat, FingerId fid, CallerioHomeKeyID keyId, string ser, string fsName, CallerioHomeAktion act, CallerioHomeInputID i) :
            base(UdpTyp.Multi, UdpSource.CallerioHomeConverterLan)
        {
            version = v;
            this.uid = uid;
            userName = uname;
            userStatus = uStat;
            this.fid = fid;
            this.keyId = keyId;
            serial = ser;
            this.fsName = fsName;
            action = act;
            inputId = i;
        }

        /// <summary>
        /// Form without user data. UID becomes 0, the user name becomes "" and status and FID
        /// become Unknown, so the row still has fourteen cells.
        /// </summary>
        public CallerioHomeMultiData(int v, CallerioHomeKeyID keyId, string ser, string fsName, CallerioHomeAktion act, CallerioHomeInputID i) :
            base(UdpTyp.Multi, UdpSource.CallerioHomeConverterLan)
        {
            version = v;
            uid = 0;
            userName = "";
            userStatus = CallerioHomeUserStatus.Unknown;
            fid = FingerId.Unknown;
            this.keyId = keyId;
            serial = ser;
            this.fsName = fsName;
            action = act;
            inputId = i;
        }

        /// <summary>
        /// Create a string array for output filling
        /// </summary>
        /// <param name="time">Optinal parameter to add arbitrarily a time string</param>
        /// <returns>string array</returns>
        public override ArrayList Fill(string time)
        {
            // Column order must match the other types. Here columns 9 and 10 stay empty, while key
            // ID and input ID fill the last two.
            return new ArrayList { Type.ToString(),
                                   Source.ToString(),
                                   version.ToString(),
                                   action.ToString(),
                                   uid.ToString(),
                                   userName,
                                   userStatus.ToString(),
                                   fid.ToString(),
                                   "",
                                   "",
                                   serial,
                                   fsName,
                                   keyId.ToString(),
                                   inputId.ToString()};
        }

        public override bool IsValid()
        {
            return true;
        }

        public override string ToString()
        {
            return string.Format("Version:{0} Aktion:{1} uid:{2} User:'{3}' Status:{4} fid:{5} Key:{6} Serial:{7} FsName:'{8}' Input:{9}",
                version, action, uid, userName, userStatus, fid, keyId, serial, fsName, inputId);
        }
    }
}
