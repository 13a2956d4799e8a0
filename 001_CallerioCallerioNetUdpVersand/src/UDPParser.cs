/*
 * Turns raw UDP payloads from several device kinds into IUdpData records, choosing one of seven
 * parsers from the source and type of the sending endpoint. Each parser moves one offset through
 * the byte array with the stream helpers at the bottom. These helpers read fixed-width fields,
 * check bounds and advance the offset only on success. A helper failure, an unknown version, an
 * exception or a leftover byte makes the parser return null. Most parsers build either a full
 * record or a reduced one, depending on whether the packet carries a user or finger.
 * SetDiagnosticDir sets two static fields shared by every call, and once it has accepted an
 * existing directory, parsed packets and packets of unhandled source/type pairs are also written
 * there as files.
 */
using System;
using System.Collections;
using System.Linq;
using System.IO;
using System.Net.Sockets;
using System.Text;
using log4net;

namespace Callerio.CallerioNet.UdpVersand
{
    public class UdpParser
    {

        /// <summary>
        /// Single logger for the class; rejections from the length, version and exception checks
        /// log behind an IsXxxEnabled test, so the format arguments are only built when that level
        /// is on.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(UdpParser));

        // Absoluter Pfad im Filesystem, in den rohe UDP-Pakete geschrieben werden (falls der Pfad existiert), leer sonst
        private static String DiagnosticDir = String.Empty;
        // DiagnosticDir ungleich Leerstring
        private static bool DumpRawData = false;
        /// <summary>
        /// Separator that SetDiagnosticDir keeps at the end of DiagnosticDir; dump file names are
        /// formed by plain string concatenation, so without it the timestamp would be glued onto
        /// the directory name instead of landing inside the directory.
        /// </summary>
        private static readonly char PathSep = '\\';

        /// <summary>
        /// A user id of 0 counts as "no user": the fixed-layout parsers use it to pick the
        /// constructor without user and finger data, and it is the starting value of every userId
        /// before any bytes are read.
        /// </summary>
        private const UInt32 UserIdInvalid = 0;
        /// <summary>
        /// Width in bytes of the ANSI device serial field; the Home parsers also use it to step
        /// over 14 bytes without reading them.
        /// </summary>
        private const int SerialStringLength = 14;
        /// <summary>
        /// Width of the fixed ANSI event and time fields in the Net terminal-server and converter
        /// formats; AnsiStringFromStream cuts off the trailing NULs.
        /// </summary>
        private const int String16Length = 16;
        /// <summary>
        /// Width of the one-character ASCII fields (finger, action, relay, key, status, input) in
        /// the Home text formats.
        /// </summary>
        private const int String1Length = 1;
        /// <summary>
        /// Four bytes: the size of the binary 32-bit integers, and also the width of the ASCII
        /// open-time field and of the user-name prefix in the Home text formats.
        /// </summary>
        private const int NumValueLength = 4;
        private const int SeparatorLength = 1;

        /// <summary>
        /// Enables raw dumps only when the given directory exists at the time of the call; any
        /// other input, including null, an empty string or a path not yet created, clears both
        /// fields so dumping stops. A later call replaces the earlier setting, and because both
        /// fields are static the choice applies to every parser call in the process.
        /// </summary>
        public static void SetDiagnosticDir(String s)
        {
            if (Directory.Exists(s))
            {
                DiagnosticDir = s;
                DumpRawData = true;
                // Letzter Character in DiagnosticDir ist '\\'
                if (DiagnosticDir[DiagnosticDir.Length - 1] != PathSep)
                {
                    // Example: a directory given as "diag" is stored as "diag\", so a dump is
                    // written as "diag\<timestamp>.ekeynet_cv_net.bin".
                    DiagnosticDir = DiagnosticDir + PathSep;
                }
            }
            else
            {
                DiagnosticDir = String.Empty;
                DumpRawData = false;
            }
        }

        /// <summary>
        /// Returns true exactly when the chosen parser produced a record, and result is null on
        /// every failure. A recognised pair whose parser rejects the packet returns false at once
        /// without dumping, so only parsed packets and packets of unhandled pairs reach the
        /// diagnostic directory.
        /// </summary>
        public static bool ParseUdpPaket(UdpVersandSource s, byte[] data, out IUdpData result)
        {
            result = null;

            // The branches are tested in order and each source/type pair matches at most one of
            // them; for example, a Net converter (CallerioNetConverterLan) with type Home matches
            // none and falls through to the unhandled branch.
            if (UdpSource.CallerioNetTerminalServer == s.Src && UdpTyp.Rare == s.Typ)
            {
                result = ParseUdpPaket_EKEYNET_TS_RARE(data);
                return result != null;
            }
            else if (UdpSource.CallerioNetTerminalServer == s.Src && UdpTyp.RareUserDef == s.Typ)
            {
                // This is the only format that needs extra input: the field list carried by the
                // source decides which fields the packet holds and in which order.
                result = ParseUdpPaket_EKEYNET_TS_RARE_USERDEF(data, s.UserDefinedFields);
                return result != null;
            }
            else if (UdpSource.CallerioNetConverterLan == s.Src && UdpTyp.Rare == s.Typ)
            {
                result = ParseUdpPaket_EKEYNET_CV_RARE(data);
                return result != null;
            }
            else if (UdpSource.CallerioNetConverterLan == s.Src && UdpTyp.Net == s.Typ)
            {
                result = ParseUdpPaket_EKEYNET_CV_NET(data);
                return result != null;
            }
            else if (UdpSource.CallerioHomeConverterLan == s.Src && UdpTyp.Rare == s.Typ)
            {
                result = ParseUdpPaket_EKEYHOME_RARE(data);
                return result != null;
            }
            else if (UdpSource.CallerioHomeConverterLan == s.Src && UdpTyp.Home == s.Typ)
            {
                result = ParseUdpPaket_EKEYHOME_HOME(data);
                return result != null;
            }
            else if (UdpSource.CallerioHomeConverterLan == s.Src && UdpTyp.Multi == s.Typ)
            {
                result = ParseUdpPaket_EKEYHOME_MULTI(data);
                return result != null;
            }
            else
            {
                // Logged only at debug level; the caller learns of it only from the false return.
                if (logger.IsDebugEnabled) logger.DebugFormat("ParseUdpPaket: unbehandelte Kombination aus Typ:{0} und Source:{1}", s.Typ, s.Src);
            }
            // Rohe Paketdaten in's Filesystem schreiben
            if (DumpRawData)
            {
                // The timestamp has one-second resolution and no counter, so two unhandled packets
                // of the same type and source within one second map to the same file name, and
                // WriteAllBytes replaces the first file with the second; the per-parser dumps
                // follow the same naming rule.
                File.WriteAllBytes(
                            String.Format("{0}{1}.udp_versand_{2}_{3}_unknown.bin",
                            DiagnosticDir, DateTime.Now.ToString("yyyyMMddHHmmss"), s.Typ.ToString(), s.Src.ToString()), data);
            }

            // Reached only for unhandled pairs, since every handled branch returns above.
            return false;
        }

