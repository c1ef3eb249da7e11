/*
 * Drives the project's SerialPort over a pty pair whose other end is a LoopbackPlug, so each
 * written byte comes back to be read. Line settings are checked with the stty command, which
 * reports what the driver actually holds. One test sets the static SerialPortHelpers.IsRemote,
 * which is why the collection defined above turns parallel runs off.
 */
using System.Diagnostics;
using Stubs.Devices;
using Stubs.Devices.Core;
using Telbetor.IO;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Xunit;

namespace Telbetor.Tests.Core
{
    // One test switches the static IsRemote, which every port made meanwhile reads: run alone.
    [CollectionDefinition(nameof(SerialPortTests), DisableParallelization = true)]
    public class SerialPortCollection
    {
    }

    [Collection(nameof(SerialPortTests))]
    public class SerialPortTests
    {
        [Fact]
        public void PortOpensWithItsSettingsWritesReadsReopensAndCloses()
        {
            using (var pair = new PtyPair())
            using (new LoopbackPlug().Start(pair.PortB))
            using (var port = new SerialPort(16, 16) { PortName = pair.PortA })
            {
                // ImportPortProperties fills DeviceControlBlock from the open line, so only the
                // changed fields differ when SetPortProperties writes it back.
                Assert.True(port.Open());
                Assert.True(port.ImportPortProperties());
                var dcb = port.DeviceControlBlock;
                dcb.BaudRate = Baudrate.Bauds115200;
                dcb.Parity = Parity.EvenParity;
                dcb.StopBits = StopBits.TwoStopBits;
                dcb.ByteSize = 8;
                dcb.RtsControl = RtsControl.Enabled;
                port.SetDeviceControlBlock(dcb);
                port.SetTimeouts(new CommunicationTimeouts { ReadTotalTimeoutConstant = 300, WriteTotalTimeoutConstant = 1000 }, new CommunicationDelays());
                Assert.True(port.SetPortProperties());
                // "cstopb" in stty's output means two stop bits, so this confirms the StopBits
                // setting reached the line.
                Assert.Contains("speed 115200 baud", Stty(pair.PortA));
                Assert.Contains(" cstopb", Stty(pair.PortA));

                port.SetOutputBuffer(new byte[] { 0x10, 0x20, 0x0D });
                Assert.True(port.Write(3));
                Assert.True(port.ReadTo("\r", 1));
                // The echoed bytes sit at the start of the input buffer, and BytesRead counts
                // them.
                Assert.Equal(new byte[] { 0x10, 0x20, 0x0D }, port.GetInputBuffer().Take(port.BytesRead));

                // The even parity the line cannot take must not stop a reopen.
                port.RestartPort();
                Assert.Equal(Parity.EvenParity, port.DeviceControlBlock.Parity);
                port.SetOutputBuffer(new byte[] { 1, 2, 3 });
                Assert.True(port.Write(3));
                var watch = Stopwatch.StartNew();
                // Four bytes are asked for from start index 1, but only three come, so the read
                // ends when the 300 ms ReadTotalTimeoutConstant runs out. BytesRead is then 1 + 3
                // = 4, and the upper bound of 2000 ms leaves room for a slow machine.
                Assert.True(port.Read(4, 1));
                Assert.Equal(4, port.BytesRead); // 3 came after the start index 1, then the 300 ms ran out
                Assert.InRange(watch.ElapsedMilliseconds, 250, 2000);
                Assert.Equal(new byte[] { 1, 2, 3 }, port.GetInputBuffer().Skip(1).Take(3));

                // After the open-state checks, a second Close and any I/O on the closed port must
                // throw PortClosedException.
                Assert.Throws<PortAlreadyOpenException>(() => port.Open());
                Assert.True(port.Close());
                Assert.Throws<PortClosedException>(() => port.Close());
                Assert.Throws<PortClosedException>(() => port.Write(1));
                Assert.Throws<PortClosedException>(() => port.Read(1));
            }
        }

        [Fact]
        public void APortRebuiltForTheLocalLineKeepsItsNameAndSettings()
        {
            SerialPort port;
            SerialPortHelpers.IsRemote = true;
            try
            {
                // The port is built while IsRemote is true, and the finally block resets the flag
                // at once so that ports made by other code see the local value.
                port = new SerialPort(16, 16);
            }
            finally
            {
                SerialPortHelpers.IsRemote = false;
            }
            using (var pair = new PtyPair())
            using (new LoopbackPlug().Start(pair.PortB))
            using (port)
            {
                port.PortName = pair.PortA;
                var dcb = port.DeviceControlBlock;
                dcb.BaudRate = Baudrate.Bauds115200;
                dcb.ByteSize = 8;
                port.SetDeviceControlBlock(dcb);
                port.SetTimeouts(new CommunicationTimeouts { ReadTotalTimeoutConstant = 300, WriteTotalTimeoutConstant = 1000 }, new CommunicationDelays());

                // The test expects that once this rebuilds the port for the local line, the name,
                // control block and timeouts set above still hold; stty then shows the speed.
                port.ReloadRemoteAddress();

                Assert.True(port.Open());
                Assert.True(port.SetPortProperties());
                Assert.Contains("speed 115200 baud", Stty(pair.PortA));
                port.SetOutputBuffer(new byte[] { 0x10, 0x0D });
                Assert.True(port.Write(2));
                Assert.True(port.ReadTo("\r", 1));
            }
        }

        [Fact]
        public void OpeningAPortThatDoesNotExistThrows()
        {
            // The random Guid suffix means no file can exist at this path.
            using (var port = new SerialPort { PortName = "/tmp/no-such-tty-" + Guid.NewGuid().ToString("N") })
            {
                Assert.Throws<DeviceDoesNotExistException>(() => port.Open());
            }
        }

        private static string Stty(string port)
        {
            using (var stty = Process.Start(new ProcessStartInfo("stty", "-a -F " + port) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // The output is read to its end before WaitForExit, because a full output pipe
                // could otherwise leave stty blocked and the wait never returning.
                var text = stty.StandardOutput.ReadToEnd();
                stty.WaitForExit();
                return text;
            }
        }
    }
}
