/*
 * Tests the EVSE-100, whose controller reaches three boards over one link, simulated by IbBoards
 * at addresses 2, 3 and 4. Boards() builds a fresh set for each test. The cross control board gets
 * an OtherEvent hook that turns a write to event 0x701F into a reported value at 0x4032, which is
 * what the CP state readback returns. The tests cover identification, relays and CP simulation
 * through the boards, and a virtual cross control board that must send nothing to them.
 */
using Stubs.Devices.FamiliesA;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;
using Telbetor.Devices.Products.Major.EVSE.EVSE100;
using Xunit;

namespace Telbetor.Tests.FamiliesA
{
    public class Evse100Tests
    {
        /// <summary>
        /// Measurement (2), cross control (3) and charger/USB (4) boards of one EVSE-100.
        /// </summary>
        private static IbBoards Boards()
        {
            var cross = new IbBoard(3, "CC0042102REVS100 2321   ", 264, 0x4016, 0x4017);
            // The lambda captures cross itself, so the value it reports lands in the same board
            // that received the event.
            cross.OtherEvent = (id, value) =>
            {
                if (id == 0x701F)
                {
                    // Only the low seven bits are kept. CP_B with the measurement flag arrives as
                    // 0x81 and is reported as 0x81 & 0x7F = 1.
                    cross.Reported[0x4032] = (byte)(Convert.ToByte(value) & 0x7F);
                }
            };
            return new IbBoards(new IbBoard(2, "EV0042102REVS100 2321   ", 264, 0x4016, 0x4017), cross,
                new IbBoard(4, "CU0042102REVS100 2321   ", 264, 0x4016, 0x4017));
        }

        [Fact]
        public void TheTesterIsIdentifiedThroughItsThreeBoards()
        {
            using var bench = new Bench<IbBoards>(Boards());
            var evse = bench.Join(new EVSE100(), new EVSE100SerialController());

            var test = evse.TestOpenedController();
            var found = evse.ObtainDeviceDiscoveryParameters();

            Assert.True(test.TestResult, test.TestMessage);
            // Serial and version are expected from the measurement board, the first board passed
            // to IbBoards.
            Assert.Equal(("EVSE-100", "EV0042", "1.02"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
            Assert.False(evse.CheckBootloaderMode());
        }

        [Fact]
        public void TheCrossControlBoardSwitchesItsRelaysAndSimulatesTheCpLine()
        {
            using var bench = new Bench<IbBoards>(Boards());
            var evse = bench.Join(new EVSE100(), new EVSE100SerialController());
            var cross = evse.Realizer.CC;

            // Calibration is entered before switching the relay.
            cross.EnterCalibration();
            cross.RelayOn((byte)RelayId.REL_K_IN_CP);
            // The two options are combined into one value, which the stub records as 0x81 under
            // event 0x701F.
            evse.SetCp(CpSimulatorOptions.CP_B | CpSimulatorOptions.CP_TIME_MEAS_FLAG);

            Assert.Equal((true, false), (cross.Realizer.CheckRelay(RelayId.REL_K_IN_CP), cross.Realizer.CheckRelay(RelayId.REL_K8)));
            // State 1 is read back from what the hook reported after masking 0x81.
            Assert.Equal((byte)1, cross.GetMeasurments().ContainerResults[IdValueEnum.Id_eCurrentCpPlugInState]);
            // Single() also requires that event 0x701F was sent exactly once.
            Assert.Equal(0x81, Convert.ToInt32(bench.Meter.Boards[3].Events.Single(x => x.Key == 0x701F).Value));
        }

        [Fact]
        public void TheVirtualCrossControlBoardAnswersFromItsVirtualContainer()
        {
            using var bench = new Bench<IbBoards>(Boards());
            var evse = bench.Join(new EVSE100(), new EVSE100SerialController());
            var cross = evse.Realizer.CC;
            // In virtual mode, the state 3 for CP_D comes from the virtual container, no relay is
            // on, and the board logs no event at all.
            cross.VirtualModule = true;

            evse.SetCp(CpSimulatorOptions.CP_D);

            Assert.Equal((byte)3, cross.GetMeasurments().ContainerResults[IdValueEnum.Id_eCurrentCpPlugInState]);
            Assert.False(cross.Realizer.CheckRelay(RelayId.REL_K_IN_CP));
            Assert.Empty(bench.Meter.Boards[3].Events);
        }
    }
}