        /// <summary>
        /// Reads the fixed header of a terminal-server record followed by two NUL-terminated UTF-16
        /// strings. Fixed layout: version at 0, action at 4, device id at 8, serial at 12..25, two
        /// skipped bytes, user id at 28, finger id at 32, event at 36..51 and time at 52..67, so
        /// the strings start at offset 68.
        /// </summary>
        private static IUdpData ParseUdpPaket_EKEYNET_TS_RARE(byte[] data)
        {

            // Only a lower bound, because the two trailing strings vary in length; the exact
            // length is enforced after parsing by comparing the final offset with data.Length.
            if (data.Length < DefaultValues.PaketLenMinCallerioNetTsRare) // 32 + 4x10
            {
                if (logger.IsWarnEnabled) logger.WarnFormat("Ungültige Daten:{0}/{1} bytes", data.Length, DefaultValues.PaketLenMinCallerioNetTsRare);
                return null;
            }

            // currPos is the single cursor passed by ref to every helper, so the order of the
            // helper calls below is the packet layout.
            int currPos = 0;
            int version = 0;
            int actionCode = 0;
            uint deviceId = 0;
            string deviceSerial = String.Empty;
            uint userId = UserIdInvalid;
            uint fingerId = 0;
            string eventStr = String.Empty;
            string timeStr = String.Empty;
            string name = String.Empty;
            string deviceIndexName = String.Empty;
            try
            {
                // Each helper returns false instead of throwing when a field would run past the
                // end, and the method then returns null without logging; only the version,
                // exception and length checks log.
                if (!Int32FromStream(data, ref currPos, ref version)) return null;
                // Checked right after the first field, so a packet of another version is refused
                // before anything else is read.
                if (IUdpData.DefaultKnownRareVersion != version)
                {
                    if (logger.IsErrorEnabled) logger.ErrorFormat("Unbekannte Version:{0}", version);
                    return null;
                }
                if (!Int32FromStream(data, ref currPos, ref actionCode)) return null;
                if (!UInt32FromStream(data, ref currPos, ref deviceId)) return null;
                if (!AnsiStringFromStream(data, ref currPos, ref deviceSerial, SerialStringLength)) return null;
                // The 14-byte serial ends at offset 26; moving to 28 makes the user id start on a
                // 4-byte boundary, and the two skipped bytes are not checked.
                currPos += 2; // Version 0x00 0x00 als 32bit
                if (!UInt32FromStream(data, ref currPos, ref userId)) return null;
                if (!UInt32FromStream(data, ref currPos, ref fingerId)) return null;
                if (!AnsiStringFromStream(data, ref currPos, ref eventStr, String16Length)) return null;
                if (!AnsiStringFromStream(data, ref currPos, ref timeStr, String16Length)) return null;
                // Each string ends with a two-byte zero terminator, and an empty string still
                // costs those two bytes, so the shortest packet these reads can consume completely
                // is 68 + 2 + 2 = 72 bytes.
                if (!NUllTerminatedUnicodeStringFromStream(data, ref currPos, ref name)) return null;
                if (!NUllTerminatedUnicodeStringFromStream(data, ref currPos, ref deviceIndexName)) return null;
            }
            catch
            {
                // The bare catch covers any exception from the helpers or decoding, so malformed
                // input yields null rather than an exception for the caller.
                if (logger.IsWarnEnabled) logger.Warn("Ungültige Daten:unbekanntes Format (Parse Fehler)");
                return null;
            }

            // Trailing bytes after the second string reject the packet; for example a 75-byte
            // packet whose two strings are empty stops at 72 and is refused.
            if (currPos != data.Length)
            {
                if (logger.IsWarnEnabled) logger.WarnFormat("Falsche Länge:{0}/{1} bytes", currPos, data.Length);
                return null;
            }

            CallerioNetTsRareData eNetTsRareData = null;
            // With user id 0 the finger, name and index name are still consumed from the packet
            // but left out of the record; the reduced constructor keeps device, action, event and
            // time only.
            if (UserIdInvalid != userId)
            {
                eNetTsRareData = new CallerioNetTsRareData(version, actionCode, deviceId, deviceSerial, userId, fingerId,
                                            eventStr, timeStr, name, deviceIndexName);
            }
            else
                eNetTsRareData = new CallerioNetTsRareData(version, actionCode, deviceId, deviceSerial,
                                            eventStr, timeStr);

            // Rohe Paketdaten in's Filesystem schreiben
            if (DumpRawData)
            {
                // Dumps happen only after a successful parse, just before the record is returned.
                File.WriteAllBytes(
                            String.Format("{0}{1}.ekeynet_ts_rare.bin",
                            DiagnosticDir, DateTime.Now.ToString("yyyyMMddHHmmss")), data);
            }

            return eNetTsRareData;
        }

