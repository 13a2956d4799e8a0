using System;
using log4net;

namespace Callerio.CallerioNet.UdpVersand
{
    /// <summary>
    /// Die Klasse Helper dient als Funktionssammlung. Die Funktionen
    /// stehen als statische Methoden zur Verfuegung.
    /// </summary>
    public static class Helper
    {
        #region private Felder
        private static readonly ILog logger = LogManager.GetLogger(typeof(Helper));
        #endregion

        #region public Methoden / Funktionen
        /// <summary>
        /// Methode zur Bestimmung von evtl. mit FingerId und UserId versehenen ActionCodes
        /// </summary>
        /// <param name="c">ActionCode</param>
        public static bool IsActionCodeWithUserFingerInformation(ActionCode c)
        {
            // Only these two codes are treated as carrying user and finger information.
            switch (c)
            {
                case ActionCode.LockOperatedWithPinCodeOrTag:
                case ActionCode.LockOperatedByFinger:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Umwandlung eines Strings in UdpSource-enum-Typ
        /// </summary>
        /// <param name="s">der String</param>
        public static UdpSource UdpSourceFromString(string s)
        {
            // The strings equal the enum member names. Any other value, including null, is logged
            // and then raises InvalidCastException rather than returning a default.
            switch (s)
            {
                case "CallerioNetTerminalServer":
                    return UdpSource.CallerioNetTerminalServer;
                case "CallerioNetConverterLan":
                    return UdpSource.CallerioNetConverterLan;
                case "CallerioHomeConverterLan":
                    return UdpSource.CallerioHomeConverterLan;
            }

            string msg = string.Format("UdpSourceFromString: '{0}' kann nicht in UdpSource umgewandelt werden", s);
            if (logger.IsFatalEnabled)
                logger.Fatal(msg);
            throw new InvalidCastException(msg);
        }
        /// <summary>
        /// Umwandlung eines Strings in UdpTyp-enum-Typ
        /// </summary>
        /// <param name="s">der String</param>
        public static UdpTyp UdpTypFromString(string s)
        {
            // Matching is exact and case-sensitive. Unknown strings are logged and then raise
            // InvalidCastException.
            switch (s)
            {
                case "Net":
                    return UdpTyp.Net;
                case "Rare":
                    return UdpTyp.Rare;
                case "Home":
                    return UdpTyp.Home;
                case "Multi":
                    return UdpTyp.Multi;
                case "RareUserDef":
                    return UdpTyp.RareUserDef;
            }

            string msg = string.Format("UdpTypFromString: '{0}'  kann nicht in UdpTyp umgewandelt werden", s);
            if (logger.IsFatalEnabled)
                logger.Fatal(msg);
            throw new InvalidCastException(msg);
        }
        /// <summary>
        /// Umwandlung einer Zahl in ActionCode-enum-Typ
        /// </summary>
        /// <param name="ac">die Zahl</param>
        public static ActionCode ActionCodeFromValue(int ac)
        {
            // The cast is unchecked, so out-of-range numbers pass through. Their ToString then
            // shows the number instead of a name.
            return (ActionCode)ac;
        }
        /// <summary>
        /// Prüfung der Gültigkeit des ActionCodes
        /// </summary>
        /// <param name="v">der zu überprrüfende Code</param>
        public static bool IsValidActionCodeValue(int v)
        {
            // The range None..Reboot is inclusive, and Reject is accepted separately outside it.
            return (v >= (int)ActionCode.None &&  v <= (int)ActionCode.Reboot) || v == (int)ActionCode.Reject;
        }
        /// <summary>
        /// Prüfung der Gültigkeit des EventIds
        /// </summary>
        /// <param name="v">der zu überprrüfende Code</param>
        public static bool IsValidEventIdValue(int v)
        {
            // The range None..DefaultEventSwitchPort4SH is inclusive. Any value from 1000 upward
            // is also valid, so 1000 and 5000 both pass.
            return (v >= (int)EventId.None && v <= (int)EventId.DefaultEventSwitchPort4SH) || v >= (int)EventId.UserDefEventMin;
        }

        /// <summary>
        /// Umwandlung der vom Converter gesendeten Fingererkennung
        /// in lesbare bzw. auswertbare Information
        /// </summary>
        /// <param name="ufrFinger">Fingererkennung des Converters</param>
        public static FingerId FingerIdFromUfrFinger(uint ufrFinger)
        {
            // Converter values 0..8 are shifted up by one, so 0 gives the FingerId with value 1
            // and 8 gives the one with value 9.
            if (ufrFinger < 9)
                return (FingerId)(ufrFinger + 1);
            if (12 == ufrFinger)
                return FingerId.Pincode;
            if (13 == ufrFinger || 15 == ufrFinger)
                return FingerId.Rfid;

            // 9, 10, 11, 14 and everything above 15 map to Unknown.
            return FingerId.Unknown;
        }
        /// <summary>
        /// Prüfung auf UfrFinger formal gültigen Wert
        /// </summary>
        /// <param name="f">UfrFinger Wert</param>
        public static bool IsValidUfrFingerValue(uint f)
        {
            // This accepts 9 and 10, although FingerIdFromUfrFinger turns both into Unknown.
            switch (f)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 12:
                case 13:
                case 15:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Prüfung auf FingerId formal gültigen Wert
        /// </summary>
        /// <param name="fid">FingerId Wert</param>
        public static bool IsValidFingerId(uint fid)
        {
            // This is a different set from IsValidUfrFingerValue: 13 and 16 are allowed, while 12
            // and 15 are not.
            switch (fid)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 13:
                case 16:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Prüfung auf UfrFinger-Wert für die Verwendung bei CV_NET
        /// </summary>
        /// <param name="f">UfrFingerWert</param>
        public static bool IsValidUfrFinger_CV_NET(char f)
        {
            // '-' is accepted as the marker for no finger; the caller decides when it is allowed.
            switch (f)
            {
                case '-':
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                case '@':
                case 'P':
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Umwandlung des vom Converter gesendeten Fingererkennung in die
        /// Fingererkennung für den Programmebetrieb
        /// </summary>
        /// <param name="f">Fingererkennung des Converters</param>
        public static FingerId ConvertToFingerId_CV_NET(byte f)
        {
            // The byte is compared with ASCII character codes. '1' to '5' map to L1 to L5, and '6'
            // to '9' then '0' map to R1 to R5, so '0' means R5, not zero.
            switch (f)
            {
                case (byte)'1':
                    return FingerId.L1;
                case (byte)'2':
                    return FingerId.L2;
                case (byte)'3':
                    return FingerId.L3;
                case (byte)'4':
                    return FingerId.L4;
                case (byte)'5':
                    return FingerId.L5;
                case (byte)'6':
                    return FingerId.R1;
                case (byte)'7':
                    return FingerId.R2;
                case (byte)'8':
                    return FingerId.R3;
                case (byte)'9':
                    return FingerId.R4;
                case (byte)'0':
                    return FingerId.R5;
                case (byte)'@':
                    return FingerId.Rfid;
                case (byte)'P':
                    return FingerId.Pincode;
                case (byte)'-':
                    return FingerId.Unknown;
                default:
                    // An unmapped byte is logged and returned as Unknown; this method never
                    // throws.
                    if(logger.IsFatalEnabled)
                        logger.FatalFormat("Der Wert:{0} ({1}) stellt keine gütige FingerId dar", f,f.ToString());
                    return FingerId.Unknown;
            }
        }
        #endregion
    }
}
