using System;
using System.Collections;
using log4net;

namespace Callerio.CallerioNet.UdpVersand

{
    /// <summary>
    /// Klasse zur Kapselung des Netversands
    /// </summary>
    public class CallerioNetCvNetData : IUdpData
    {
        #region private Felder
        private static readonly ILog logger = LogManager.GetLogger(typeof(CallerioNetCvNetData));

        private readonly int version;
        private readonly uint uid;                      // UserId
        private readonly char ufrFinger;                // Finger
        private readonly string serial;                 // Device-Serial
        private readonly int code;
        #endregion

        /// <summary>
        /// Konstruktor zur Kapselung eines NET- bzw NET v2-Paketes
        /// </summary>
        /// <param name="v">NET- bzw. NET v2-Paketversion</param>
        /// <param name="uid">UserId</param>
        /// <param name="ufrFinger">Fingererkennung</param>
        /// <param name="serial">Seriennummer</param>
        /// <param name="code">Aktivitätscode</param>
        public CallerioNetCvNetData(int v, uint uid, char ufrFinger, string serial, int code)
            : base(UdpTyp.Net, UdpSource.CallerioNetConverterLan)
        {
            // Values are stored unchecked; callers must call IsValid before trusting any field.
            this.version = v;
            this.uid = uid;
            this.ufrFinger = ufrFinger;
            this.serial = serial;
            this.code = code;
        }

        /// <summary>
        /// Konstruktor zur Kapselung eines NET- bzw NET v2-Paketes
        /// </summary>
        /// <param name="v">NET- bzw. NET v2-Paketversion</param>
        /// <param name="serial">Seriennummer</param>
        /// <param name="code">Aktivitätscode</param>
        public CallerioNetCvNetData(int v, string serial, int code)
            : base(UdpTyp.Net, UdpSource.CallerioNetConverterLan)
        {
            this.version = v;
            // A packet without user information gets uid 0 and finger '-'. This is exactly the
            // pairing IsValid demands when uid is 0.
            this.uid = 0;
            this.ufrFinger = DefaultValues.DefaultUfrFingerUnknownCvNet;
            this.serial = serial;
            this.code = code;
        }

        #region public Methoden
        /// <summary>
        /// Methode zum Ausgeben der Netdaten
        /// </summary>
        /// <param name="time">nicht zu Netdaten gehörender Timestamp</param>
        public override ArrayList Fill(string time)
        {
            // The column order must match the other packet kinds, because all Fill results feed
            // the same table: type, source, version, code, time, device id, serial, event name,
            // uid, finger, user, personal id. Net packets carry no device id, event name, user or
            // personal id, so those columns stay empty. The time column comes from the caller's
            // argument.
            return new ArrayList
                {
                    Type.ToString(),
                    Source.ToString(),
                    GetversionString(this.version),
                    string.Format("{0} [{1}]",
                        this.version == DefaultKnownNetVersion ? Helper.ActionCodeFromValue(this.code).ToString() : ((EventId)this.code).ToString(),
                        this.code.ToString()),
                        string.IsNullOrEmpty(time) ? string.Empty : time,
                    string.Empty,
                    FormatDeviceSerial(this.serial),
                    string.Empty,
                    this.uid.ToString(),
                    string.Format("{0} [{1}]",Helper.ConvertToFingerId_CV_NET((byte)this.ufrFinger), this.ufrFinger),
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
            if (DefaultKnownNetVersion != this.version && DefaultKnownNetVersion2 != this.version)
            {
                // Version is checked first because the code check below branches on it.
                logger.FatalFormat("IsValid: version:{0} unexpected [Expect: {1} or {2}]", this.version, DefaultKnownNetVersion, DefaultKnownNetVersion2);
                return false;
            }

            // ActionCode
            if (DefaultKnownNetVersion == this.version)
            {
                // Version 49 codes must be ActionCode values: None through Reboot, or Reject.
                if (!Helper.IsValidActionCodeValue(this.code))
                {
                    logger.FatalFormat("IsValid: code:{0} unexpected [Expect: {1} - {2} or {3}]",
                        this.code, ActionCode.None, ActionCode.Reboot, ActionCode.Reject);
                    return false;
                }
            }
            else // DefaultKnownNetVersion2 == this.version
            {
                // This branch is reached only for version 50, because other versions already
                // returned false.
                if (!Helper.IsValidEventIdValue(this.code))
                {
                    logger.FatalFormat("IsValid: code:{0} unexpected [Expect: {1} - {2} or >= 1000]",
                        this.code, EventId.None, EventId.DefaultEventSwitchPort4SH);
                    return false;
                }
            }

            // Serialnumber
            if (string.IsNullOrEmpty(this.serial) || this.serial.Length != 14)
            {
                // Exactly 14 characters are required, because FormatDeviceSerial splits the serial
                // 6-4-4.
                logger.FatalFormat("IsValid: serial:'{0}' unexpected length", this.serial);
                return false;
            }

            // Ufr Finger
            if (0 == this.uid)
            {
                // uid 0 means no user, so the finger must be '-' and nothing else.
                if (DefaultValues.DefaultUfrFingerUnknownCvNet != this.ufrFinger)
                {
                    logger.FatalFormat("IsValid: ufrFinger:'{0}' invalid value[expect '{1}' if uid == 0]",
                        this.ufrFinger, DefaultValues.DefaultUfrFingerUnknownCvNet);
                    return false;
                }
            }
            else if (!Helper.IsValidUfrFinger_CV_NET(this.ufrFinger))
            {
                // With a user set, the finger must be one of the CV_NET characters. Note that '-'
                // is still accepted here.
                logger.FatalFormat("IsValid: ufrFinger:{0} invalid value", this.ufrFinger);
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
            return string.Format("Version:{0} Serial:{1} Code:{2} uid:{3} UfrFinger:{4}",
                GetversionString(this.version),
                this.serial,
                this.code,
                this.uid,
                this.ufrFinger);
        }
        #endregion
    }
}
