using System;
using System.Collections.Generic;
using System.Linq;
using Stubs.Devices.Devices;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.CrossDevice.Enums;
using Telbetor.Devices.Specialized.Testers.TesterPx;
using Telbetor.Devices.Specialized.Testers.TesterPx.Enums;
using Xunit;

namespace Telbetor.Tests.Devices
{
    /// <summary>
    /// The cross protocol as the TesterPx board speaks it: device -> TesterPx controller -> cross
    /// communication -> frame builder -> serial port -> socat line -> board stand-in.
    /// </summary>
    [Collection("Devices")]
    public class CrossProtocolTests
    {
        /// <summary> Opened through the device (TesterPxDevice.OpenAccess), not the controller. </summary>
        private static TesterPxSerialController Controller(Bench<CrossBoard> bench)
        {
            var device = new TesterPxDevice();
            // Builds the controller that the device's settings choose; the cast below expects the
            // TesterPx serial controller.
            device.ApplySettings();
            // open: false leaves opening to the device, and apply: true applies the settings after
            // the port name is set in them.
            var controller = bench.Attach((TesterPxSerialController)device.Controller, open: false, apply: true);
            Assert.True(device.OpenAccess(null));
            return controller;
        }

        /// <summary>
        /// The identification's tail carries the version: v1.05Us is read back as SoftwareVersion
        /// below, and a Btl tail is used for the bootloader case.
        /// </summary>
        private static Bench<CrossBoard> Board(string identification = "TesterPxDevice v1.05Us", bool answering = true) =>
            new Bench<CrossBoard>(new CrossBoard((byte)ModulesAdresses.TesterPx, identification), answering);

        [Fact]
        public void BoardIsRecognisedAndSwitchesItsPorts()
        {
            using (var bench = Board())
            {
                var controller = Controller(bench);

                // Passing TestMessage makes a failed check explain itself.
                var test = controller.TestOpenedController();
                Assert.True(test.TestResult, test.TestMessage);
                controller.SetGroupStates(new List<PortStates>
                {
                    new PortStates(new TesterPxResultParametersPort(Ports.K1), true),
                    new PortStates(new TesterPxResultParametersPort(Ports.K02), true),
                    new PortStates(new TesterPxResultParametersPort(Ports.Buzzer), true)
                });
                // K02 is switched off again, so only K1 and Buzzer stay on.
                controller.SetState(new TesterPxResultParametersPort(Ports.K02), false);

                // The board records ports as byte pairs, sorted here because the order of PortsOn
                // is not part of the check.
                Assert.Equal(new[] { (0, 6), (0xFF, 22) }, bench.Meter.PortsOn.Select(p => ((int)p.Item1, (int)p.Item2)).OrderBy(p => p));
                Assert.Equal(new[] { true, false, true },
                    controller.GetGroupStates(new[] { Ports.K1, Ports.K02, Ports.Buzzer }.Select(p => (ResultParametersPort)new TesterPxResultParametersPort(p)).ToList()).Select(s => s.State));
                bench.Meter.Voltages[2] = 3.25f;
                Assert.Equal(3.25f, controller.GetVoltageScale(2));
                controller.ClearAll();
                Assert.Empty(bench.Meter.PortsOn);
            }
        }

        [Fact]
        public void SerialNumberCoefficientsWorkTimeAndEepromGoThroughTheBoard()
        {
            using (var bench = Board())
            {
                // 3723004 ms is 3600000 + 120000 + 3000 + 4, that is 1 h 2 min 3 s 4 ms.
                bench.Meter.WorkTimeMs = 3723004;
                var controller = Controller(bench);

                controller.SetSerialNumber("PX0042");
                controller.SetCoefficients(3, 1.5, -0.25);
                controller.GetCoefficients(3, out var a, out var b);
                // Values i*7 wrapped to a byte vary from byte to byte, so a shifted or dropped
                // byte shows up in both comparisons.
                var eeprom = Enumerable.Range(0, 1024).Select(i => (byte)(i * 7)).ToList();
                controller.EepromSend(eeprom);

                Assert.Equal("PX0042", bench.Meter.SerialNumber);
                // Discovery returns the serial number just written and the version taken from the
                // identification.
                var found = controller.ObtainDeviceDiscoveryParameters();
                Assert.Equal(("PX0042", "v1.05Us"), (found.SerialNumber, found.SoftwareVersion));
                Assert.Equal((1.5, -0.25), (a, b));
                Assert.Equal(new TimeSpan(0, 1, 2, 3, 4), controller.GetWorkTime());
                Assert.Equal(eeprom, bench.Meter.Eeprom);
                Assert.Equal(eeprom, controller.EepromRead());
            }
        }

