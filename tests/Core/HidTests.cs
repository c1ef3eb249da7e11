/*
 * Checks that a HID path with no device behind it fails to open, that every report and name call
 * on the closed link throws HidCommunicationClosedException, and that Close still reports success.
 */
using Telbetor.IO.HidCommunication;
using Xunit;

namespace Telbetor.Tests.Core
{
    public class HidTests
    {
        [Fact]
        public void AHidDeviceThatIsNotPresentCannotBeOpenedAndTheLinkStaysClosed()
        {
            const string path = "/dev/hidraw-core-none";
            // Guards the premise: a real device at this path would make the failures below
            // meaningless.
            Assert.DoesNotContain(Hid.GetDevices(), device => device.Key == path);
            using (var hid = new Hid { DevicePath = path })
            {
                Assert.Throws<CannotOpenHidException>(() => hid.Open());
                Assert.False(hid.IsOpen);
                Assert.Throws<HidCommunicationClosedException>(() => hid.SendControlReport(new byte[] { 0, 1 }));
                Assert.Throws<HidCommunicationClosedException>(() => hid.ReadControlReport());
                Assert.Throws<HidCommunicationClosedException>(() => hid.ObtainDeviceName());
                Assert.True(hid.Close());
            }
        }
    }
}
