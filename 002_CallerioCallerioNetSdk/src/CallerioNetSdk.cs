/*
 * Moves values between managed code and unmanaged memory so they can be passed by field number to
 * the native SetField and GetField calls. Each setter allocates a global buffer, writes the value,
 * passes the pointer and frees it once the call returns. Each getter lets GetField fill a buffer
 * and copies the result out before freeing it. A nonzero native return counts as success, or as a
 * byte count for the array readers. The command and error readers build on the single-byte reader.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Callerio.CallerioNet.Sdk
{
    public static class CallerioNetSdk
    {
        public const int MaxArrayLength = 10000;

        /// <summary>
        /// Any code outside -1..2 throws ArgumentOutOfRangeException instead of falling back to a
        /// default answer.
        /// </summary>
        public static Answer ServerAnswerFromInt(int n) {
            switch (n) {
                case -1:
                    return Answer.NoData;
                case 0:
                    return Answer.Error;                    
                case 1:
                    return Answer.Cmd;
                case 2:
                    return Answer.Respone;
                default:
                    throw new ArgumentOutOfRangeException("n");
            }
        }

        public static bool SdkSetCommand(Field f, Command cmd)
        {
            // The command goes to native code as a one-byte buffer that is freed right after
            // SetField returns, so the pointer is valid only during that call.
            IntPtr pCmd = Marshal.AllocHGlobal(1);
            Marshal.WriteByte(pCmd, (byte)cmd);
            int ret = CallerioNetSdkWrapper.SetField((int)f, pCmd, 0);
            Marshal.FreeHGlobal(pCmd);
            return ret != 0;
        }

        public static bool SdkSetInt32(Field f, Int32 val)
        {
            IntPtr pVal = Marshal.AllocHGlobal(Marshal.SizeOf<Int32>(val));
            Marshal.WriteInt32(pVal, val);
            int ret = CallerioNetSdkWrapper.SetField((int)f, pVal, 0);
            Marshal.FreeHGlobal(pVal);
            return ret != 0;
        }

        public static bool SdkSetUInt32(Field f, UInt32 val)
        {
            IntPtr pVal = Marshal.AllocHGlobal(4);
            // The unsigned value keeps its four bytes when cast in the default unchecked context,
            // so 4294967295 is written as -1.
            Marshal.WriteInt32(pVal, (int)val);
            int ret = CallerioNetSdkWrapper.SetField((int)f, pVal, 0);
            Marshal.FreeHGlobal(pVal);
            return ret != 0;
        }

        public static bool SdkSetString(Field f, string val)
        {
            // Null or empty strings are reported as failure before any memory is allocated or
            // SetField is called.
            if (string.IsNullOrEmpty(val))
            {
                return false;
            }
            // Copies the string as UTF-16 with a terminating null character.
            IntPtr pVal = Marshal.StringToHGlobalUni(val);
            int ret = CallerioNetSdkWrapper.SetField((int)f, pVal, 0);
            Marshal.FreeHGlobal(pVal);
            return ret != 0;
        }

        public static bool SdkGetByteValue(Field f, out byte val)
        {
            val = 0;
            int sz = Marshal.SizeOf<byte>(val);
            IntPtr pVal = Marshal.AllocHGlobal(sz);
            // The byte is pre-zeroed so the buffer holds a known value before the native call.
            Marshal.WriteByte(pVal, 0);
            int ret = CallerioNetSdkWrapper.GetField((int)f, pVal, sz);
            if (ret != 0)
            {
                val = Marshal.ReadByte(pVal);
            }
            Marshal.FreeHGlobal(pVal);
            // False when GetField returned 0; val then stays 0.
            return ret != 0;
        }

        public static bool SdkGetCommand(out Command cmd)
        {
            cmd = Command.Logon;
            byte val = 0;
            if (SdkGetByteValue(Field.Cmd, out val))
            {
                cmd = (Command)val;
                return true;
            }
            return false;
        }

        public static bool SdkGetError(out Error e) 
        {
            e = Error.Success;
            byte val = 0;
            // The error code is read from the Answer field.
            if (SdkGetByteValue(Field.Answer, out val))
            {
                e = (Error)val;
                return true;
            }
            return false;
        }

        public static bool SdkGetStringValue(Field f, out string val)
        {
            val = null;
            int bufSize = 1024;
            IntPtr pVal = Marshal.AllocHGlobal(bufSize);
            // Only zero versus nonzero is checked here, and the string is then read up to its
            // first null character within the 1024-byte buffer.
            int sz = CallerioNetSdkWrapper.GetField((int)f, pVal, bufSize);
            if (sz != 0)
            {
                val = Marshal.PtrToStringUni(pVal);
            }
            Marshal.FreeHGlobal(pVal);
            // This returns true on every path, so a caller can detect missing data only by val
            // being null.
            return true;
        }

        public static bool SdkGetStringArrayValue(Field f, out List<string> val)
        {
            val = null;
            int bufSize = MaxArrayLength + 2;
            IntPtr pBuf = Marshal.AllocHGlobal(bufSize);
            int sz = CallerioNetSdkWrapper.GetField((int)f, pBuf, bufSize);
            if (sz != 0)
            {
                byte[] data = new byte[sz];
                Marshal.Copy(pBuf, data, 0, sz);
                // Decodes the bytes as UTF-16 little-endian: null-separated items followed by a
                // closing pair of null characters.
                char[] chars = Encoding.Unicode.GetChars(data);
                int lastIndex = chars.Length - 1;
                // Both final chars must be null, so a reply of a single char is the wrong format.
                if (lastIndex < 1 || chars[lastIndex] != 0 || chars[lastIndex - 1] != 0)
                {
                    // Wrong format
                    Marshal.FreeHGlobal(pBuf);
                    return false;
                }
                // Drops the last two null characters, so "a\0b\0\0" (lastIndex 4) is cut to "a\0b"
                // and splits into ["a", "b"].
                Array.Resize(ref chars, lastIndex - 1);
                string str = new string(chars);
                string[] arr = str.Split('\x0');
                val = arr.ToList();
            }
            Marshal.FreeHGlobal(pBuf);
            // With zero bytes returned this still reports success, but val is null rather than an
            // empty list.
            return true;
        }

        public static bool SdkGetUIntArrayValue(Field f, out uint[] val)
        {
            val = null;
            int bufSize = MaxArrayLength + 2;
            IntPtr pBuf = Marshal.AllocHGlobal(bufSize);
            int sz = CallerioNetSdkWrapper.GetField((int)f, pBuf, bufSize);
            if (sz != 0)
            {
                // Each value takes four bytes, so 8 bytes give two values, while 6 bytes are
                // rejected.
                if (sz % 4 != 0)
                {
                    Marshal.FreeHGlobal(pBuf);
                    return false;
                }
                uint[] arr = new uint[sz / 4];
                byte[] data = new byte[sz];
                Marshal.Copy(pBuf, data, 0, sz);
                for (int i = 0; i < sz / 4; ++i)
                {
                    // BitConverter reads each value in the machine's byte order.
                    arr[i] = BitConverter.ToUInt32(data, i * 4);
                }
                val = arr;
            }
            else
            {
                // No data gives an empty array rather than null.
                val = new uint[0];
            }
            Marshal.FreeHGlobal(pBuf);
            return true;
        }
    }
}
