/*
 * Tests a LoRa module stub that answers queries from its Settings, and an IRM-1 reached through it
 * by radio. Identification is built from those settings; with "SN" removed, discovery fails while
 * the self-test still passes. Radios added to InRange answer in the order they were added. Results
 * come back as parallel arrays indexed by device, with each device's RSSI and SNR. The virtual
 * test builds no bench and answers from virtual containers.
 */
using Stubs.Devices.FamiliesA;
using Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.LoRa.Enums;
using Telbetor.Devices.Products.Major.LoRa;
using Telbetor.Devices.Products.Major.Others.IRM1.LoRa;
using Xunit;

namespace Telbetor.Tests.FamiliesA
{
    public class LoRaTests
    {
        [Fact]
        public void TheLoRaModuleIsIdentifiedByItsAtAnswers()
        {
            using var bench = new Bench<LoRaModule>(new LoRaModule());
            var lora = bench.Join(new LoRa(), new LoRaSerialController());

            var test = lora.TestOpenedController();
            var found = lora.ObtainDeviceDiscoveryParameters();

            Assert.True(test.TestResult, test.TestMessage);
            // Name, serial number and hardware version are compared as the strings the stub's
            // settings return.
            Assert.Equal(("RUI_4.0.5_RAK3172-E", "6310C01L5020301AC4", "RAK3172-E"), (found.DeviceName, found.SerialNumber, found.HardwareVersion));
        }

        [Fact]
        public void AModuleThatRefusesTheSerialNumberQueryIsNotDiscovered()
        {
            using var bench = new Bench<LoRaModule>(new LoRaModule());
            // The setting is removed before Join, so the controller never sees a serial number
            // answer.
            bench.Meter.Settings.Remove("SN");
            var lora = bench.Join(new LoRa(), new LoRaSerialController());

            var found = lora.ObtainDeviceDiscoveryParameters();

            Assert.False(found.OperationResult);
            Assert.True(lora.TestOpenedController().TestResult);
        }

        [Fact]
        public void TheRadioDevicesAnswersAreQueuedInArrivalOrderWithTheirSignal()
        {
            using var bench = new Bench<LoRaModule>(new LoRaModule());
            // The numbers given with each radio come back as Rssi and Snr, e.g. -29 and 12 for
            // L20071.
            bench.Meter.InRange.Add(new Irm1Radio("L20071", -29, 12));
            bench.Meter.InRange.Add(new Irm1Radio("L20022", -33, 9) { Irradiance = 640 });
            var irm = bench.Join(new IRM1LoRa(), new IRM1LoRaSerialController());

            var identification = irm.Realizer.GetIdentification();
            // Only L20022 has Irradiance set (640), so the reading checked below must come from
            // that device.
            var measurement = irm.Realizer.GetCurrentMeasurrment("L20022");
            var mode = irm.Realizer.SetMode("L20071", Mode.Calibration);

            // The array order follows the order in which the radios were added to InRange, not
            // their serial numbers.
            Assert.Equal(new[] { "L20071", "L20022" }, identification.SerialNumber);
            Assert.Equal(new[] { "IRM-1", "IRM-1" }, identification.DeviceName);
            Assert.Equal(new[] { "2116", "2116" }, identification.FirmwareVersion);
            Assert.Equal(new[] { -29f, -33f }, identification.Rssi);
            Assert.Equal(new[] { 12f, 9f }, identification.Snr);
            Assert.Equal(("L20022", 640.0, 21.5, 35.75), (measurement.Transmitter.Single(), measurement.Irradiation[0], measurement.TemperatureA[0], measurement.TemperaturePv[0]));
            Assert.Equal(new DateTime(2024, 3, 7, 12, 0, 0), measurement.Date[0]);
            Assert.Equal(Mode.Calibration, mode.Mode.Single());
        }

        [Fact]
        public void TheVirtualIrm1AnswersFromItsVirtualContainers()
        {
            // No bench or serial link exists here; every answer must come from the virtual module.
            var irm = new IRM1LoRa { Realizer = new IRM1LoRaSerialController() };
            irm.VirtualModule = true;

            var identification = irm.Realizer.GetIdentification();
            var measurement = irm.Realizer.GetCurrentMeasurrment("L20071");

            Assert.Equal(("L20000", "IRM-1", "2116"), (identification.SerialNumber[0], identification.DeviceName[0], identification.FirmwareVersion[0]));
            Assert.Equal("LoRa-Device", irm.ObtainDeviceName());
            // Only non-emptiness is checked, because the virtual measurement content is not fixed
            // by this test.
            Assert.NotEmpty(measurement.Transmitter);
        }
    }
}
