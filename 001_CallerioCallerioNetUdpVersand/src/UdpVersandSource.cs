using System;
using System.Collections;
using System.Net;
using System.Text;


namespace Callerio.CallerioNet.UdpVersand
{
    /// <summary>
    /// Contains all information of the UDP source
    /// </summary>
    public class UdpVersandSource
    {
        private IPAddress address;
        private UdpSource src;
        private UdpTyp typ;
        private char sep;
        /// <summary>
        /// Holds UserDefField values. Each one is stored as one byte.
        /// </summary>
        private ArrayList userDefFields;

        public UdpVersandSource()
        {
            address = null;
            src = UdpSource.CallerioNetTerminalServer;
            typ = UdpTyp.Rare;
            sep = DefaultValues.Separator;
            userDefFields = new ArrayList();
        }

        /// <summary>
        /// Contains the address who will sent the UDP messages.
        /// </summary>
        public IPAddress Address
        {
            get
            {
                return address;
            }
        }
        /// <summary>
        /// Tells the Source of the message
        /// </summary>
        public UdpSource Src
        {
            get
            {
                return src;
            }
        }
        /// <summary>
        /// Tells the message type
        /// </summary>
        public UdpTyp Typ
        { 
            get
            {
                return typ;
            }
        }
        /// <summary>
        /// Tells the separator (all received separators will be replaced with this char)
        /// </summary>
        public char Separator
        {
            get
            {
                return sep;
            }
        }
        /// <summary>
        /// Tells all blocks which must be posted (Nr = fix number; else = User defined)
        /// </summary>
        public ArrayList UserDefinedFields
        {
            get
            {
                return userDefFields;
            }
        }

        /// <summary>
        /// Returns "leer" for null or empty. Otherwise it joins the fields with ':', for example
        /// "A:B:C".
        /// </summary>
        public static string UserDefinedFieldsToString(ArrayList userDefFields)
        {
            string dataString;

            if (null == userDefFields || 0 == userDefFields.Count) 
                return "leer";

            dataString = "";

            foreach (UserDefField entry in userDefFields)
            {
                if (0 == dataString.Length)
                {
                    dataString += String.Format("{0}", entry.ToString());
                }
                else
                {
                    dataString += String.Format(":{0}", entry.ToString());
                }
            }

            return dataString;
        }

        private void Clear()
        {
            address = null;
            src = UdpSource.CallerioNetTerminalServer;
            typ = UdpTyp.Rare;
            sep = DefaultValues.Separator;
            userDefFields = new ArrayList();
        }

