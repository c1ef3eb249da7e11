/*
 * Tests the ERP-1 controller against the Erp1Meter stub on a bench. One test covers
 * identification, the self-test and calibration mode. The other checks that a clamps-channel
 * setting reaches the stub as four bytes in argument order.
 */
using Stubs.Devices.FamiliesA;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ERP1;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using Telbetor.Devices.Products.Major.Others.ERP1;
using Xunit;

namespace Telbetor.Tests.FamiliesA
{
    public class Erp1Tests
    {
        [Fact]
        public void TheErp1IsIdentifiedAndItsControllerTested()
        {
            using var bench = new Bench<Erp1Meter>(new Erp1Meter());
            var erp = bench.Join(new ERP1(), new ERP1SerialController());

            var test = erp.TestOpenedController();
            var found = erp.ObtainDeviceDiscoveryParameters();

            Assert.True(test.TestResult, test.TestMessage);
            // Name and version are compared as one tuple, so a mismatch shows both values at once.
            Assert.Equal(("ERP-1", "1.00 01"), (found.DeviceName, found.SoftwareVersion));
            Assert.True(erp.CheckCalibrationMode());
        }

        [Fact]
        public void TheErp1TakesItsClampsInputChannel()
        {
            using var bench = new Bench<Erp1Meter>(new Erp1Meter());
            var erp = bench.Join(new ERP1(), new ERP1SerialController());

            // The multiplicity is cast from the raw number 2. The stub is expected to hold type,
            // multiplicity, 10 and 100 as bytes in that order.
            erp.SetClampsChannel(ClampsTypeEnum.C4, (MultiplicityEnum)2, 10, 100);

            Assert.Equal(new byte[] { (byte)ClampsTypeEnum.C4, 2, 10, 100 }, bench.Meter.ClampsChannel);
        }
    }
}
