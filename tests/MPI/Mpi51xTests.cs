using Stubs.Devices.MPI;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.MPI.MPI51X.MPI515;
using Xunit;
using Ranges = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums.Ranges;

namespace Telbetor.Tests.MPI
{
    /// <summary> The MPI-515: measuring board and charger board on one line. </summary>
    [Collection("MPI")]
    public class Mpi51xTests
    {
        /// <summary>
        /// The status joins the measuring board's state with the charger board's battery and power
        /// key; a measurement comes from the measuring board; MAC address and next calibration
        /// date are written into its setup and read back from it.
        /// </summary>
        [Fact]
        public void TheMeterTellsItsStatusMeasuresAndKeepsItsSetup()
        {
            var standIn = new Mpi51xMeter("A12345", "105", "MPI-515") { State = (byte)MeterState.Udet, MeasureCounter = 7, BatteryPercent = 64, PowerKeyPresses = 2 };
            using (var line = new Bench<Mpi51xMeter>(standIn))
            {
                var meter = line.JoinApplied(new MPI515());

                var status = meter.GetStatusInfo();
                var rms = meter.MeasureNoScaleRmsAvg(Ranges.U_SD1_MAINS_LN_2);
                meter.SetAddressMac(MacAddressInterfaceEnum.WiFi, "00-1A-2B-3C-4D-5E");
                meter.SetNextCalibrationDateTime(new DateTime(2026, 3, 1));
                var setup = (SetupContainerMPI51X)meter.GetSetup();

                Assert.Equal(new object[] { MeterState.Udet, 64.0, 7, true }, new object[] { status.MeterState, status.BatteryStateValue, status.MeasureCounter, (status.Flags & (uint)Status.FlagPowerKeyShortPressed) != 0 });
                var range = (byte)Ranges.U_SD1_MAINS_LN_2;
                Assert.Equal(new[] { standIn.Rms(range), standIn.Rms(range) / 2 }, new[] { rms.Rms, rms.Avg });
                Assert.Equal(new byte[] { 0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E }, setup.MacAddressWIFI);
                Assert.Equal(new DateTime(2026, 3, 1), setup.NextCalibration);
                Assert.Equal(new DateTime(2026, 3, 1), meter.GetNextCalibrationDateTime());
            }
        }

        /// <summary>
        /// Events go to the board that handles them: power down to both, the power key reset to
        /// the charger board only.
        /// </summary>
        [Fact]
        public void EventsReachTheBoardsThatHandleThem()
        {
            var standIn = new Mpi51xMeter("A12345", "105", "MPI-515");
            using (var line = new Bench<Mpi51xMeter>(standIn))
            {
                var meter = line.JoinApplied(new MPI515());

                meter.SetEvent(Event.ClearKeyPowerPressed, new TestParameters());
                Assert.Empty(standIn.Events);
                Assert.Single(standIn.ChargerEvents);

                meter.SetEvent(Event.PowerDown, new TestParameters());
                Assert.Equal((byte)Event.PowerDown, Assert.Single(standIn.Events)[0]);
                Assert.Equal(2, standIn.ChargerEvents.Count);
            }
        }

        /// <summary>
        /// A measuring board that keeps reporting another pre-measurement than the one started is
        /// taken as stuck on the fifth such status in a row: both boards are sent back to idle.
        /// </summary>
        [Fact]
        public void BoardsStuckOnAnotherTestAreResetOnTheFifthStatusInARow()
        {
            var standIn = new Mpi51xMeter("A12345", "105", "MPI-515") { State = (byte)MeterState.PreMeasure };
            using (var line = new Bench<Mpi51xMeter>(standIn))
            {
                var meter = line.JoinApplied(new MPI515());
                meter.SetEvent(Event.StartPreMeasure, new TestParameters { MeasureType = MeasureType.Riso });

                for (var poll = 0; poll < 4; poll++)
                {
                    meter.GetStatusInfo();
                }
                Assert.Equal(new[] { (byte)Event.StartPreMeasure }, standIn.Events.Select(x => x[0]));
                Assert.Empty(standIn.ChargerEvents);

                meter.GetStatusInfo();
                meter.GetStatusInfo();
                Assert.Equal(new[] { (byte)Event.StartPreMeasure, (byte)Event.ClearErrorsStateIdle }, standIn.Events.Select(x => x[0]));
                Assert.Single(standIn.ChargerEvents);
            }
        }

        /// <summary>
        /// The charger board of the meter: its identity, measurements and accessory power lines.
        /// </summary>
        [Fact]
        public void TheChargerBoardTellsItsIdentityBatteryAndPowerLines()
        {
            var standIn = new Mpi51xMeter("A12345", "105", "MPI-515") { BatteryPercent = 42 };
            using (var line = new Bench<Mpi51xMeter>(standIn))
            {
                var charger = line.JoinApplied(new MPI515()).Realizer.CU;

                var found = charger.ObtainDeviceDiscoveryParameters();
                charger.SetAccPwrLine(0x05);

                Assert.Equal(new[] { "MPI-515", "A12345", "1.05", "0101" }, new[] { found.DeviceName, found.SerialNumber, found.SoftwareVersion, found.HardwareVersion });
                Assert.Equal("0101", charger.ObtainDeviceType());
                Assert.Equal((sbyte)42, charger.GetMeasurments().ContainerResults[Telbetor.Devices.ElvaLix.Containers.IdValueEnum.BatteryPercentage]);
                Assert.Equal(0x05, charger.GetAccPwrLineStatus());
                Assert.False(charger.CheckBootloaderMode());
            }
        }

        /// <summary> Measuring board coefficients are written and read by name, little-endian at their address. </summary>
        [Fact]
        public void MeasuringBoardCoefficientsAreWrittenAndReadByName()
        {
            var standIn = new Mpi51xMeter("A12345", "105", "MPI-515");
            using (var line = new Bench<Mpi51xMeter>(standIn))
            {
                var board = line.JoinApplied(new MPI515()).Realizer.MB;

                board.WriteDeviceParameterIntoMemory(1.5, nameof(Coefficients.I_SD2_CLAMP_2_A), DeviceParameterValueType.Single);

                Assert.Equal(BitConverter.GetBytes(1.5f), standIn.Memory.Skip((int)Coefficients.I_SD2_CLAMP_2_A).Take(4));
                Assert.Equal(1.5, board.ReadDeviceParameterFromMemory(nameof(Coefficients.I_SD2_CLAMP_2_A), DeviceParameterValueType.Single));
            }
        }
    }
}