        /// <summary>
        /// Reads the fields named in userDefFields in list order, once per entry, so the list is
        /// the packet layout: a field listed twice is read twice and the later value wins. No
        /// minimum length is known here, so only an empty packet or an empty list is refused up
        /// front, and the exact length is left to the final offset comparison.
        /// </summary>
        private static IUdpData ParseUdpPaket_EKEYNET_TS_RARE_USERDEF(byte[] data, ArrayList userDefFields)
        {

            if (data.Length == 0)
            {
                if (logger.IsWarnEnabled) logger.WarnFormat("Ungültige Daten:{0} bytes", data.Length);
                return null;
            }

            if (userDefFields.Count == 0)
            {
                if (logger.IsWarnEnabled) logger.WarnFormat("Keine benutzerdefinierten Felder:{0} Einträge", userDefFields.Count);
                return null;
            }

            int currPos = 0;
            int version = 0;
            int actionCode = 0;
            uint deviceId = 0;
            string deviceSerial = String.Empty;
            uint userId = UserIdInvalid;
            uint fingerId = 0;
            string eventStr = String.Empty;
            string timeStr = String.Empty;
            string name = String.Empty;
            uint deviceIndexId = 0;
            string deviceIndexName = String.Empty;
            // These flags record whether the user id and action code were present at all, because
            // their starting value 0 cannot tell "absent" from "sent as 0".
            bool gotUserIdField = false;
            bool gotActionCode = false;

            CallerioNetTsRareData eNetTsRareData;
            try
            {
                // The foreach casts each list element to UserDefField; an element of another type
                // throws InvalidCastException, which the catch below turns into null.
                foreach (UserDefField udf in userDefFields)
                {
                    switch (udf)
                    {
                        case UserDefField.Version:
                            // The version is only checked when the list contains a Version entry;
                            // without one, version stays 0 and is passed on unchecked.
                            if (!Int32FromStream(data, ref currPos, ref version)) return null;
                            if (IUdpData.DefaultKnownRareUserDefVersion != version)
                            {
                                if (logger.IsErrorEnabled) logger.ErrorFormat("Unbekannte Version:{0}", version);
                                return null;
                            }
                            break;

                        case UserDefField.Command:
                            if (!Int32FromStream(data, ref currPos, ref actionCode)) return null;
                            gotActionCode = true;
                            break;

                        // Field widths: 4 bytes for each numeric field, 14 for the serial, 16 for
                        // event and time, and a NUL-terminated UTF-16 run for user name and
                        // personal id.
                        case UserDefField.DeviceID:
                            if (!UInt32FromStream(data, ref currPos, ref deviceId)) return null;
                            break;

                        case UserDefField.DeviceSerial:
                            if (!AnsiStringFromStream(data, ref currPos, ref deviceSerial, SerialStringLength)) return null;
                            break;

                        case UserDefField.UserID:
                            if (!UInt32FromStream(data, ref currPos, ref userId)) return null;
                            gotUserIdField = true;
                            break;

                        case UserDefField.FingerID:
                            if (!UInt32FromStream(data, ref currPos, ref fingerId)) return null;
                            break;

                        case UserDefField.Event:
                            if (!AnsiStringFromStream(data, ref currPos, ref eventStr, String16Length)) return null;
                            break;

                        case UserDefField.Time:
                            if (!AnsiStringFromStream(data, ref currPos, ref timeStr, String16Length)) return null;
                            break;

                        case UserDefField.UserName:
                            if (!NUllTerminatedUnicodeStringFromStream(data, ref currPos, ref name)) return null;
                            break;

                        case UserDefField.PersonalID:
                            if (!NUllTerminatedUnicodeStringFromStream(data, ref currPos, ref deviceIndexName)) return null;
                            break;

                        case UserDefField.PersonalIDNum:
                            if (!UInt32FromStream(data, ref currPos, ref deviceIndexId)) return null;
                            break;

                        // An entry that matches no case moves no bytes, so the next field is read
                        // from the same position.
                        default:
                            break;
                    }
                }
            }
            catch
            {
                if (logger.IsWarnEnabled) logger.Warn("Ungültige Daten:unbekanntes Format (Parse Fehler)");
                return null;
            }

            // With a variable layout this comparison is the only length check, so a list that
            // describes fewer or more bytes than were received rejects the packet.
            if (currPos != data.Length)
            {
                if (logger.IsWarnEnabled) logger.WarnFormat("Falsche Länge:{0}/{1} bytes", currPos, data.Length);
                return null;
            }

            eNetTsRareData = null;
            // The reduced record is built when a user id was sent as 0, or when an action code was
            // sent and Helper says that code carries no user and finger data. Otherwise the full
            // record is built, also when neither field was listed; for example a list of Version,
            // DeviceSerial and Event yields a full record with user id 0 and empty name strings.
            if ((gotUserIdField && UserIdInvalid == userId) ||
                (gotActionCode && Helper.IsActionCodeWithUserFingerInformation((ActionCode)actionCode) != true))
            {
                eNetTsRareData = new CallerioNetTsRareData(version, actionCode, deviceId, deviceSerial,
                                            eventStr, timeStr);
            }
            else
            {
                eNetTsRareData = new CallerioNetTsRareData(version, actionCode, deviceId, deviceSerial, userId, fingerId,
                                            eventStr, timeStr, name, deviceIndexName);
            }

            // Rohe Paketdaten in's Filesystem schreiben
            if (DumpRawData)
            {
                File.WriteAllBytes(
                            String.Format("{0}{1}.ekeynet_ts_rareuserdef.bin",
                            DiagnosticDir, DateTime.Now.ToString("yyyyMMddHHmmss")), data);
            }

            return eNetTsRareData;
        }

