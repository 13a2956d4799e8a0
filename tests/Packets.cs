using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Callerio.CallerioNet.UdpVersand;

namespace Callerio.Tests
{
    /// <summary>
    /// Datagrams laid out as the terminals and converters send them.
    /// </summary>
    internal static class Packets
    {
        public const string Serial = "12345678901234";

        private static byte[] Ansi(string s, int length)
        {
            byte[] b = new byte[length];
            Encoding.ASCII.GetBytes(s, 0, s.Length, b, 0);
            return b;
        }

        private static byte[] UnicodeZ(string s)
        {
            return Encoding.Unicode.GetBytes(s + "\0");
        }

        private static byte[] Join(params object[] parts)
        {
            List<byte> all = new List<byte>();
            foreach (object p in parts)
            {
                all.AddRange(p is byte[] ? (byte[])p : p is uint ? BitConverter.GetBytes((uint)p) : BitConverter.GetBytes((int)p));
            }
            return all.ToArray();
        }

        /// <summary>Terminal server Rare: 72 bytes and the two names.</summary>
        public static byte[] TsRare(int version = 3, int code = 1, uint device = 7, uint uid = 5, uint fid = 2, string name = "Max", string pid = "P1")
        {
            return Join(version, code, device, Ansi(Serial, 16), uid, fid, Ansi("Tuer", 16), Ansi("20261214_013000", 16), UnicodeZ(name), UnicodeZ(pid));
        }

        /// <summary>Terminal server RareUserDef with the fields Version, Command, DeviceID, DeviceSerial, UserID, FingerID, Time, UserName.</summary>
        public static byte[] TsRareUserDef(int code, uint uid = 5)
        {
            return Join(4, code, 7u, Ansi(Serial, 14), uid, 2u, Ansi("20261214_013000", 16), UnicodeZ("Max"));
        }

        public static readonly UserDefField[] UserDefFields =
        {
            UserDefField.Version, UserDefField.Command, UserDefField.DeviceID,
            UserDefField.DeviceSerial, UserDefField.UserID, UserDefField.FingerID,
            UserDefField.Time, UserDefField.UserName,
        };

        /// <summary>Converter Rare: exactly 72 bytes.</summary>
        public static byte[] CvRare()
        {
            return Join(5, 1, 7u, Ansi(Serial, 16), 5u, 2u, new byte[16], Ansi("20261214_013000", 16), 0);
        }

        /// <summary>Converter Net: 32 characters.</summary>
        public static byte[] CvNet()
        {
            return Encoding.ASCII.GetBytes("1_000005_2_" + Serial + "_000007");
        }

        /// <summary>Home converter Rare: 72 bytes, open door with finger L1 on relay 1.</summary>
        public static byte[] HomeRare()
        {
            return Join(3, 136, 7u, new byte[14], new byte[] { 0, 0 }, 5u, 0u, new byte[36]);
        }

        /// <summary>Home converter Home: 27 characters.</summary>
        public static byte[] HomeHome()
        {
            return Encoding.ASCII.GetBytes("1_0005_3_" + Serial + "_1_2");
        }

        /// <summary>Home converter Multi: 46 characters.</summary>
        public static byte[] HomeMulti()
        {
            return Encoding.ASCII.GetBytes("1_0005_000000042_1_3_1_" + Serial + "_Anna_1_2");
        }

        /// <summary>Sends from the given loopback address, so one machine plays several senders.</summary>
        public static void Send(string from, int port, byte[] data)
        {
            using (UdpClient c = new UdpClient(new IPEndPoint(IPAddress.Parse(from), 0)))
            {
                c.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, port));
            }
        }
    }
}
