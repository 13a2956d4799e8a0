using System;
using System.Collections;
using log4net;

namespace Callerio.CallerioNet.UdpVersand

{
    /// <summary>
    /// Klasse zur Kapselung des Rareversands
    /// </summary>
    public class CallerioNetTsRareData : IUdpData
    {
        #region private Felder
        private static readonly ILog logger = LogManager.GetLogger(typeof (CallerioNetTsRareData));

        private readonly int version;
        private readonly int code;
        private readonly uint deviceid;                 // DeviceId
        private readonly string serial;                 // Device-Serial
        private readonly uint uid;                      // User Id
        private readonly uint fid;                      // Fingerid
        private readonly string eventName;              // Namen des letzten Events in OffLine-Anlagen
        private readonly string time;                   // Zeit des Events
        private readonly string user;                   // Benutzername
        private readonly string persid;                 // Persönliche Id
        #endregion

        /// <summary>
        /// Konstruktor zur Kapselung eines Rare- bzw Rare v2-Paketes
        /// </summary>
        /// <param name="v">Rare- bzw. Rare v2-Paketversion</param>
        /// <param name="c">UDP-Versand-Code</param>
        /// <param name="devid">Geräte-ID</param>
        /// <param name="serial">Seriennummer</param>
        /// <param name="evtName">Name des letzten Events in OffLine-Anlagen</param>
        /// <param name="time">Ereigniszeitpunkt</param>
        public CallerioNetTsRareData(int v, int c, uint devid, string serial, string evtName, string time)
            : base(UdpTyp.Rare, UdpSource.CallerioNetTerminalServer)
        {
            // Without user information, uid and fid are 0 and the user name and personal id are
            // empty. IsValid accepts this only because uid is 0.
            this.version = v;
            this.code = c;
            this.deviceid = devid;
            this.serial = serial;
            this.uid = 0;
            this.fid = 0;
            this.eventName = evtName;
            this.time = time;
            this.user = string.Empty;
            this.persid = string.Empty;
        }
        /// <summary>
        /// Konstruktor zur Kapselung eines Rare- bzw Rare v2-Paketes
        /// </summary>
        /// <param name="v">Rare- bzw. Rare v2-Paketversion</param>
        /// <param name="c">UDP-Versand-Code</param>
        /// <param name="devid">Geräte-ID</param>
        /// <param name="serial">Seriennummer</param>
        /// <param name="uid">Userid</param>
        /// <param name="fid">Fingerid</param>
        /// <param name="evtName">Name des letzten Events in OffLine-Anlagen</param>
        /// <param name="time">Ereigniszeitpunkt</param>
        /// <param name="user">Userbezeichnung</param>
        /// <param name="pid">Personal-Id</param>
        public CallerioNetTsRareData(int v, int c, uint devid, string serial, uint uid, uint fid, string evtName, string time, string user, string pid)
            : base(UdpTyp.Rare, UdpSource.CallerioNetTerminalServer)
        {
            this.version = v;
            this.code = c;
            this.deviceid = devid;
            this.serial = serial;
            this.uid = uid;
            this.fid = fid;
            this.eventName = evtName;
            this.time = time;
            this.user = user;
            this.persid = pid;
        }

        #region public Methoden
        /// <summary>
        /// Methode zum Ausgeben der rare-Daten
        /// </summary>
        /// <param name="time">wird nicht verwendet</param>
        public override ArrayList Fill(string time)
        {
            // Unlike the converter packets, the code is always read as an ActionCode, whatever the
            // version. The device id is shown in decimal, not hex.
            return new ArrayList
                {
                    Type.ToString(),
                    Source.ToString(),
                    GetversionString(this.version),
                    string.Format("{0} [{1}]",Helper.ActionCodeFromValue(this.code),this.code.ToString()),
                    FormatDateTimeString(this.time),
                    this.deviceid.ToString(),
                    FormatDeviceSerial(this.serial),
                    this.eventName,
                    this.uid.ToString(),
                    string.Format("{0} [{1}]", (FingerId)this.fid,this.fid),
                    this.user,
                    this.persid
                };
        }

        /// <summary>
        /// Methode zur Überprüfung des Inhaltes
        /// </summary>
        /// <returns>true wenn Inhalt i.o. ansonsten false</returns>
        public override bool IsValid()
        {
            // Version
            if (DefaultKnownRareVersion != this.version && DefaultKnownRareUserDefVersion != this.version)
            {
                logger.FatalFormat("IsValid: version:{0} unexpected [Expect: {1} or {2}]", this.version, DefaultKnownRareVersion, DefaultKnownRareUserDefVersion);
                return false;
            }

            // ActionCode
            if (!Helper.IsValidActionCodeValue(this.code))
            {
                logger.FatalFormat("IsValid: code:{0} unexpected [Expect: {1} - {2} or {3}]",
                    this.code, ActionCode.None, ActionCode.Reboot, ActionCode.Reject);
                return false;
            }

            // DeviceID
            if (0 == this.deviceid)
            {
                // A device id of 0 is rejected.
                logger.FatalFormat("IsValid: deviceid:{0} is 0", this.deviceid);
                return false;
            }

            // Serialnumber
            if (string.IsNullOrEmpty(this.serial) || this.serial.Length != 14)
            {
                // Exactly 14 characters are required for the 6-4-4 serial split.
                logger.FatalFormat("IsValid: serial:'{0}' unexpected length", this.serial);
                return false;
            }

            // Event-Zeitpunkt
            if (string.IsNullOrEmpty(this.time))
            {
                // Only emptiness is checked; the time string's layout is not verified.
                logger.FatalFormat("IsValid: time:'{0}' empty string", this.time);
                return false;
            }

            // User-Id / Finger-Id
            if (0 == this.uid)
            {
                // uid 0 means no user, so fid must be 0. The user name is not checked in this
                // case.
                if (0 != this.fid)
                {
                    logger.FatalFormat("IsValid: fid:{0} invalid value[expect 0 if uid == 0]", this.fid);
                    return false;
                }
            }
            else
            {
                // With a user set, both the finger id and a non-empty user name are required. Only
                // the first failure is logged. The personal id is never checked.
                if (!Helper.IsValidFingerId(this.fid))
                {
                    logger.FatalFormat("IsValid: fid:{0} invalid value", this.fid);
                    return false;
                }
                if (string.IsNullOrEmpty(this.user))
                {
                    logger.FatalFormat("IsValid: user:'{0}' empty string", this.user);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gibt den internen Zustand als String zurück
        /// </summary>
        /// <returns>der interne Zustand als String</returns>
        public override string ToString()
        {
            return string.Format("{0} Version:{1} DeviceID:{2}, Serial:{3} Code:{4} uid:{5} fid:{6} EvtName:'{7}' Username:'{8}' pid:'{9}'",
                this.time,
                GetversionString(this.version),
                this.deviceid,
                this.serial,
                this.code,
                this.uid,
                this.fid,
                this.eventName,
                this.user,
                this.persid);
        }
        #endregion
    }
}