        [Fact]
        public void WorkTimeBeyondTheSignedRangeIsReadWhole()
        {
            using (var bench = Board())
            {
                // 3000000000 is above Int32.MaxValue (2147483647), so it must be read unsigned: 34
                // days is 2937600000 ms, and the remaining 62400000 ms is 17 h 20 min.
                bench.Meter.WorkTimeMs = 3000000000;
                var controller = Controller(bench);

                Assert.Equal(new TimeSpan(34, 17, 20, 0), controller.GetWorkTime());
            }
        }

        [Fact]
        public void BoardInBootloaderFailsTheTestWithNeedUpdate()
        {
            using (var bench = Board("TesterPxDevice v1.0Btl"))
            {
                var controller = Controller(bench);

                var test = controller.TestOpenedController();

                Assert.False(test.TestResult);
                // The expected message is built from the same exception for the same device, so
                // the test does not depend on its wording.
                Assert.Equal(new DeviceNeedUpdateException(controller.Device).Message, test.TestMessage);
            }
        }

        [Theory]
        [InlineData(0x07, typeof(I2CErrorException))]
        [InlineData(0x08, typeof(AdcErrorException))]
        [InlineData(0x09, typeof(OneWireErrorException))]
        [InlineData(0x0A, typeof(MemoryCrcErrorException))]
        [InlineData(0x0B, typeof(StabilisationErrorException))]
        [InlineData(0x0C, typeof(ProgramErrorException))]
        [InlineData(0x0D, typeof(SupplyErrorException))]
        [InlineData(0x21, typeof(AnswerIncorrectException))]
        public void StatusCodesOfTheBoardBecomeTheirExceptions(int status, Type expected)
        {
            using (var bench = Board())
            {
                var controller = Controller(bench);
                // Set only after the controller is open, so the status affects the two calls below
                // and not the opening.
                bench.Meter.Fault = (byte)status;

                // Record.Exception catches the throw, so IsType can check the exact type rather
                // than a base class.
                Assert.IsType(expected, Record.Exception(() => controller.ClearAll()));
                // A status frame where a longer answer was expected is decoded the same way.
                Assert.IsType(expected, Record.Exception(() => controller.SerialCommunication.GetSerialNumber()));
            }
        }

        [Fact]
        public void SilentBoardGivesNoResponse()
        {
            using (var bench = Board(answering: false))
            {
                // The board's end of the line is never opened, so nothing answers.
                var controller = Controller(bench);

                Assert.IsType<NoResponseException>(Record.Exception(() => controller.SerialCommunication.GetSerialNumber()));
            }
        }

        [Fact]
        public void PortsAreCheckedBeforeAnythingIsSwitched()
        {
            using (var bench = Board())
            {
                var controller = Controller(bench);
                var k1 = new TesterPxResultParametersPort(Ports.K1);
                // K1 lists K2 as a port that blocks it, and K2 is switched on, so any group
                // containing K1 must be refused.
                k1.ResultParametersPortBlocked.Add(new TesterPxResultParametersPort(Ports.K2));
                controller.SetState(new TesterPxResultParametersPort(Ports.K2), true);

                // K30 comes first in the group, yet the PortsOn check below shows it never reached
                // the board: the whole group is checked before anything is switched.
                Assert.Throws<InvalidOperationException>(() => controller.SetGroupStates(new List<PortStates> { new PortStates(new TesterPxResultParametersPort(Ports.K30), true), new PortStates(k1, true) }));
                Assert.Throws<ArgumentOutOfRangeException>(() => controller.SetState(new TesterPxResultParametersPort(Ports.HvOc), true));
                // Only K2 is on, recorded as the pair (0, 7).
                Assert.Equal(new[] { ((byte)0, (byte)7) }, bench.Meter.PortsOn);
                // Switching the blocked K1 off is allowed and leaves the board unchanged.
                controller.SetState(k1, false);
                Assert.Equal(new[] { ((byte)0, (byte)7) }, bench.Meter.PortsOn);
            }
        }
    }
}
