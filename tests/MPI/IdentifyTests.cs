using System.Text;
using Stubs.Devices;
using Stubs.Devices.MPI;
using Telbetor.Devices;
using Telbetor.Devices.Products.Major.MPI.MPI502.MPI502;
using Telbetor.Devices.Products.Major.MPI.MPI502.MZC304;
using Telbetor.Devices.Products.Major.MPI.MPI520;
using Telbetor.Devices.Products.Major.MPI.MPI525;
using Telbetor.Devices.Products.Major.MPI.MPI530;
using Telbetor.Devices.Products.Major.MPI.MPI535;
using Telbetor.Devices.Products.Major.MPI.MPI536;
using Telbetor.Devices.Products.Major.MPI.MPI540;
using Telbetor.Devices.Products.Major.MPI.MPI51X.MPI515;
using Telbetor.Devices.Products.Major.MPI.MPI51X.MPI516;
using Xunit;

namespace Telbetor.Tests.MPI
{
    /// <summary>
    /// Putting this class in the MPI collection keeps xUnit from running it in parallel with the
    /// other MPI test classes.
    /// </summary>
    [Collection("MPI")]
    public class IdentifyTests
    {
        /// <summary>
        /// A meter of each protocol (Eeprom, FS, Modbus): the closed controller opens the line,
        /// asks the meter's name and passes; discovery on the opened line gives name, firmware
        /// version and serial number.
        /// </summary>
        [Theory]
        [InlineData("MPI-502", "1.05.012")]
        [InlineData("MZC-304", "1.05.012")]
        [InlineData("MPI-520", "1.05.012")]
        [InlineData("MPI-525", "1.05.012")]
        [InlineData("MPI-530", "1.05.012")]
        [InlineData("MPI-535", "1.05.012")]
        [InlineData("MPI-536", "1.05.012")]
        [InlineData("MPI-540", "1.05.012")]
        [InlineData("MPI-515", "1.05")]
        [InlineData("MPI-516", "1.05")]
        public void TheMeterIsFoundOnItsLineWithNameVersionAndSerialNumber(string name, string version)
        {
            // The identity is the name, a space and the version, for example "MPI-520 1.05.012",
            // and discovery is expected to give the two parts back separately.
            var (meter, standIn) = Meter(name, name + " " + version, "A12345");
            using (var line = new Bench<SerialDevice>(standIn))
            {
                // The line stays closed here, so the closed-controller test has to open it on its
                // own.
                line.JoinApplied(meter, open: false);
                var test = ((IControllerTestability)meter).TestClosedController();
                Assert.True(test.TestResult, test.TestMessage);
                Assert.Contains(name, test.TestMessage);

                // Discovery runs on an opened line, so access is opened explicitly after the
                // closed test.
                Assert.True(meter.Controller.OpenAccess(null));
                var found = ((IDiscoverableDeviceController)meter).ObtainDeviceDiscoveryParameters();
                Assert.True(found.OperationResult, found.ErrorMessage);
                Assert.Equal(new[] { name, version, "A12345" }, new[] { found.DeviceName, found.SoftwareVersion, found.SerialNumber });
            }
        }

        private static (ControlledDevice, SerialDevice) Meter(string name, string identity, string serial)
        {
            switch (name)
            {
                case "MPI-502":
                    return (new MPI502(), new Mpi502Meter(identity) { SerialNumber = serial });
                case "MZC-304":
                    return (new MZC304(), new Mpi502Meter(identity) { SerialNumber = serial });
                case "MPI-520":
                    return (new MPI520(), Fs(identity, 0x86, serial));
                case "MPI-525":
                    return (new MPI525(), Fs(identity, 0x7C, serial));
                case "MPI-530":
                    return (new MPI530(), new ModbusMeter(254, identity, 0) { SerialNumber = serial });
                case "MPI-535":
                    return (new MPI535(), new ModbusMeter(100, identity, 0xA9) { SerialNumber = serial });
                case "MPI-536":
                    return (new MPI536(), new ModbusMeter(100, identity, 0xCA) { SerialNumber = serial });
                case "MPI-540":
                    return (new MPI540(), new ModbusMeter(100, identity, 0xAA) { SerialNumber = serial });
                case "MPI-515":
                    return (new MPI515(), new Mpi51xMeter(serial, "105", name));
                case "MPI-516":
                    return (new MPI516(), new Mpi51xMeter(serial, "105", name));
            }
            throw new ArgumentOutOfRangeException(nameof(name));
        }

        private static FsMeter Fs(string identity, ushort slots, string serial)
        {
            var meter = new FsMeter(identity, slots);
            meter.Files["SYSTEM/SERIAL"] = Encoding.ASCII.GetBytes(serial);
            return meter;
        }
    }
}
