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
using Pat86 = Telbetor.Devices.Products.Major.PAT.PAT86.PAT86.PAT86;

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
            using (var line = new Bench<Pat86Meter>(new Pat86Meter()))
            {
                var pat = line.JoinChosen(new Pat86(), open: false);
                var closed = pat.TestClosedController();
                Assert.True(closed.TestResult, closed.TestMessage);
                Assert.Contains("PAT-86", closed.TestMessage);

                Assert.True(pat.Realizer.OpenAccess(null));
                Assert.True(pat.TestOpenedController().TestResult);
                var found = pat.ObtainDeviceDiscoveryParameters();
                Assert.True(found.OperationResult, found.ErrorMessage);
                Assert.Equal(("PAT-86", "123456", "3.05", "2303"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion, found.HardwareVersion));
            }
        }

        [Fact]
        public void ReadsTheStatusTheTestsAndAnEarthBondMeasurement()
        {
            using (var line = new Bench<Pat86Meter>(new Pat86Meter()))
            {
                var pat = line.JoinChosen(new Pat86());
                var status = pat.GetStatusInfo();
                Assert.Equal(MeterState.Idle, status.MeterState);
                Assert.Equal(230.1, status.UMainsLN.Value, 6);
                Assert.Equal("50.0 Hz", status.MainsFrequency.TextValue);

                var tests = pat.GetAllTestParameters();
                Assert.Equal(new[] { MeasureType.Rpe, MeasureType.Rpe, MeasureType.Riso }, tests.Select(x => x.MeasureType).ToArray());
                Assert.True(tests[1].Is(MeasureFlagsType.Rpe25A) && tests[1].Is(MeasureFlagsType.RpeProbe) && !tests[1].Is(MeasureFlagsType.Rpe200mA));
                Assert.Equal(0.1, tests[1].LimitMax.Value, 9);
                Assert.True(tests[1].LimitMin.Empty);
                Assert.Equal(1e6, tests[2].LimitMin.Value, 3);
                Assert.Equal("Riso 500V;LN-Pe;", tests[2].MeasureName);

                pat.Realizer.ReloadConfiguratioMeasurment();
                var result = pat.Rpe(new RpeMeasureInput(RpeCurrent.I25A, 5, 0.1, 0, 0, MeasureMethod.ProbeToSocket));

                Assert.Equal(0.125, result.RpeR, 9);
                var started = new TestParameters(line.Meter.StartedTest);
                Assert.True(started.Is(MeasureFlagsType.Rpe25A) && started.Is(MeasureFlagsGlobal.Mains230V) && !started.Is(MeasureFlagsGlobal.Freq60Hz));
                Assert.Equal(5, started.TimeSetled);
                // After the measurement the meter is back to idle, so the job leaves no test
                // running.
                Assert.Equal(MeterState.Idle, pat.GetStatusInfo().MeterState);
            }
        }

        /// <summary>
        /// A welder's voltage measured without and then with the dummy load starts the second
        /// test with the 100 mA load only, not with both loads.
        /// </summary>
        [Fact]
        public void AWelderVoltageStartsWithTheDummyLoadOfThatMeasurementOnly()
        {
            var meter = new Pat86Meter();
            meter.Tests.Add(Pat86Meter.Test((ushort)MeasureType.WeldU, 0, 50, 20, Pat86Meter.Deci(0, 0, 0), Pat86Meter.Deci(0, 0, 0)));
            using (var line = new Bench<Pat86Meter>(meter))
            {
                var pat = line.JoinChosen(new Pat86());
                pat.Realizer.ReloadConfiguratioMeasurment();

                pat.WelderVoltage(new WelderVoltageMeasureInput(100, 141, true));
                // Only the test started last is checked, so it is the second call, with false,
                // whose flags must carry the 100 mA load alone and not the no-load flag.
                pat.WelderVoltage(new WelderVoltageMeasureInput(100, 141, false));

                var started = new TestParameters(line.Meter.StartedTest);
                Assert.True(started.Is(MeasureFlagsType.U0DummyLoad100mA) && !started.Is(MeasureFlagsType.U0DummyLoadNo));
            }
        }

        [Fact]
        public void WritesTheSetupAndResetsIt()
        {
            using (var line = new Bench<Pat86Meter>(new Pat86Meter()))
            {
                var pat = line.JoinChosen(new Pat86());
                // The MAC goes in with colons and lower case and comes back with dashes and upper
                // case, so the read format is the product's, not the caller's.
                pat.SetMacAddress(MacAddressInterfaceEnum.LAN, "00:1a:2b:3c:4d:5e");
                Assert.Equal("00-1A-2B-3C-4D-5E", pat.GetMacAddress(MacAddressInterfaceEnum.LAN));
                pat.SetNextCalibrationDateTime(new DateTime(2027, 3, 1));
                pat.SetLastCalibrationDateTime(new DateTime(2026, 3, 1));
                var dates = pat.GetCalibrationTime();
                Assert.Equal((new DateTime(2026, 3, 1), new DateTime(2027, 3, 1)), (dates.LastCalibration, dates.NextCalibration));
                Assert.Equal(new DateTime(2027, 3, 1), pat.GetNextCalibrationDateTime());
                // Before the reset the service counter reports autozero OFF; its name is matched
                // exactly as the product spells it.
                Assert.Contains(pat.ServiceCountersGet(), x => x.CounterName == "Rpe autozero enbale" && x.CounterValue == "OFF");

                // ResetSetupSettings turns Rpe autozero on and sets the auto-off timeout to 600,
                // but keeps the next calibration date written above.
                pat.ResetSetupSettings();

                var setup = (SetupContainerPat86)pat.GetSetup();
                Assert.True(setup.RpeAutoZeroEnable);
                Assert.Equal(600, setup.AutoOffTimeout);
                Assert.Equal(new DateTime(2027, 3, 1), setup.NextCalibration);
                line.Meter.AutoOffTimeout = 60;
                pat.ResetAllSetup();
                Assert.Equal(600, ((SetupContainerPat86)pat.GetSetup()).AutoOffTimeout);
            }
        }

        [Fact]
        public void WritesCalibrationMemoryTheSerialNumberAndTheirCrc()
        {
            using (var line = new Bench<Pat86Meter>(new Pat86Meter()))
            {
                var pat = line.JoinChosen(new Pat86());
                pat.WriteDeviceParameterIntoMemory(1.5, "U_MAINS_LN_B", DeviceParameterValueType.Single);
                pat.SetSerialNumber("654321");

                Assert.Equal(1.5, pat.ReadDeviceParameterFromMemory("U_MAINS_LN_B", DeviceParameterValueType.Single));
                Assert.Equal(1.5f, BitConverter.ToSingle(line.Meter.Memory, 4));
                Assert.Equal("0040 Crc;", pat.GetStatusInfo().MainErrorText);

                pat.UpdateCrc(out var crcs);

                Assert.Equal(line.Meter.MemoryCrc(), crcs.Single().Item2);
                Assert.Equal(0, pat.GetStatusInfo().MainError);
                // The serial number set above is read back both directly and through discovery.
                Assert.Equal("654321", pat.GetSerialNumber());
                Assert.Equal("654321", pat.ObtainDeviceDiscoveryParameters().SerialNumber);
            }
        }

        [Fact]
        public void UpgradesTheFirmwareThroughTheBootLoader()
        {
            // Image bytes are i times 7 cut to a byte: 0, 7, 14 and so on, with i = 37 giving 259,
            // which wraps to 3.
            var image = Enumerable.Range(0, 700).Select(i => (byte)(i * 7)).ToArray();
            // A fresh GUID-named folder under the temp path keeps each run's firmware file apart.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var line = new Bench<Pat86Meter>(new Pat86Meter()))
            {
                var pat = line.JoinChosen(new Pat86());
                WriteFirmware(Path.Combine(folder, pat.GetFirmwareFileName("2303")), pat, image);

                pat.UpdateProcess(folder);

                Assert.Equal(100m, pat.UpdateProgress);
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
            // Example: with a start address of 256 and image bytes 0, 7, 14 the text is @0100,
            // CRLF, 00 07 0E with a trailing space, CRLF, q, CRLF.
            var text = "@" + upgrade.GetFirmwarePositionStart().ToString("X4") + "\r\n" + string.Concat(image.Select(x => x.ToString("X2") + " ")) + "\r\nq\r\n";
            // The RC4 key and both index values come from the product itself, so the file is coded
            // the way its upgrade expects.
            var rc4 = new CodingRc4(upgrade.GetUpgradeKeyValueRC4(), upgrade.GetUpgradeRC4IndexRandomValue1(), upgrade.GetUpgradeRC4IndexRandomValue2());
            // Each ASCII byte is XORed with the next keystream byte in order; XOR with the same
            // keystream restores the text.
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes(text).Select(x => (byte)(x ^ rc4.Output())).ToArray());
        }
    }
}
