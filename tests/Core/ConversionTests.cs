/*
 * Checks the Conversion, HexSequenceConveter and MacAddress helpers against fixed byte patterns
 * and against round trips through their own writers. The device float pairs test two layouts, the
 * device's own bytes and a copy with its two halves exchanged.
 */
using Telbetor.Utilities;
using Xunit;

namespace Telbetor.Tests.Core
{
    public class ConversionTests
    {
        [Fact]
        public void NumbersAreReadAndWrittenInTheMemoryByteOrder()
        {
            // The same two bytes give 0x1234 in MsbToLsb order and 0x3412 in LsbToMsb order; 1f in
            // MsbToLsb order is the IEEE pattern 3F 80 00 00.
            Assert.Equal(0x1234, Conversion.BytesToUShort(new byte[] { 0x12, 0x34 }, MemoryValueRepresentation.MsbToLsb));
            Assert.Equal(0x3412, Conversion.BytesToUShort(new byte[] { 0x12, 0x34 }, MemoryValueRepresentation.LsbToMsb));
            Assert.Equal(new byte[] { 0x3F, 0x80, 0, 0 }, Conversion.FloatToBytes(1f, MemoryValueRepresentation.MsbToLsb));
            Assert.Equal(-2, Conversion.BytesToInt(Conversion.IntToBytes(-2, MemoryValueRepresentation.MsbToLsb), MemoryValueRepresentation.MsbToLsb));
            // DoubleToBytes is given 0 as its order, and the assertion shows that LsbToMsb reads
            // those bytes back as two doubles.
            Assert.Equal(new[] { 1.5, -3 }, Conversion.BytesToDouble(Conversion.DoubleToBytes(1.5, 0).Concat(Conversion.DoubleToBytes(-3, 0)).ToArray(), MemoryValueRepresentation.LsbToMsb, 2));
            // Three bytes are too few for a single, so an ArgumentException is expected.
            Assert.Throws<ArgumentException>(() => Conversion.BytesToSingle(new byte[3], MemoryValueRepresentation.LsbToMsb));
            Assert.Equal(431u, Conversion.GetByteFromHexString("1aF"));
            // "1aF" is 0x1AF = 431, while "1G" has a character that is not hex and gives 0 instead
            // of throwing.
            Assert.Equal(0u, Conversion.GetByteFromHexString("1G"));
        }

        [Fact]
        public void BigEndianDoublesComeBackInTheirOrder()
        {
            var memory = Conversion.DoubleToBytes(1.5, MemoryValueRepresentation.MsbToLsb).Concat(Conversion.DoubleToBytes(-3, MemoryValueRepresentation.MsbToLsb)).ToArray();
            Assert.Equal(new[] { 1.5, -3 }, Conversion.BytesToDouble(memory, MemoryValueRepresentation.MsbToLsb, 2));
        }

        [Theory]
        [InlineData(1f, new byte[] { 0, 0, 0, 0x80 })]
        [InlineData(-2.5f, new byte[] { 0, 0, 0xA0, 0x81 })]
        [InlineData(0f, new byte[] { 0, 0, 0, 0 })]
        [InlineData(1234.5f, new byte[] { 0, 0x50, 0x1A, 0x8A })]
        [InlineData(511f, new byte[] { 0, 0x80, 0x7F, 0x88 })]
        public void DeviceFloatHasTheExponentInTheTopByteAndTheSignBesideIt(float value, byte[] device)
        {
            // Take -2.5 = -1.25 × 2^1: the top byte is 0x81 for exponent 1, and the byte beside it
            // is 0xA0, the sign 0x80 plus 0x20 for the .25 fraction. For 1f the top byte is 0x80
            // for 2^0.
            Assert.Equal(device, Conversion.SingleToByteMspFloat(value));
            Assert.Equal(value, Conversion.BytesMspFloatToSingle(device));
            // The PC-side layout has bytes 2 and 3 first, then bytes 0 and 1.
            var swapped = device.Skip(2).Concat(device.Take(2)).ToArray();
            Assert.Equal(swapped, Conversion.PCSingleToMspSingle(value));
            Assert.Equal(value, Conversion.MspSingleToPCSingle(swapped));
        }

        [Fact]
        public void HexSequencesAndMacAddressesConvert()
        {
            Assert.Equal(new byte[] { 0x0A, 0x1F, 0xFF }, HexSequenceConveter.ConvertToArrayFromContinousHexes("0A1fFF"));
            Assert.Equal(new byte[] { 0x0A, 0x1F }, HexSequenceConveter.ConvertToCollection("0A:1f", ':'));
            // A trailing separator makes the conversion throw ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => HexSequenceConveter.ConvertToArray("0A;", ';'));

            Assert.Equal("01:23:45:67:89:AB", new MacAddress(0x0123456789AB).ToString());
            Assert.Equal(0x0123456789ABul, new MacAddress("01:23:45:67:89:AB").ToUlong());
            Assert.False(new MacAddress(0).IsValid());
            // A zero address and an empty string both count as invalid.
            Assert.False(new MacAddress(string.Empty).IsValid());
        }
    }
}
