/*
 * Declares the native entry points through P/Invoke, all with the stdcall convention. Connection,
 * logon and field calls return an int status, except Disconnect. SetField and GetField pass a
 * field number together with a caller-owned buffer and its length, which is how the helper class
 * moves every value. The ToString functions return a raw pointer, so the caller has to turn the
 * pointer into a string.
 */
using System;
using System.Runtime.InteropServices;

namespace Callerio.CallerioNet.Sdk
{
    internal class CallerioNetSdkWrapper
    {
        [DllImport("ekeynetsdk.dll", EntryPoint = "Connect", CallingConvention = CallingConvention.StdCall)]
        public static extern int Connect();

        [DllImport("ekeynetsdk.dll", EntryPoint = "IsConnected", CallingConvention = CallingConvention.StdCall)]
        public static extern int IsConnected();

        [DllImport("ekeynetsdk.dll", EntryPoint = "Disconnect", CallingConvention = CallingConvention.StdCall)]
        public static extern void Disconnect();

        /// <summary>
        /// CharSet.Unicode makes the user and password strings marshal as UTF-16.
        /// </summary>
        [DllImport("ekeynetsdk.dll", EntryPoint = "Logon", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int Logon(string user, string pwd);

        [DllImport("ekeynetsdk.dll", EntryPoint = "Logoff", CallingConvention = CallingConvention.StdCall)]
        public static extern int Logoff();

        [DllImport("ekeynetsdk.dll", EntryPoint = "ekeynet_SetField", CallingConvention = CallingConvention.StdCall)]
        public static extern int SetField(int fieldNumber, IntPtr pData, int length);

        [DllImport("ekeynetsdk.dll", EntryPoint = "ekeynet_Write", CallingConvention = CallingConvention.StdCall)]
        public static extern int Write();

        /// <summary>
        /// The helpers use this return value either as a success flag or as the number of bytes
        /// written into the buffer.
        /// </summary>
        [DllImport("ekeynetsdk.dll", EntryPoint = "ekeynet_GetField", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetField(int fieldNumber, IntPtr pData, int length);

        [DllImport("ekeynetsdk.dll", EntryPoint = "ekeynet_Read", CallingConvention = CallingConvention.StdCall)]
        public static extern int Read();

        /// <summary>
        /// The pointer is returned as IntPtr rather than string, so the marshaller does not try to
        /// free native memory, and it can be read with Marshal.PtrToStringUni.
        /// </summary>
        [DllImport("ekeynetsdk.dll", EntryPoint = "TypeToString", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr TypeToString(int callerioNetSdkType);

        /// <summary>
        /// The command takes a single byte, which matches the one-byte command value written by
        /// SdkSetCommand.
        /// </summary>
        [DllImport("ekeynetsdk.dll", EntryPoint = "CommandToString", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CommandToString(Byte callerioNetSdkCmd);

        [DllImport("ekeynetsdk.dll", EntryPoint = "AnswerTypeToString", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr AnswerTypeToString(int callerioNetSdkDataType);

        /// <summary>
        /// The error is passed as a byte, which matches the single byte SdkGetError reads and casts
        /// to Error.
        /// </summary>
        [DllImport("ekeynetsdk.dll", EntryPoint = "ErrorToString", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ErrorToString(byte callerioNetSdkError);

        [DllImport("ekeynetsdk.dll", EntryPoint = "FieldToString", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr FieldToString(int callerioNetSdkField);
    }
}
