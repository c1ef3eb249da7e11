using Stubs.Devices.MIC;
using Telbetor.Devices;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.MIC.MIC2511;
using Xunit;

namespace Telbetor.Tests.MIC
{
    /// <summary>
    /// The MIC-2511 (measuring and charger/USB board on one ElvaLix line) through its product class.
    /// </summary>
    public class Mic2511Tests
    {
        [Fact]
        public void Mic2511MeasuresAtTheVoltageItsEventSetsSwitchesOffAndKeepsItsCalibration()
        {
            var meter = new Mic2511Meter();
            using (var line = new Bench<Mic2511Meter>(meter))
            {
                var mic = Bench.Open(new MIC2511 { Controller = new MIC2511SerialController() }, line.Port);
                var found = mic.ObtainDeviceDiscoveryParameters();
                mic.HVSetVoltageCurrentCalibration(500);
                mic.GetMeasurements();
                var (voltage, resistance) = (mic.GetDoubleValue(IdValueEnum.ID_VALUE_FLOAT_U_RMS), mic.GetDoubleValue(IdValueEnum.ID_VALUE_FLOAT_R_RMS));
                mic.SwitchHVOff();
                mic.WriteDeviceParameterIntoMemory(0.5, "U_RISO_2_A", DeviceParameterValueType.Single);
                mic.UpdateCrc(out _);

                Assert.Equal(("MIC-2511", "AB1234", "1.05"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
                Assert.Equal((500.0, 1500.0), (voltage, resistance));
                Assert.Equal(0, meter.TestVoltage);
                Assert.Equal(0.5, mic.ReadDeviceParameterFromMemory("U_RISO_2_A", DeviceParameterValueType.Single));
                Assert.True(meter.CalibrationValid);
            }
        }

        /// <summary>
        /// Init goes to both boards, the PC-link LED and the autoiso relays to the charger/USB board,
        /// any other event to the measuring board.
        /// </summary>
        [Theory]
        [InlineData("init", "700E", "700E")]
        [InlineData("led", "", "7011")]
        [InlineData("autoiso", "", "700A")]
        [InlineData("reset errors", "7004", "")]
        public void EachEventGoesToTheBoardsThatTakeIt(string name, string measuringBoard, string chargerBoard)
        {
            var meter = new Mic2511Meter();
            using (var line = new Bench<Mic2511Meter>(meter))
            {
                var mic = Bench.Open(new MIC2511 { Controller = new MIC2511SerialController() }, line.Port);
                // The case name picks the event container, and any name other than the three
                // listed falls to the reset-errors event.
                mic.SetEvent(name == "init" ? new InitEventContainer()
                    : name == "led" ? new SetLedPcConnectionEventContainer(true)
                    : name == "autoiso" ? new Autoiso2511SetIsoPositiveRelaysEventContainer(1)
                    : (EventContainer)new ResetErrorsEventContainer());

                // Each board's received codes are written as four-digit hex joined by spaces,
                // giving an empty string for a board that got nothing. Init, for example, gives
                // "700E" on both boards.
                Assert.Equal(measuringBoard, string.Join(" ", meter.Events[Mic2511Meter.MeasuringBoard].Select(x => x.ToString("X4"))));
                Assert.Equal(chargerBoard, string.Join(" ", meter.Events[Mic2511Meter.ChargerBoard].Select(x => x.ToString("X4"))));
            }
        }

        /// <summary>
        /// Bit 7 of the battery mode word set asks for a conditioning cycle; clear, the battery is fine.
        /// </summary>
        [Theory]
        [InlineData(0x0080, "[CONDITION_FLAG:cond.cycle req.]")]
        [InlineData(0x0000, "[CONDITION_FLAG:batt.OK]")]
        public void TheBatteryModeWordTellsWhetherAConditioningCycleIsAsked(int mode, string text)
        {
            // The decoded text holds more than the flag, so only containment is checked; the int
            // from the case is narrowed to ushort first.
            Assert.Contains(text, SmbusSmartBattery.BatteryModeStringDecoder((ushort)mode));
        }
    }
}