        /// <summary>
        /// Fixed-length converter record: version at 0, action at 4, device id at 8, serial at
        /// 12..25, two skipped bytes, user id at 28, finger id at 32, a skipped 16-byte field at
        /// 36..51, event at 52..67 and a skipped 4-byte index, so a successful parse ends exactly
        /// at offset 72.
        /// </summary>
        private static IUdpData ParseUdpPaket_EKEYNET_CV_RARE(byte[] data)
        {
            // Only a lower bound. The cursor skips are not bounds-checked, so the final offset
            // comparison is what rejects a packet that ends inside a skipped field.
            if (data.Length < DefaultValues.PaketLenMinCallerioNetCvRare) // 32 + 4x10
            {
                if (logger.IsWarnEnabled) logger.WarnFormat("Ungültige Daten:{0}/{1} bytes", data.Length, DefaultValues.PaketLenMinCallerioNetCvRare);
                return null;
            }

            int currPos = 0;
            int version = 0;
            int action = 0;
            uint deviceId = 0;
            string deviceSerial = String.Empty;
            uint userId = UserIdInvalid;
            uint fingerId = 0;
            string eventString = String.Empty;

            try
            {
                if (!Int32FromStream(data, ref currPos, ref version)) return null;
                // Either known rare version passes, and the same layout is read for both.
                if ((IUdpData.DefaultKnownRareVersion != version) && (IUdpData.DefaultKnownRareVersion2 != version))
                {
                    if (logger.IsErrorEnabled) logger.ErrorFormat("Unbekannte Version:{0}", version);
                    return null;
                }

                if (!Int32FromStream(data, ref currPos, ref action)) return null;
                if (!UInt32FromStream(data, ref currPos, ref deviceId)) return null;
                if (!AnsiStringFromStream(data, ref currPos, ref deviceSerial, SerialStringLength)) return null;

                currPos += 2; //Version 0x00 0x00 als 32bit

                if (!UInt32FromStream(data, ref currPos, ref userId)) return null;
                if (!UInt32FromStream(data, ref currPos, ref fingerId)) return null;

                // Only moves the cursor; these 16 bytes are neither read nor checked.
                currPos += String16Length; //Zeitstempel_akt

                if (!AnsiStringFromStream(data, ref currPos, ref eventString, String16Length)) return null;

                currPos += 4; // Eventindex
            }
            catch
            {
                if (logger.IsWarnEnabled) logger.Warn("Ungültige Daten:unbekanntes Format (Parse Fehler)");
                return null;
            }

            // Refuses any packet that is not exactly 72 bytes, whether it is shorter or longer.
            if (currPos != data.Length)
            {
                if (logger.IsWarnEnabled) logger.WarnFormat("Zu viele Daten:{0}/{1} bytes", currPos, data.Length);
                return null;
            }

            CallerioNetCvRareData eNetCvRareData = null;
            // As in the terminal-server format, user id 0 selects the constructor without user and
            // finger id.
            if (UserIdInvalid != userId)
            {
                eNetCvRareData = new CallerioNetCvRareData(version, action, deviceId, deviceSerial,
                                                       userId, fingerId, eventString);
            }
            else
            {
                eNetCvRareData = new CallerioNetCvRareData(version, action, deviceId, deviceSerial, eventString);
            }

            // Rohe Paketdaten in's Filesystem schreiben
            if (DumpRawData)
            {
                File.WriteAllBytes(
                            String.Format("{0}{1}.ekeynet_cv_rare.bin",
                            DiagnosticDir, DateTime.Now.ToString("yyyyMMddHHmmss")), data);
            }

            return eNetCvRareData;
        }

        /// <summary>
        /// Mostly ASCII text: version is the raw value of byte 0, bytes 0 and 1 are stepped over,
        /// then come a 6-digit user id at 2..7, a separator, a finger character at 9, another
        /// skipped byte, a 14-character serial at 11..24, a separator and a 6-digit device id at
        /// 26..31. The cursor ends at 32, so only a 32-byte packet can pass both the exact-length
        /// check and the final offset check.
        /// </summary>
        private static IUdpData ParseUdpPaket_EKEYNET_CV_NET(byte[] data)
        {

            if (data.Length != DefaultValues.PaketLenCallerioNetCvNet)
            {
                if (logger.IsWarnEnabled) logger.WarnFormat("Ungültige Daten:{0}/{1} bytes", data.Length, DefaultValues.PaketLenCallerioNetCvNet);
                return null;
            }

            int currPos = 0;

            int version = 0;
            UInt32 userId = UserIdInvalid;
            Char actualFinger = DefaultValues.DefaultUfrFingerUnknownCvNet;
            String serialNoString = String.Empty;
            int deviceId = 0;

            try
            {
                // Unlike the Rare formats, the version here is a single byte, not a 32-bit
                // integer.
                version = data[0];

                currPos += 2; // 0x41 0x3a

                // The version is compared only after the cursor has moved past the two leading
                // bytes, and byte 1 is never examined.
                if ((IUdpData.DefaultKnownNetVersion != version) && (IUdpData.DefaultKnownNetVersion2 != version))
                {
                    if (logger.IsErrorEnabled) logger.ErrorFormat("Unbekannte Version:{0}", version);
                    return null;
                }

                String tempStr = String.Empty;
                if (!AnsiStringFromStream(data, ref currPos, ref tempStr, 6)) return null;
                // Convert.ToUInt32 throws on non-numeric text, and the catch turns that into null.
                // Leading zeros parse, so "000042" gives 42.
                currPos++; userId = Convert.ToUInt32(tempStr);

                // The finger is kept as the raw character with no mapping, and the following step
                // of two moves over it and one more byte.
                actualFinger = (Char)data[currPos];

                currPos += 2;

                if (!AnsiStringFromStream(data, ref currPos, ref serialNoString, SerialStringLength)) return null;
                currPos++;

                if (!AnsiStringFromStream(data, ref currPos, ref tempStr, 6)) return null;
                deviceId = Convert.ToInt32(tempStr);
            }
            catch
            {
                if (logger.IsWarnEnabled) logger.Warn("Ungültige Daten:unbekanntes Format (Parse Fehler)");
                return null;
            }

            if (currPos != data.Length)
            {
                if (logger.IsWarnEnabled) logger.WarnFormat("Zu viele Daten:{0}/{1} bytes", currPos, data.Length);
                return null;
            }

            IUdpData eNetCvNetData = null;
            // A user id text of "000000" parses to 0 and selects the constructor without user id
            // and finger.
            if (UserIdInvalid != userId)
            {
                eNetCvNetData = new CallerioNetCvNetData(version, userId, actualFinger, serialNoString, deviceId);
            }
            else
            {
                eNetCvNetData = new CallerioNetCvNetData(version, serialNoString, deviceId);
            }

            // Rohe Paketdaten in's Filesystem schreiben
            if (DumpRawData)
            {
                File.WriteAllBytes(
                            String.Format("{0}{1}.ekeynet_cv_net.bin",
                            DiagnosticDir, DateTime.Now.ToString("yyyyMMddHHmmss")), data);
            }

            return eNetCvNetData;
        }

