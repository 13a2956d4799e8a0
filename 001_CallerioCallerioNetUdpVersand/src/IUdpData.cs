using System;
using System.Collections;
using log4net;

namespace Callerio.CallerioNet.UdpVersand
{
    /// <summary>
    /// Interface für die verschiedenen Ausprägungen der UDP-Versandpakete
    /// </summary>
    public abstract class IUdpData
    {
        #region private Felder
        private static readonly ILog logger = LogManager.GetLogger(typeof(IUdpData));
        /// <summary>
        /// Type and source are fixed by the subclass constructor and never change afterwards.
        /// </summary>
        private readonly UdpTyp type;
        private readonly UdpSource src;
        #endregion

        #region public Konstanten
        /// <summary>
        /// Default Version von Rarepakten
        /// </summary>
        public const int DefaultKnownRareVersion = 3;
        /// <summary>
        /// Version 4 von Rarepakten mit Benutzername und pers. Id
        /// </summary>
        public const int DefaultKnownRareUserDefVersion = 4;
        /// <summary>
        /// Version 5 von Rarepakten für alle WebDesigns
        /// </summary>
        public const int DefaultKnownRareVersion2 = 5;
        /// <summary>
        /// Default Version von NetPakten
        /// </summary>
        public const int DefaultKnownNetVersion = 49;
        /// <summary>
        /// Version 2 von NetPakten für die Webtechnik
        /// </summary>
        public const int DefaultKnownNetVersion2 = 50;
        #endregion

        #region Abstrakte Methoden
        /// <summary>
        /// zum Ausgeben der UDP-Paketdaten
        /// </summary>
        /// <param name="time">der Timestamp für Net-Versanddaten</param>
        public abstract ArrayList Fill(string time);
        /// <summary>
        /// zum Überprüfen der Paketdaten
        /// </summary>
        public abstract bool IsValid();
        /// <summary>
        /// Gibt den internen Zustand als String zurück
        /// </summary>
        /// <returns>der interne Zustand als String</returns>
        public abstract override string ToString();
        #endregion

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="t">der Typ des UDP-Versandpaketes</param>
        /// <param name="s">die Sourceangabe des UDP-Versandpaketes</param>
        protected IUdpData(UdpTyp t, UdpSource s)
        {
            this.type = t;
            this.src = s;
        }

        #region public Eigenschaften
        /// <summary>
        /// Typ des UDP-Versandpaketes
        /// </summary>
        public UdpTyp Type
        {
            get
            {
                return this.type;
            }

        }
        /// <summary>
        /// Source des UDP-Versandpaketes
        /// </summary>
        public UdpSource Source
        {
            get
            {
                return this.src;
            }

        }
        #endregion

        /// <summary>
        /// Funktion zum Formatieren der EKEYnet-Seriennummer
        /// </summary>
        /// <param name="serial">unformattierte Seriennummer als String</param>
        public static string FormatDeviceSerial(string serial)
        {
            // Null or empty input yields an empty string instead of throwing.
            if (string.IsNullOrEmpty(serial))
            {
                if (logger.IsErrorEnabled)
                    logger.Error("FormatDeviceSerial: Seriennummer ist leer");
                return string.Empty;
            }

            // The 14-character serial is split 6-4-4, so "12345678901234" becomes
            // "123456-7890-1234".
            return string.Format("{0}-{1}-{2}",
                serial.Substring(0, 6),
                serial.Substring(6, 4),
                serial.Substring(10, 4));
        }

        /// <summary>
        /// Funktion zum Formatieren von Datum und Uhrzeit eines EKEYnet-Events
        /// </summary>
        /// <param name="time">unformattierter Datumszeitpunkt als String</param>
        public static string FormatDateTimeString(string time)
        {
            // Null or empty input yields an empty string instead of throwing.
            if (string.IsNullOrEmpty(time))
            {
                if (logger.IsErrorEnabled)
                    logger.Error("FormatDateTimeString: Zeitstempel ist leer");
                return string.Empty;
            }

            // Positions 0-3, 4-5 and 6-7 are joined with dots, and 9-10, 11-12 and 13-14 with
            // colons. Character 8 is skipped, so at least 15 characters are read.
            return string.Format("{0}.{1}.{2} {3}:{4}:{5}",
                time.Substring(0, 4),
                time.Substring(4, 2),
                time.Substring(6, 2),
                time.Substring(9, 2),
                time.Substring(11, 2),
                time.Substring(13, 2));
        }

        /// <summary>
        /// Zuordnung des Versionstextes zu den UDP-Versand-Versionsnummern
        /// </summary>
        /// <param name="version">UDP-Versand-Versionsnummer</param>
        public static string GetversionString(int version)
        {
            switch (version)
            {
                case DefaultKnownRareVersion:
                    return "rare";
                case DefaultKnownRareUserDefVersion:
                    return "rare userdef";
                case DefaultKnownRareVersion2:
                    return "rare v2";
                case DefaultKnownNetVersion:
                    return "net";
                case DefaultKnownNetVersion2:
                    return "net v2";
                default:
                    // An unknown version is logged and shown as "Unknown 7" for 7; it does not
                    // throw, so Fill and ToString still work.
                    logger.FatalFormat("GetversionString: {0} -> unknown UDP-Versand version.", version);
                    return string.Format("Unknown {0}", version);
            }
        }
    }
}