        /// <summary>
        /// Checks, whether all data is valid (complete) and all components in the right setting.
        /// </summary>
        /// <returns>True, if data is valid</returns>
        public bool IsValid()
        {
            //General checks
            if (null == address)
            {
                return false;
            }

            //Specific checks
            if (UdpSource.CallerioNetTerminalServer == src)
            {
                if (UdpTyp.Rare == typ) //no specifics needed
                {
                    return true;
                }

                if (UdpTyp.RareUserDef == typ && null != userDefFields && 0 != userDefFields.Count) //userdef need userDefElement-Syntax
                {
                    return true;
                }
            }
            else if (UdpSource.CallerioNetConverterLan == src)
            {
                if (UdpTyp.Net == typ || UdpTyp.Rare == typ)
                {
                    return true;
                }
            }
            else
            {
                if (UdpTyp.Rare == typ || UdpTyp.Home == typ || UdpTyp.Multi == typ)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Converts the current content to a binary format for easy storage.
        /// </summary>
        /// <returns>Byte-Stram</returns>
        public byte[] ToBinaray()
        {
            if (IsValid() == false)
            {
                return null;
            }

            byte[] addrString, stream;
            int size, index, elementCount;

            addrString = Encoding.UTF8.GetBytes(address.ToString());

            elementCount = 4 + addrString.Length + 3; //4 = Size of addrString, 3 = source, type and separator

            if (null == userDefFields)
            {
                size = elementCount;  //UserDefined fields not available
            }
            else
            {
                size = elementCount + userDefFields.Count; //UserDefined fields are available
            }

            stream = new byte[size];

            index = 0;

            byte[] addrStringSize = BitConverter.GetBytes(addrString.Length);
            Array.Copy(addrStringSize, stream, addrStringSize.Length);
            index += addrStringSize.Length;

            Array.Copy(addrString, 0, stream, index, addrString.Length);
            index += addrString.Length;
            
            stream[index++] = (byte)src;
            stream[index++] = (byte)typ;
            // The separator is cut to its low byte, so only chars up to 0xFF survive a round trip.
            stream[index++] = (byte)sep;

            if (null != userDefFields)
            {
                foreach(UserDefField entry in userDefFields)
                {
                    stream[index] = (byte)entry;
                    index++;
                }
            }

            // A final length check, so that partial output is never returned.
            if (stream.Length != index)
            {
                return null;
            }

            return stream;
        }

        /// <summary>
        /// Reads the structure from a binary format.
        /// </summary>
        /// <param name="stream">Byte stream containing all needed information</param>
        /// <returns>If successfully carried out</returns>
        public static UdpVersandSource FromBinary(byte[] stream)
        {
            // A stream shorter than 4 + length + 3 bytes makes the reads below throw instead of
            // returning null.
            if (stream == null || stream.Length == 0)
            {
                return null;
            }

            UdpVersandSource result;
            int index, length;
            string addrString;

            result = new UdpVersandSource();

            index = 0;

            length = BitConverter.ToInt32(stream, index);
            index += 4;

            addrString = Encoding.UTF8.GetString(stream, index, length);
            index += length;

            // The address is parsed straight into the result field. Text that is not an address
            // gives null.
            if (IPAddress.TryParse(addrString, out result.address) != true)
            {
               return null;
            }

            result.src = (UdpSource)stream[index++];
            result.typ = (UdpTyp)stream[index++];
            result.sep = (char)stream[index++];

            //Read all userdef fields
            if (index < stream.Length)
            {
                // Every byte after the separator is a user field, so the field count is implied by
                // the stream length.
                for (int i = index; i < stream.Length; i++)
                {
                    result.userDefFields.Add((UserDefField)stream[i]);
                }
            }

            // Rejects source and type pairs that could not have been written.
            if (result.IsValid() == false)
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Use this in standard cases
        /// </summary>
        /// <param name="addr">NULL (address) is not allowed</param>
        /// <param name="s">Source: CallerioNet Terminal Server</param>
        /// <param name="t">Type: Rare, Net or UserDefined</param>
        /// <returns>If successfully carried out</returns>
        public bool Set(IPAddress addr, UdpSource s, UdpTyp t)
        {
            address = addr;
            src = s;
            typ = t;
            sep = DefaultValues.Separator;
            userDefFields.Clear();

            if (IsValid() == false)
            {
                Clear();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Use this to create an UserDefined UDP structure
        /// </summary>
        /// <param name="addr">NULL (address) is not allowed</param>
        /// <param name="userDefFields">List of requested fields (max 16, but at least 1)</param>
        /// <returns>If successfully carried out</returns>
        public bool Set(IPAddress addr, ArrayList userDefFields)
        {
            address = addr;
            src = UdpSource.CallerioNetTerminalServer;
            typ = UdpTyp.RareUserDef;
            sep = DefaultValues.Separator;
            this.userDefFields = userDefFields;

            if (IsValid() == false)
            {
                Clear();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Use this in case the destination is of type CallerioNetLan
        /// </summary>
        /// <param name="addr">NULL (address) is not allowed</param>
        /// <param name="s">Source: CallerioNet CallerioNetLan</param>
        /// <param name="t">Type: Rare, Net or UserDefined</param>
        /// <param name="separator">Any ASCII character except whitespace (0x20), line-feed (0x0a) and return (0x0d) (else: function will return false).</param>
        /// <returns>If successfully carried out</returns>
        public bool Set(IPAddress addr, UdpSource s, UdpTyp t, Char separator)
        {
            address = addr;
            src = s;
            typ = t;
            sep = separator;
            userDefFields.Clear();

            if (IsValid() == false)
            {
                Clear();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates a string Array for easy filling an output table
        /// </summary>
        /// <returns></returns>
        public string[] ToStringArray()
        {
            // Always five cells when valid. When invalid, four null cells are returned.
            ArrayList data;

            if (IsValid() == false)
            {
                return new string[4];
            }

            data = new ArrayList { address.ToString(),
                                   src.ToString(),
                                   typ.ToString() };

            // Only Net, Home and Multi frames use a custom separator, so only they show it.
            if ((typ == UdpTyp.Net) || (typ == UdpTyp.Home) || (typ == UdpTyp.Multi))
            {
                data.Add(sep.ToString());
            }
            else
            {
                data.Add("");
            }

            if (UdpTyp.RareUserDef == typ)
            {
                data.Add(UserDefinedFieldsToString(userDefFields));
            }
            else
            {
                data.Add("");
            }

            return (string[])data.ToArray(typeof(string));
        }
    }
}