        // Hier wird nur auf Action 01 oder 02 geprüft
        private static IUdpData ParseUdpPaket_EKEYHOME_RARE(byte[] data)
        {

            // Binary Home layout: version at 0 (must be 3), action at 4, device id at 8, serial at
            // 12..25 (skipped), relay byte at 26, one padding byte, relay time at 28, finger index
            // at 32 and 36 padding bytes. The cursor ends at 72, so only a 72-byte packet can
            // pass.
            if (data.Length != DefaultValues.PaketLenCallerioHomeRare)
            {
                if (logger.IsWarnEnabled) logger.WarnFormat("Ungültige Daten:{0} /{1} bytes", data.Length, DefaultValues.PaketLenCallerioHomeRare);
                return null;
            }

            int currPos = 0;
            int version = 0;
            CallerioHomeAktion action = CallerioHomeAktion.Unknown;
            UInt32 deviceId = 0;
            CallerioHomeRelayID relay = CallerioHomeRelayID.RelayUnknown;
            UInt32 relayTime = 0;
            FingerId fingerId = FingerId.Unknown;
            bool bFingerValid = false;

            CallerioHomeRareData eHomeRareData;
            try
            {
                if (!Int32FromStream(data, ref currPos, ref version)) return null;
                if (3 != version)
                {
                    if (logger.IsErrorEnabled) logger.ErrorFormat("Unbekannte Version:{0}", version);
                    return null;
                }

                int oAction = 0;
                if (!Int32FromStream(data, ref currPos, ref oAction)) return null; // OpenAction
                // Only the raw values 136 and 137 map to a known action; every other value becomes
                // Unknown and is rejected just below.
                action = ConvertToCallerioHomeAktion_EKEYHOME_RARE(oAction);
                if ((action != CallerioHomeAktion.OpenDoor) && (action != CallerioHomeAktion.RejectUnknownFinger))
                {
                    if (logger.IsErrorEnabled) logger.ErrorFormat("Unbekanntes Kommando:{0}", action.ToString());
                    return null;
                }

                if (!UInt32FromStream(data, ref currPos, ref deviceId)) return null; // DeviceId
                currPos += SerialStringLength; // DeviceSerial
                // The relay is one raw byte read by direct indexing; the converter maps 0, 1, 2
                // and 15, and any other byte becomes RelayUnknown.
                relay = ConvertToCallerioHomeRelayID_EKEYHOME_RARE(data[currPos]); // RelayId
                currPos++;
                currPos++; // Padding

                if (!UInt32FromStream(data, ref currPos, ref relayTime)) return null; // Relaytime
                // A relay time of 0 marks a packet without a valid finger: the finger index bytes
                // are skipped unread, and the record then leaves out relay time, finger and relay.
                // Example: relay time 5 with finger index 6 gives R2.
                bFingerValid = relayTime != 0;
                if (bFingerValid)
                {
                    UInt32 uTemp = 0;
                    if (!UInt32FromStream(data, ref currPos, ref uTemp)) return null; // Fingerindex
                    fingerId = ConvertToFingerId_EKEYHOME_RARE(uTemp);
                }
                else
                    currPos += NumValueLength;

                currPos += 36; // Padding
            }
            catch
            {
                if (logger.IsWarnEnabled) logger.Warn("Ungültige Daten:unbekanntes Format (Parse Fehler)");
                return null;
            }

            if (currPos != data.Length)
            {
                if (logger.IsWarnEnabled) logger.WarnFormat("Zu viele Daten:{0}/{1} bytes", currPos, data.Length);
                return null;
            }

            // The two constructors match the relay-time test above, so a record either has relay
            // time, finger and relay together or none of them.
            eHomeRareData = null;
            if (bFingerValid)
                eHomeRareData = new CallerioHomeRareData(version, action, deviceId, relayTime, fingerId, relay);
            else
                eHomeRareData = new CallerioHomeRareData(version, action, deviceId);

            // Rohe Paketdaten in's Filesystem schreiben
            if (DumpRawData)
            {
                File.WriteAllBytes(
                            String.Format("{0}{1}.ekeyhome_rare.bin",
                            DiagnosticDir, DateTime.Now.ToString("yyyyMMddHHmmss")), data);
            }

            return eHomeRareData;
        }

        /// <summary>
        /// ASCII text layout: one version digit at 0 (must be 1), separator, 4-digit open time at
        /// 2..5, separator, finger character at 7, separator, 14-character serial at 9..22,
        /// separator, action character at 24, separator and relay character at 26. A successful
        /// parse ends at 27, so the packet must be exactly 27 bytes.
        /// </summary>
        private static IUdpData ParseUdpPaket_EKEYHOME_HOME(byte[] data)
        {

            if (data.Length != DefaultValues.PaketLenCallerioHomeHome)
            {
                if (logger.IsWarnEnabled) logger.WarnFormat("Ungültige Daten:{0} /{1} bytes", data.Length, DefaultValues.PaketLenCallerioHomeHome);
                return null;
            }

            int currPos = 0;
            int version = 0;
            UInt32 relayTime = 0;
            FingerId fingerId = FingerId.Unknown;
            String deviceSerial = String.Empty;
            CallerioHomeAktion action = CallerioHomeAktion.Unknown;
            CallerioHomeRelayID relay = CallerioHomeRelayID.RelayUnknown;
            bool bFingerValid = false;

            CallerioHomeHomeData eHomeHomeData;
            try
            {
                String tempStr = String.Empty;
                if (!AnsiStringFromStream(data, ref currPos, ref tempStr, 1)) return null; // Versioninfo
                // The separator is skipped before parsing; int.Parse throws on a non-digit, and
                // the catch turns that into null.
                currPos++; version = int.Parse(tempStr);

                if (1 != version)
                {
                    if (logger.IsErrorEnabled) logger.ErrorFormat("Unbekannte Version:{0}", version);
                    return null;
                }

                if (!AnsiStringFromStream(data, ref currPos, ref tempStr, NumValueLength)) return null; // OpenTime
                currPos++; relayTime = UInt32.Parse(tempStr);
                // An open time of "0000" gives 0 and marks no valid finger: the finger character
                // is skipped unread and the record keeps only version, action and serial.
                bFingerValid = relayTime != 0;
                if (bFingerValid)
                {
                    if (!AnsiStringFromStream(data, ref currPos, ref tempStr, String1Length)) return null; // Fingerindex
                    fingerId = ConvertToFingerId_EKEYHOME_HOME(tempStr);
                }
                else
                    currPos++;

                // Both branches above leave the cursor at 8, and this separator moves it to 9
                // where the serial starts.
                currPos++;
                if (!AnsiStringFromStream(data, ref currPos, ref deviceSerial, SerialStringLength)) return null; // Deviceserial
                currPos++;
                if (!AnsiStringFromStream(data, ref currPos, ref tempStr, String1Length)) return null; // Aktion
                // Unlike the binary Home format, the action is not validated here; any character
                // other than "1" or "2" becomes Unknown and the packet is still accepted.
                currPos++; action = ConvertToCallerioHomeAktion_EKEYHOME_HOME(tempStr);
                if (!AnsiStringFromStream(data, ref currPos, ref tempStr, String1Length)) return null; // Relay
                relay = ConvertToCallerioHomeRelayID_EKEYHOME_HOME(tempStr);
            }
            catch
            {
                if (logger.IsWarnEnabled) logger.Warn("Ungültige Daten:unbekanntes Format (Parse Fehler)");
                return null;
            }

            // Because every field has a fixed width, this check fails only when the exact-length
            // check above let a different length through.
            if (currPos != data.Length)
            {
                if (logger.IsWarnEnabled) logger.WarnFormat("Unerwartete Länge:{0}/{1} bytes", currPos, data.Length);
                return null;
            }

            eHomeHomeData = null;
            if (bFingerValid)
                eHomeHomeData = new CallerioHomeHomeData(version, action, relayTime, fingerId, deviceSerial, relay);
            else
                eHomeHomeData = new CallerioHomeHomeData(version, action, deviceSerial);

            // Rohe Paketdaten in's Filesystem schreiben
            if (DumpRawData)
            {
                File.WriteAllBytes(
                            String.Format("{0}{1}.ekeyhome_home.bin",
                            DiagnosticDir, DateTime.Now.ToString("yyyyMMddHHmmss")), data);
            }

            return eHomeHomeData;
        }

