using System;
using System.Collections;
using log4net;

namespace Callerio.CallerioNet.UdpVersand

{
    /// <summary>
    /// Klasse zur Kapselung des Rareversands
    /// </summary>
    public class CallerioNetCvRareData : IUdpData
    {
        #region private Felder
        private static readonly ILog logger = LogManager.GetLogger(typeof(CallerioNetCvRareData));

        private readonly int version;
        private readonly int code;
        private readonly uint deviceid;                 // DeviceId
        private readonly string serial;                 // Device-Serial
        private readonly uint uid;                      // User Id
        private readonly uint fid;                      // Fingerid
        private readonly string time;                   // Zeit des Events
        #endregion

        /// <summary>
        /// Konstruktor zur Kapselung eines Rare- bzw Rare v2-Paketes
        /// </summary>
        /// <param name="v">Rare- bzw. Rare v2-Paketversion</param>
        /// <param name="c">UDP-Versand-Code</param>
        /// <param name="devid">Geräte-ID</param>
        /// <param name="serial">Seriennummer</param>
        /// <param name="time">Ereigniszeitpunkt</param>
        public CallerioNetCvRareData(int v, int c, uint devid, string serial, string time)
            : base(UdpTyp.Rare, UdpSource.CallerioNetConverterLan)
        {
            // A packet without user information gets uid 0 and fid 0. This matches the pairing
            // IsValid requires when uid is 0.
            this.version = v;
            this.code = c;
            this.deviceid = devid;
            this.serial = serial;
            this.uid = 0;
            this.fid = 0;
            this.time = time;
        }
        /// <summary>
        /// Konstruktor zur Kapselung eines Rare- bzw Rare v2-Paketes
        /// </summary>
        /// <param name="v">Rare- bzw. Rare v2-Paketversion</param>
        /// <param name="c">UDP-Versand-Code</param>
        /// <param name="devid">Geräte-ID</param>
        /// <param name="serial">Seriennummer</param>
        /// <param name="uid">Userid</param>
        /// <param name="ufrFinger">Fingerid</param>
        /// <param name="time">Ereigniszeitpunkt</param>
        public CallerioNetCvRareData(int v, int c, uint devid, string serial, uint uid, uint ufrFinger, string time)
            : base(UdpTyp.Rare, UdpSource.CallerioNetConverterLan)
        {
            this.version = v;
            this.code = c;
            this.deviceid = devid;
            this.serial = serial;
            this.uid = uid;
            this.fid = ufrFinger;
            this.time = time;
        }

        #region public Methoden
        /// <summary>
        /// Methode zum Ausgeben der rare-Daten
        /// </summary>
        /// <param name="time">wird nicht verwendet</param>
        public override ArrayList Fill(string time)
        {
            // The time argument is ignored; the event's own stored time is formatted instead.
            // Version 3 reads the code as an ActionCode, and any other version reads it as an
            // EventId.
            return new ArrayList
                {
                    Type.ToString(),
                    Source.ToString(),
                    GetversionString(this.version),
                    string.Format("{0} [{1}]", 
                        DefaultKnownRareVersion == this.version ? Helper.ActionCodeFromValue(this.code).ToString() : ((EventId)this.code).ToString(),
                        this.code.ToString()),
                    FormatDateTimeString(this.time),
                    string.Format("0x{0:x8}", this.deviceid),
                    FormatDeviceSerial(this.serial),
                    string.Empty,
                    this.uid.ToString(),
                    string.Format("{0} [{1}]", (FingerId)this.fid,this.fid),
                    string.Empty,
                    string.Empty
                };
        }

        /// <summary>
        /// Methode zur Überprüfung des Inhaltes
        /// </summary>
        /// <returns>true wenn Inhalt i.o. ansonsten false</returns>
        public override bool IsValid()
        {
            // Version
            if (DefaultKnownRareVersion != this.version && DefaultKnownRareVersion2 != this.version)
            {
                // The code check below depends on which of the two versions it is.
                logger.FatalFormat("IsValid: version:{0} unexpected [Expect: {1} or {2}]", this.version, DefaultKnownRareVersion, DefaultKnownRareVersion2);
                return false;
            }

            // ActionCode
            if (DefaultKnownRareVersion == this.version)
            {
                if (!Helper.IsValidActionCodeValue(this.code))
                {
                    logger.FatalFormat("IsValid: code:{0} unexpected [Expect: {1} - {2} or {3}]",
                        this.code, ActionCode.None, ActionCode.Reboot, ActionCode.Reject);
                    return false;
                }
            }
            else // DefaultKnownRareVersion2 == this.version
            {
                // This branch is reached only for version 5, which uses the EventId range or codes
                // of 1000 and above.
                if (!Helper.IsValidEventIdValue(this.code))
                {
                    logger.FatalFormat("IsValid: code:{0} unexpected [Expect: {1} - {2} or >= 1000]",
                        this.code, EventId.None, EventId.DefaultEventSwitchPort4SH);
                    return false;
                }
            }

            // DeviceID
            if (0 == this.deviceid)
            {
                // A device id of 0 is rejected for every rare packet.
                logger.FatalFormat("IsValid: deviceid:{0} is 0", this.deviceid);
                return false;
            }

            // Serialnumber
            if (string.IsNullOrEmpty(this.serial) || this.serial.Length != 14)
            {
                // Exactly 14 characters are required for the 6-4-4 split in FormatDeviceSerial.
                logger.FatalFormat("IsValid: serial:'{0}' unexpected length", this.serial);
                return false;
            }

            // Event-Zeitpunkt
            if (string.IsNullOrEmpty(this.time))
            {
                // Only emptiness is checked here. FormatDateTimeString still reads character
                // positions up to 14 from the time string.
                logger.FatalFormat("IsValid: time:'{0}' empty string", this.time);
                return false;
            }

            // User-Id / Finger-Id
            if (0 == this.uid)
            {
                // uid 0 means no user, so fid must also be 0.
                if (0 != this.fid)
                {
                    logger.FatalFormat("IsValid: fid:{0} invalid value[expect 0 if uid == 0]", this.fid);
                    return false;
                }
            }
            else if (!Helper.IsValidFingerId(this.fid))
            {
                logger.FatalFormat("IsValid: fid:{0} invalid value", this.fid);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gibt den internen Zustand als String zurück
        /// </summary>
        /// <returns>der interne Zustand als String</returns>
        public override string ToString()
        {
            return string.Format("{0} Version:{1} DeviceID:{2}, Serial:{3} Code:{4} uid:{5} fid:{6}",
                this.time,
                GetversionString(this.version),
                this.deviceid,
                this.serial,
                this.code,
                this.uid,
                this.fid);
        }
        #endregion
    }
}
