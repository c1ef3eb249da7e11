using System.Text;
using Stubs.Devices.PAT;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Upgrade;
using Xunit;

namespace Telbetor.Tests.PAT
{
    /// <summary>
    /// The jobs of a PAT-86 family meter, each through the product, its serial controller, the
    /// communication and the frame builder to the meter stand-in.
    /// </summary>
    public class Pat86JobTests
    {
        [Fact]
        public void IdentifiesTheMeterAndTestsItsClosedAndOpenedController()
        {
            using (var line = new Pat86Line(open: false))
            {
                var closed = line.Product.TestClosedController();
                Assert.True(closed.TestResult, closed.TestMessage);
                Assert.Contains("PAT-86", closed.TestMessage);

                Assert.True(line.Product.Realizer.OpenAccess(null));
                Assert.True(line.Product.TestOpenedController().TestResult);
                var found = line.Product.ObtainDeviceDiscoveryParameters();
                Assert.True(found.OperationResult, found.ErrorMessage);
                Assert.Equal(("PAT-86", "123456", "3.05", "2303"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion, found.HardwareVersion));
            }
        }

        [Fact]
        public void ReadsTheStatusTheTestsAndAnEarthBondMeasurement()
        {
            using (var line = new Pat86Line())
            {
                var status = line.Product.GetStatusInfo();
                Assert.Equal(MeterState.Idle, status.MeterState);
                Assert.Equal(230.1, status.UMainsLN.Value, 6);
                Assert.Equal("50.0 Hz", status.MainsFrequency.TextValue);

                var tests = line.Product.GetAllTestParameters();
                Assert.Equal(new[] { MeasureType.Rpe, MeasureType.Rpe, MeasureType.Riso }, tests.Select(x => x.MeasureType).ToArray());
                Assert.True(tests[1].Is(MeasureFlagsType.Rpe25A) && tests[1].Is(MeasureFlagsType.RpeProbe) && !tests[1].Is(MeasureFlagsType.Rpe200mA));
                Assert.Equal(0.1, tests[1].LimitMax.Value, 9);
                Assert.True(tests[1].LimitMin.Empty);
                Assert.Equal(1e6, tests[2].LimitMin.Value, 3);
                Assert.Equal("Riso 500V;LN-Pe;", tests[2].MeasureName);

                line.Product.Realizer.ReloadConfiguratioMeasurment();
                var result = line.Product.Rpe(new RpeMeasureInput(RpeCurrent.I25A, 5, 0.1, 0, 0, MeasureMethod.ProbeToSocket));

                Assert.Equal(0.125, result.RpeR, 9);
                var started = new TestParameters(line.Meter.StartedTest);
                Assert.True(started.Is(MeasureFlagsType.Rpe25A) && started.Is(MeasureFlagsGlobal.Mains230V) && !started.Is(MeasureFlagsGlobal.Freq60Hz));
                Assert.Equal(5, started.TimeSetled);
                Assert.Equal(MeterState.Idle, line.Product.GetStatusInfo().MeterState);
            }
        }

        [Fact]
        public void WritesTheSetupAndResetsIt()
        {
            using (var line = new Pat86Line())
            {
                line.Product.SetMacAddress(MacAddressInterfaceEnum.LAN, "00:1a:2b:3c:4d:5e");
                Assert.Equal("00-1A-2B-3C-4D-5E", line.Product.GetMacAddress(MacAddressInterfaceEnum.LAN));
                line.Product.SetNextCalibrationDateTime(new DateTime(2027, 3, 1));
                line.Product.SetLastCalibrationDateTime(new DateTime(2026, 3, 1));
                var dates = line.Product.GetCalibrationTime();
                Assert.Equal((new DateTime(2026, 3, 1), new DateTime(2027, 3, 1)), (dates.LastCalibration, dates.NextCalibration));
                Assert.Equal(new DateTime(2027, 3, 1), line.Product.GetNextCalibrationDateTime());
                Assert.Contains(line.Product.ServiceCountersGet(), x => x.CounterName == "Rpe autozero enbale" && x.CounterValue == "OFF");

                line.Product.ResetSetupSettings();

                var setup = (SetupContainerPat86)line.Product.GetSetup();
                Assert.True(setup.RpeAutoZeroEnable);
                Assert.Equal(600, setup.AutoOffTimeout);
                Assert.Equal(new DateTime(2027, 3, 1), setup.NextCalibration);
                line.Meter.AutoOffTimeout = 60;
                line.Product.ResetAllSetup();
                Assert.Equal(600, ((SetupContainerPat86)line.Product.GetSetup()).AutoOffTimeout);
            }
        }

        [Fact]
        public void WritesCalibrationMemoryTheSerialNumberAndTheirCrc()
        {
            using (var line = new Pat86Line())
            {
                line.Product.WriteDeviceParameterIntoMemory(1.5, "U_MAINS_LN_B", DeviceParameterValueType.Single);
                line.Product.SetSerialNumber("654321");

                Assert.Equal(1.5, line.Product.ReadDeviceParameterFromMemory("U_MAINS_LN_B", DeviceParameterValueType.Single));
                Assert.Equal(1.5f, BitConverter.ToSingle(line.Meter.Memory, 4));
                Assert.Equal("0040 Crc;", line.Product.GetStatusInfo().MainErrorText);

                line.Product.UpdateCrc(out var crcs);

                Assert.Equal(line.Meter.MemoryCrc(), crcs.Single().Item2);
                Assert.Equal(0, line.Product.GetStatusInfo().MainError);
                Assert.Equal("654321", line.Product.GetSerialNumber());
                Assert.Equal("654321", line.Product.ObtainDeviceDiscoveryParameters().SerialNumber);
            }
        }

        [Fact]
        public void UpgradesTheFirmwareThroughTheBootLoader()
        {
            var image = Enumerable.Range(0, 700).Select(i => (byte)(i * 7)).ToArray();
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var line = new Pat86Line())
            {
                WriteFirmware(Path.Combine(folder, line.Product.GetFirmwareFileName("2303")), line.Product, image);

                line.Product.UpdateProcess(folder);

                Assert.Equal(100m, line.Product.UpdateProgress);
                Assert.Equal(image, line.Meter.Flash.Take(image.Length));
                Assert.False(line.Meter.InBootLoader);
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A firmware file as the upgrade reads it: text records (@address, hex bytes, q at the end)
        /// run through the product's RC4 stream.
        /// </summary>
        private static void WriteFirmware(string path, IUpgrade upgrade, byte[] image)
        {
            var text = "@" + upgrade.GetFirmwarePositionStart().ToString("X4") + "\r\n" + string.Concat(image.Select(x => x.ToString("X2") + " ")) + "\r\nq\r\n";
            var rc4 = new CodingRc4(upgrade.GetUpgradeKeyValueRC4(), upgrade.GetUpgradeRC4IndexRandomValue1(), upgrade.GetUpgradeRC4IndexRandomValue2());
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes(text).Select(x => (byte)(x ^ rc4.Output())).ToArray());
        }
    }
}