        /// <summary>
        /// ASCII layout: version digit, 4-digit open time, a 14-byte user block, key index,
        /// 14-character serial, 4-character user-name prefix, action and input. A one-byte
        /// separator follows each field except the input and the last byte of the user block, and
        /// the cursor ends at 46, so the packet must be exactly 46 bytes.
        /// </summary>
        private static IUdpData ParseUdpPaket_EKEYHOME_MULTI(byte[] data)
        {

            if (data.Length != DefaultValues.PaketLenCallerioHomeMulti)
            {
                if (logger.IsWarnEnabled) logger.WarnFormat("Ungültige Daten:{0} /{1} bytes", data.Length, DefaultValues.PaketLenCallerioHomeMulti);
                return null;
            }

            int currPos = 0;
            int version = 0;
            UInt32 oTime = 0;
            String serial = String.Empty;
            CallerioHomeUserStatus userStatus = CallerioHomeUserStatus.Unknown;
            FingerId fingerId = FingerId.Unknown;
            CallerioHomeKeyID keyId = CallerioHomeKeyID.Unknown;
            String userName = String.Empty;
            String userPersId = String.Empty;
            CallerioHomeAktion action = CallerioHomeAktion.Unknown;
            CallerioHomeInputID inputId = CallerioHomeInputID.Unknown;
            bool bFingerValid = false;

            CallerioHomeMultiData eHomeMultiData;
            try
            {
                String tempStr = String.Empty;
                if (!AnsiStringFromStream(data, ref currPos, ref tempStr, String1Length)) return null; // Versioninfo
                currPos++; version = int.Parse(tempStr);

                if (1 != version)
                {
                    if (logger.IsErrorEnabled) logger.ErrorFormat("Unbekannte Version:{0}", version);
                    return null;
                }
                if (!AnsiStringFromStream(data, ref currPos, ref tempStr, NumValueLength)) return null; // OpenTime
                currPos++; oTime = UInt32.Parse(tempStr);
                // With a non-zero open time the user block holds a 9-character personal id, a
                // status and a finger, each followed by a separator (9+1+1+1+1+1 = 14 bytes). With
                // open time 0 the same 14 bytes are skipped unread, so both branches leave the
                // cursor at 21 and the later fields keep fixed offsets.
                bFingerValid = oTime != 0;
                if (bFingerValid)
                {
                    if (!AnsiStringFromStream(data, ref currPos, ref userPersId, 9)) return null; // UserId
                    currPos++;
                    if (!AnsiStringFromStream(data, ref currPos, ref tempStr, String1Length)) return null; // Userstatus
                    currPos++; userStatus = ConvertToCallerioHomeUserStatus_EKEYHOME_MULTI(tempStr);
                    if (!AnsiStringFromStream(data, ref currPos, ref tempStr, String1Length)) return null; // Fingerindex
                    currPos++; fingerId = ConvertToFingerId_EKEYHOME_MULTI(tempStr);
                }
                else
                    currPos += SerialStringLength;

                // Offsets from here: key index at 21, serial at 23..36, user-name prefix at
                // 38..41, action at 43 and input at 45.
                if (!AnsiStringFromStream(data, ref currPos, ref tempStr, String1Length)) return null; // Keyindex
                currPos++; keyId = ConvertToCallerioHomeKeyID_EKEYHOME_MULTI(tempStr);
                if (!AnsiStringFromStream(data, ref currPos, ref serial, SerialStringLength)) return null; // Deviceserial
                currPos++;

                if (!AnsiStringFromStream(data, ref currPos, ref userName, NumValueLength)) return null; // First four Bytes
                currPos++; // Username
                if (!AnsiStringFromStream(data, ref currPos, ref tempStr, String1Length)) return null; // Aktion
                currPos++; action = ConvertToCallerioHomeAktion_EKEYHOME_MULTI(tempStr);
                if (!AnsiStringFromStream(data, ref currPos, ref tempStr, String1Length)) return null; // Input
                inputId = ConvertToCallerioHomeInputID_EKEYHOME_MULTI(tempStr);
            }
            catch
            {
                if (logger.IsWarnEnabled) logger.Warn("Ungültige Daten:unbekanntes Format (Parse Fehler)");
                return null;
            }

            if (currPos != data.Length)
            {
                if (logger.IsWarnEnabled) logger.WarnFormat("Unerwartete Länge:{0}/{1} bytes", currPos, data.Length);
                return null;
            }

            eHomeMultiData = null;
            // The reduced record still carries key, serial, user name, action and input; it leaves
            // out only open time, personal id, status and finger.
            if (bFingerValid)
                eHomeMultiData = new CallerioHomeMultiData(version, oTime, userPersId, userStatus, fingerId, keyId, serial, userName, action, inputId);
            else
                eHomeMultiData = new CallerioHomeMultiData(version, keyId, serial, userName, action, inputId);

            // Rohe Paketdaten in's Filesystem schreiben
            if (DumpRawData)
            {
                File.WriteAllBytes(
                            String.Format("{0}{1}.ekeyhome_multi.bin",
                            DiagnosticDir, DateTime.Now.ToString("yyyyMMddHHmmss")), data);
            }

            return eHomeMultiData;
        }

