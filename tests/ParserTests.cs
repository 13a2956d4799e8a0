/*
 * Checks the decoding rules of UdpParser and the settings of UdpVersandSource with the fixed
 * datagrams from Packets, all attributed to one sender address. The helpers build a valid source
 * for a format, run the parser, and derive altered copies of a datagram (one byte changed, one
 * byte added, one byte dropped). Each test can then name a packet that must parse next to
 * neighbours that must not. Decoded results are read back through Fill(null) and compared by cell
 * index: 8 is the user ID, 9 the finger, 10 the name and 11 the personnel number.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using Callerio.CallerioNet.UdpVersand;
using Xunit;

namespace Callerio.Tests
{
    /// <summary>
    /// The rules that decoding and the senders list rest on: UdpParser and UdpVersandSource.
    /// </summary>
    public class ParserTests
    {
        /// <summary>
        /// Every source here is registered for this address; ParseUdpPaket takes only the source
        /// and the bytes, so no socket is involved.
        /// </summary>
        private static readonly IPAddress Sender = IPAddress.Parse("10.0.0.1");

        private static UdpVersandSource Source(UdpSource s, UdpTyp t)
        {
            UdpVersandSource src = new UdpVersandSource();
            // Rare sources are set without a separator and every other type with '_', the
            // separator that the text datagrams in Packets use; the Assert makes a refused pair
            // fail here rather than in a later parse.
            Assert.True(t == UdpTyp.Rare ? src.Set(Sender, s, t) : src.Set(Sender, s, t, '_'));
            return src;
        }

        private static UdpVersandSource UserDef(params UserDefField[] fields)
        {
            UdpVersandSource src = new UdpVersandSource();
            // The ArrayList's order is the order in which the parser is expected to read the
            // fields.
            Assert.True(src.Set(Sender, new ArrayList(fields)));
            return src;
        }

        private static bool Parses(UdpVersandSource s, byte[] data)
        {
            IUdpData result;
            // Only the success flag matters to callers; the decoded result is dropped.
            return UdpParser.ParseUdpPaket(s, data, out result);
        }

        private static byte[] With(byte[] data, int index, byte value)
        {
            // Cloned so the packet handed in stays unchanged for the other checks in the same
            // loop.
            byte[] copy = (byte[])data.Clone();
            copy[index] = value;
            return copy;
        }

        private static byte[] Longer(byte[] data)
        {
            // Appends one ASCII '0' byte, so text datagrams stay text while the length grows by
            // exactly one.
            return data.Concat(new byte[] { 0x30 }).ToArray();
        }

        [Fact]
        public void EachFormatRejectsAWrongLengthAndAWrongVersion()
        {
            // Each case pairs a source, its valid datagram and a version byte that the format must
            // refuse. Binary formats get a raw number at offset 0 and text formats an ASCII digit;
            // for example the converter Rare datagram begins with the int 5, and the test writes 4
            // over it.
            var cases = new[]
            {
                Tuple.Create(Source(UdpSource.CallerioNetTerminalServer, UdpTyp.Rare), Packets.TsRare(), (byte)4),
                Tuple.Create(Source(UdpSource.CallerioNetConverterLan, UdpTyp.Rare), Packets.CvRare(), (byte)4),
                Tuple.Create(Source(UdpSource.CallerioNetConverterLan, UdpTyp.Net), Packets.CvNet(), (byte)'3'),
                Tuple.Create(Source(UdpSource.CallerioHomeConverterLan, UdpTyp.Rare), Packets.HomeRare(), (byte)5),
                Tuple.Create(Source(UdpSource.CallerioHomeConverterLan, UdpTyp.Home), Packets.HomeHome(), (byte)'2'),
                Tuple.Create(Source(UdpSource.CallerioHomeConverterLan, UdpTyp.Multi), Packets.HomeMulti(), (byte)'2'),
            };
            foreach (var c in cases)
            {
                Assert.True(Parses(c.Item1, c.Item2), c.Item1.Typ + " " + c.Item1.Src);
                // One byte more or one byte less both fail, so each format's length is an exact
                // size, not a minimum.
                Assert.False(Parses(c.Item1, Longer(c.Item2)), "longer " + c.Item1.Typ + " " + c.Item1.Src);
                Assert.False(Parses(c.Item1, c.Item2.Take(c.Item2.Length - 1).ToArray()), "shorter " + c.Item1.Typ + " " + c.Item1.Src);
                // Byte 0 is overwritten because every datagram in the table begins with its
                // version.
                Assert.False(Parses(c.Item1, With(c.Item2, 0, c.Item3)), "version " + c.Item1.Typ + " " + c.Item1.Src);
            }
        }

        [Fact]
        public void TerminalRareDropsUserDataForUserIdZero()
        {
            IUdpData result;
            // The datagram still carries finger 2, yet with user ID 0 the asserted cells show FID
            // Unknown [0] and an empty name and personnel number.
            Assert.True(UdpParser.ParseUdpPaket(Source(UdpSource.CallerioNetTerminalServer, UdpTyp.Rare), Packets.TsRare(uid: 0, fid: 2), out result));

            ArrayList cells = result.Fill(null);
            Assert.Equal(new object[] { "0", "Unknown [0]", "", "" }, cells.GetRange(8, 4).ToArray());
            // Dropping the user data does not make the row invalid.
            Assert.True(result.IsValid());
        }

        [Fact]
        public void TerminalRareReadsANameWhoseLastCharacterHasAHighByte()
        {
            IUdpData result;
            // The name's characters lie outside ASCII, so each UTF-16LE code unit has a non-zero
            // high byte; the assert expects the name and the following personnel number to come
            // back whole.
            Assert.True(UdpParser.ParseUdpPaket(Source(UdpSource.CallerioNetTerminalServer, UdpTyp.Rare), Packets.TsRare(name: "Иван"), out result));

            Assert.Equal(new object[] { "Иван", "P1" }, result.Fill(null).GetRange(10, 2).ToArray());
        }

        [Fact]
        public void UserDefinedRareKeepsUserDataOnlyForLockCodesThatCarryIt()
        {
            UdpVersandSource src = UserDef(Packets.UserDefFields);
            IUdpData result;

            // For both lock codes, user ID 5, finger 2 and the name are kept as sent.
            foreach (ActionCode code in new[] { ActionCode.LockOperatedByFinger, ActionCode.LockOperatedWithPinCodeOrTag })
            {
                Assert.True(UdpParser.ParseUdpPaket(src, Packets.TsRareUserDef((int)code), out result));
                Assert.Equal(new object[] { "5", "L2 [2]", "Max" }, result.Fill(null).GetRange(8, 3).ToArray());
            }

            // The same bytes with code Enter give UID 0, FID Unknown [0] and an empty name.
            Assert.True(UdpParser.ParseUdpPaket(src, Packets.TsRareUserDef((int)ActionCode.Enter), out result));
            Assert.Equal(new object[] { "0", "Unknown [0]", "" }, result.Fill(null).GetRange(8, 3).ToArray());
        }

        [Fact]
        public void UserDefinedRareReadsExactlyTheConfiguredFieldsInTheirOrder()
        {
            // Two 4-byte ints, 1 then 4: with Command listed first they read as command 1, shown
            // as Enter [1], and version 4.
            byte[] data = BitConverter.GetBytes(1).Concat(BitConverter.GetBytes(4)).ToArray();
            IUdpData result;

            Assert.True(UdpParser.ParseUdpPaket(UserDef(UserDefField.Command, UserDefField.Version), data, out result));
            Assert.Equal("Enter [1]", result.Fill(null)[3]);
            // In the other order the same 8 bytes give version 1 and command 4 and are refused.
            // One extra byte, or a third field that the data cannot fill, is refused as well.
            Assert.False(Parses(UserDef(UserDefField.Version, UserDefField.Command), data));
            Assert.False(Parses(UserDef(UserDefField.Command, UserDefField.Version), Longer(data)));
            Assert.False(Parses(UserDef(UserDefField.Command, UserDefField.Version, UserDefField.DeviceID), data));
        }

        [Fact]
        public void SourceSurvivesTheBinaryRoundTripOfTheSettings()
        {
            UdpVersandSource net = new UdpVersandSource();
            // A Net source round-trips through ToBinaray and FromBinary with its address, source,
            // type and separator; the field-list cell stays empty.
            Assert.True(net.Set(Sender, UdpSource.CallerioNetConverterLan, UdpTyp.Net, '#'));
            UdpVersandSource back = UdpVersandSource.FromBinary(net.ToBinaray());
            Assert.Equal(new[] { "10.0.0.1", "CallerioNetConverterLan", "Net", "#", "" }, back.ToStringArray());

            // A RareUserDef source comes back as a terminal server source, with its fields joined
            // by ':' in the order they were set.
            back = UdpVersandSource.FromBinary(UserDef(UserDefField.Time, UserDefField.Version).ToBinaray());
            Assert.Equal(new[] { "10.0.0.1", "CallerioNetTerminalServer", "RareUserDef", "", "Time:Version" }, back.ToStringArray());
        }

        [Fact]
        public void FromBinaryRejectsEmptyDataABadAddressAndAPairThatCannotBeWritten()
        {
            // A valid Net record is the base that each refused case below changes by one byte.
            byte[] good = Source(UdpSource.CallerioNetConverterLan, UdpTyp.Net).ToBinaray();

            Assert.Null(UdpVersandSource.FromBinary(new byte[0]));
            // The test's name ties these two cases to a bad address and to a type that cannot be
            // written with the stored source, here RareUserDef for a converter.
            Assert.Null(UdpVersandSource.FromBinary(With(good, 4, (byte)'x')));
            Assert.Null(UdpVersandSource.FromBinary(With(good, good.Length - 2, (byte)UdpTyp.RareUserDef)));
        }

        [Fact]
        public void FailedSetLeavesTheCallersFieldListAloneAndTheSourceInvalid()
        {
            UdpVersandSource src = new UdpVersandSource();
            ArrayList fields = new ArrayList { UserDefField.Version };

            // The three failing calls are: no address, no field list, and a terminal server with
            // Net.
            Assert.False(src.Set(null, fields));
            Assert.False(src.Set(Sender, null));
            Assert.False(src.Set(Sender, UdpSource.CallerioNetTerminalServer, UdpTyp.Net, '_'));

            // After the failures the caller's list still holds its one field, the source is still
            // unset, and ToBinaray returns null.
            Assert.Single(fields);
            Assert.False(src.IsValid());
            Assert.Null(src.ToBinaray());
        }
    }
}
