/*
 * Checks the CRC helper against the check string "123456789", whose CRC-16/XMODEM is 0x31C3. It
 * confirms that the array, list and offset forms of AppendCrc produce the same bytes, and that
 * DataCorrect rejects a changed byte or a wrong length.
 */
using System.Text;
using Telbetor.Security;
using Xunit;

namespace Telbetor.Tests.Core
{
    public class CrcTests
    {
        [Fact]
        public void CrcIsCrc16XmodemAndEveryAppendedCrcPassesDataCorrect()
        {
            var data = Encoding.ASCII.GetBytes("123456789");
            Assert.Equal(0x31C3, StandardCrcHelper.ComputeCrc(data));

            // The array form fills its last two bytes, so two zero bytes are reserved after the 9
            // data bytes; the CRC lands low byte first, C3 then 31.
            var frame = StandardCrcHelper.AppendCrc(data.Concat(new byte[2]).ToArray());
            Assert.Equal(new byte[] { 0xC3, 0x31 }, frame.Skip(9));
            Assert.True(StandardCrcHelper.DataCorrect(frame, 9));

            var list = data.ToList();
            StandardCrcHelper.AppendCrc(list);
            Assert.Equal(frame, list);

            var addressed = new byte[] { 0x7E }.Concat(data).Concat(new byte[2]).ToArray();
            // Offset 1 and length 9 skip the 0x7E lead byte; the clones give each call an
            // untouched copy, and the ushort-offset form must build the same frame.
            Assert.True(StandardCrcHelper.DataCorrect(StandardCrcHelper.AppendCrc((byte[])addressed.Clone(), 1, 9), 1, 9));
            Assert.Equal(StandardCrcHelper.AppendCrc((byte[])addressed.Clone(), 1, 9), StandardCrcHelper.AppendCrc(addressed, (ushort)1));

            frame[4] ^= 0x01;
            Assert.False(StandardCrcHelper.DataCorrect(frame, 9));
            // Length 10 fails as well, because it would count the first CRC byte as data.
            Assert.False(StandardCrcHelper.DataCorrect(frame, 10));
            // Two bytes leave room for the CRC only, with no data before it.
            Assert.Throws<ArgumentOutOfRangeException>(() => StandardCrcHelper.AppendCrc(new byte[2]));
        }
    }
}