        /// <summary>
        /// Maps the binary finger index: 0..4 to L1..L5, 5..9 to R1..R5 and 13 to Rfid; any other
        /// value, for example 10, gives Unknown. None of the converters throw on unmapped input.
        /// </summary>
        private static FingerId ConvertToFingerId_EKEYHOME_RARE(UInt32 f)
        {
            switch (f)
            {
                case 0: return FingerId.L1;
                case 1: return FingerId.L2;
                case 2: return FingerId.L3;
                case 3: return FingerId.L4;
                case 4: return FingerId.L5;
                case 5: return FingerId.R1;
                case 6: return FingerId.R2;
                case 7: return FingerId.R3;
                case 8: return FingerId.R4;
                case 9: return FingerId.R5;
                case 13: return FingerId.Rfid;
                default: break;
            }

            return FingerId.Unknown;
        }

        /// <summary>
        /// Text variant: "1".."5" give L1..L5, "6".."9" give R1..R4, "0" gives R5 and "R" gives
        /// Rfid; the match is exact and case-sensitive.
        /// </summary>
        private static FingerId ConvertToFingerId_EKEYHOME_HOME(String s)
        {
            switch (s)
            {
                case "1": return FingerId.L1;
                case "2": return FingerId.L2;
                case "3": return FingerId.L3;
                case "4": return FingerId.L4;
                case "5": return FingerId.L5;
                case "6": return FingerId.R1;
                case "7": return FingerId.R2;
                case "8": return FingerId.R3;
                case "9": return FingerId.R4;
                case "0": return FingerId.R5;
                case "R": return FingerId.Rfid;
                default: break;
            }

            return FingerId.Unknown;
        }

        /// <summary>
        /// Uses the same digit mapping as the Home text format but has no "R" case, so that
        /// character yields Unknown in a multi packet.
        /// </summary>
        private static FingerId ConvertToFingerId_EKEYHOME_MULTI(String s)
        {
            switch (s)
            {
                case "1": return FingerId.L1;
                case "2": return FingerId.L2;
                case "3": return FingerId.L3;
                case "4": return FingerId.L4;
                case "5": return FingerId.L5;
                case "6": return FingerId.R1;
                case "7": return FingerId.R2;
                case "8": return FingerId.R3;
                case "9": return FingerId.R4;
                case "0": return FingerId.R5;
                default: break;
            }

            return FingerId.Unknown;
        }

        /// <summary>
        /// Binary relay byte: 0, 1 and 2 map to Relay1..Relay3 and 15 maps to DoppelRelay; Relay4
        /// cannot come from this format.
        /// </summary>
        private static CallerioHomeRelayID ConvertToCallerioHomeRelayID_EKEYHOME_RARE(byte r)
        {
            switch (r)
            {
                case 0: return CallerioHomeRelayID.Relay1;
                case 1: return CallerioHomeRelayID.Relay2;
                case 2: return CallerioHomeRelayID.Relay3;
                case 15: return CallerioHomeRelayID.DoppelRelay;
                default: break;
            }

            return CallerioHomeRelayID.RelayUnknown;
        }

        /// <summary>
        /// The text relay characters "1".."4" map to Relay1..Relay4 and a lower-case "d" maps to
        /// DoppelRelay; the match is case-sensitive, so "D" gives RelayUnknown.
        /// </summary>
        private static CallerioHomeRelayID ConvertToCallerioHomeRelayID_EKEYHOME_HOME(String r)
        {
            switch (r)
            {
                case "1": return CallerioHomeRelayID.Relay1;
                case "2": return CallerioHomeRelayID.Relay2;
                case "3": return CallerioHomeRelayID.Relay3;
                case "4": return CallerioHomeRelayID.Relay4;
                case "d": return CallerioHomeRelayID.DoppelRelay;
                default: break;
            }

            return CallerioHomeRelayID.RelayUnknown;
        }

        /// <summary>
        /// Only two raw codes are known, and the binary Home parser rejects anything that maps to
        /// Unknown.
        /// </summary>
        private static CallerioHomeAktion ConvertToCallerioHomeAktion_EKEYHOME_RARE(int action)
        {
            switch (action)
            {
                case 136: return CallerioHomeAktion.OpenDoor;
                case 137: return CallerioHomeAktion.RejectUnknownFinger;
                default: break;
            }

            return CallerioHomeAktion.Unknown;
        }

        /// <summary>
        /// The text action "1" or "2" maps to a known action; other characters give Unknown, which
        /// the Home text parser still accepts.
        /// </summary>
        private static CallerioHomeAktion ConvertToCallerioHomeAktion_EKEYHOME_HOME(String action)
        {
            switch (action)
            {
                case "1": return CallerioHomeAktion.OpenDoor;
                case "2": return CallerioHomeAktion.RejectUnknownFinger;
                default: break;
            }

            return CallerioHomeAktion.Unknown;
        }

        /// <summary>
        /// The multi format knows eight action characters, "1" to "8"; "1" and "2" map the same as
        /// in the Home text format.
        /// </summary>
        private static CallerioHomeAktion ConvertToCallerioHomeAktion_EKEYHOME_MULTI(String action)
        {
            switch (action)
            {
                case "1": return CallerioHomeAktion.OpenDoor;
                case "2": return CallerioHomeAktion.RejectUnknownFinger;
                case "3": return CallerioHomeAktion.RejectTimeWindowA;
                case "4": return CallerioHomeAktion.RejectTimeWindowB;
                case "5": return CallerioHomeAktion.RejectInactive;
                case "6": return CallerioHomeAktion.RejectOnlyEverUser;
                case "7": return CallerioHomeAktion.FsSeNotLinked;
                case "8": return CallerioHomeAktion.DigitalInput;
                default: break;
            }

            return CallerioHomeAktion.Unknown;
        }

        /// <summary>
        /// "0" and "1" map to Disabled and Enabled; anything else, including a blank, gives
        /// Unknown.
        /// </summary>
        private static CallerioHomeUserStatus ConvertToCallerioHomeUserStatus_EKEYHOME_MULTI(String s)
        {
            switch (s)
            {
                case "0": return CallerioHomeUserStatus.Disabled;
                case "1": return CallerioHomeUserStatus.Enabled;
                default: break;
            }

            return CallerioHomeUserStatus.Unknown;
        }

        /// <summary>
        /// Key index "1".."4"; "0" or any other character gives Unknown.
        /// </summary>
        private static CallerioHomeKeyID ConvertToCallerioHomeKeyID_EKEYHOME_MULTI(String s)
        {
            switch (s)
            {
                case "1": return CallerioHomeKeyID.Key1;
                case "2": return CallerioHomeKeyID.Key2;
                case "3": return CallerioHomeKeyID.Key3;
                case "4": return CallerioHomeKeyID.Key4;
                default: break;
            }

            return CallerioHomeKeyID.Unknown;
        }

        /// <summary>
        /// Input "1".."4"; any other character gives Unknown.
        /// </summary>
        private static CallerioHomeInputID ConvertToCallerioHomeInputID_EKEYHOME_MULTI(String s)
        {
            switch (s)
            {
                case "1": return CallerioHomeInputID.Input1;
                case "2": return CallerioHomeInputID.Input2;
                case "3": return CallerioHomeInputID.Input3;
                case "4": return CallerioHomeInputID.Input4;
                default: break;
            }

            return CallerioHomeInputID.Unknown;
        }

        /// <summary>
        /// Returns 0 when the string is empty at the offset, -1 when no terminator is found, and
        /// otherwise the index of the terminator. The search steps by whole characters, so a zero
        /// byte pair that spans two characters is not taken for the terminator.
        /// </summary>
        private static int SearchNextUnicodeNullTerminator(int offset, byte[] data)
        {
            // A result of -1 from any path makes NUllTerminatedUnicodeStringFromStream fail, so a
            // string with no terminator before the end of the packet rejects it.
            if (offset >= data.Length)
                return -1;

            if (data[offset].Equals((byte)0) && data[offset + 1].Equals((byte)0))
                return 0;

            // A found terminator is returned as an absolute index into data, not as a length, and
            // the caller subtracts offset. Example: at offset 68, two characters followed by 00 00
            // return 72.
            for (int i = offset; i < data.Length; i += 2)
            {
                // Terminale Nullen hängen immer hinten dran
                if (i == data.Length - 1)
                    return -1;
                if (data[i].Equals((byte)0) && data[i + 1].Equals((byte)0))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Reads a 32-bit integer in BitConverter's platform byte order, which is little-endian on
        /// the usual platforms. value is reset to 0 first, and the offset moves by 4 only when the
        /// read succeeds. Example: offset 4 in a 7-byte array fails because 7 &lt; 8.
        /// </summary>
        private static bool Int32FromStream(byte[] stream, ref int offset, ref int value)
        {
            value = 0;

            if (null == stream) return false;
            if (stream.Count() < offset + 4) return false;

            value = BitConverter.ToInt32(stream, offset);
            offset += 4;
            return true;
        }

        /// <summary>
        /// Same contract as Int32FromStream for the unsigned field: on failure value is 0 and the
        /// offset is unchanged.
        /// </summary>
        private static bool UInt32FromStream(byte[] stream, ref int offset, ref UInt32 value)
        {
            value = 0;

            if (null == stream) return false;
            if (stream.Count() < offset + 4) return false;

            value = BitConverter.ToUInt32(stream, offset);
            offset += 4;
            return true;
        }

        /// <summary>
        /// Decodes a fixed-width field with Encoding.Default, so the characters depend on the
        /// runtime's default encoding. Trailing NULs are cut, but the offset always advances by the
        /// full width. Example: a 16-byte field with three letters and 13 NULs yields a 3-character
        /// string and moves the offset by 16. A width of 0 returns an empty string without moving.
        /// </summary>
        private static bool AnsiStringFromStream(byte[] stream, ref int offset, ref string str, int stringLength)
        {
            str = string.Empty;

            if (null == stream) return false;
            if (stream.Count() < offset + stringLength) return false;
            if (stringLength == 0) return true;

            str = Encoding.Default.GetString(stream, offset, stringLength).TrimEnd(new char[] { '\0' });
            offset += stringLength;
            return true;
        }

        /// <summary>
        /// Reads UTF-16 little-endian text (Encoding.Unicode) up to the terminator found by
        /// SearchNextUnicodeNullTerminator; on failure str is empty and the offset is unchanged.
        /// </summary>
        private static bool NUllTerminatedUnicodeStringFromStream(byte[] stream, ref int offset, ref string str)
        {
            str = string.Empty;

            if (null == stream) return false;
            if (stream.Count() < offset) return false;

            int nSearchRes = SearchNextUnicodeNullTerminator(offset, stream);
            if (-1 == nSearchRes) return false;
            // An empty string still uses up its two-byte terminator.
            if (0 == nSearchRes) { offset += 2; return true; }
            if (stream.Count() < nSearchRes) return false;

            // Null-Terminiert
            str = Encoding.Unicode.GetString(stream, offset, nSearchRes - offset).Trim(new char[] { '\0' });
            // The offset advances past the characters and their terminator.
            offset += 2;
            // Example: at offset 68 with two characters before the terminator at 72, the string
            // has length 2 and the offset ends at 68 + 2 + 4 = 74, directly after the terminator.
            offset += str.Length * 2;
            return true;
        }

    }
}
