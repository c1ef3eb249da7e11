/*
 * Exercises the MRU10x controller, through its serial controller, against the Mru10xMeter stub.
 * The shared helper builds a bench whose memory names the meter an MRU-103. Each test then seeds
 * readings or memory, calls identification, output, measurement or EEPROM methods, and checks what
 * the stub recorded or returned.
 */
using Stubs.Devices.FamiliesB;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x;
using Telbetor.Devices.Products.Major.MRU.MRU10x;
using Xunit;

namespace Telbetor.Tests.FamiliesB
{
    public class Mru10xTests
    {
        /// <summary>
        /// Pads the identification to 16 characters with NULs and stores the MRU103 type word at
        /// 0x7EE before joining, so GetMeterType and the identity checks have something to read.
        /// </summary>
        private static Bench<Mru10xMeter> Mru10x(out MRU10x mru)
        {
            var bench = new Bench<Mru10xMeter>(new Mru10xMeter("MRU-10x 1.03".PadRight(16, '\0')));
            bench.Meter.Put(0x7EE, bench.Meter.Bytes((ushort)MeterType.MRU103));
            mru = bench.Join(new MRU10x(), new MRU10xSerialController());
            return bench;
        }

        [Fact]
        public void TheMru10xIsIdentifiedWithItsTypeAndSerialNumber()
        {
            using var bench = Mru10x(out var mru);
            // The stored serial 120042 is reported as "42". The last test shows the same offset:
            // "0777" is stored as 120777 and read back as "777".
            bench.Meter.Put(0x7FA, bench.Meter.Bytes(120042));

            var test = mru.TestOpenedController();
            var found = mru.ObtainDeviceDiscoveryParameters();

            Assert.True(test.TestResult, test.TestMessage);
            Assert.Equal(("MRU-10x", "42", "1.03"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
            Assert.Equal(MeterType.MRU103, mru.GetMeterType());
        }

        [Fact]
        public void TheMru10xSetsItsOutputsAndReadsItsConverter()
        {
            using var bench = Mru10x(out var mru);
            bench.Meter.Converter[(byte)Channels.CHANNEL_LOWBAT] = 0x0321;

            mru.SetRelays(Relays.MRU_Ust3p);
            mru.SetProcessorPortLine(ProcessorPorts.XE1, 5, true);
            mru.Realizer.SetProcessorSignal(ServiceSignals.Beeper, false);
            var battery = mru.ReadFromConverterToDigitalValue((byte)Channels.CHANNEL_LOWBAT);

            Assert.Equal((byte)Relays.MRU_Ust3p, bench.Meter.Relay);
            // These are the stub's port-line bytes after both the port-line call and the beeper
            // call. They are compared as a whole, so an unexpected change from either call fails
            // the test.
            Assert.Equal(new byte[] { 0x1D, 0x36 }, bench.Meter.PortLines);
            Assert.Equal(0x0321, battery);
        }

        /// <summary>
        /// A started measurement is collected later: voltage and current come as the meter's floats,
        /// or as raw converter counts when the control word asks for the converter; the status byte
        /// gives overloads and ranges.
        /// </summary>
        [Theory]
        [InlineData(MeasurementControls.MRU_PREC_MALA, false)]
        [InlineData(MeasurementControls.MRU_ADC, true)]
        public void AStartedMeasurementIsCollectedWithItsStatus(MeasurementControls control, bool counts)
        {
            using var bench = Mru10x(out var mru);
            bench.Meter.Reading = (12.75f, -0.5f);
            bench.Meter.Counts = (40000, -7);
            bench.Meter.Status = 0xA6;

            // The control byte decides the reply format. In the counts case the floats are not
            // checked, since both sides use 0f. In the float case Ubit and Ibit must stay 0.
            mru.SetMeasureUI((byte)control);
            var result = mru.GetMeasureUI();

            Assert.Equal(counts, result.BitMeasure);
            Assert.Equal(counts ? (0f, 0f, 40000, -7) : (12.75f, -0.5f, 0, 0),
                (counts ? 0f : result.UmV, counts ? 0f : result.ImA, result.Ubit, result.Ibit));
            // These flags and ranges are what the controller decodes from status byte 0xA6, and
            // they are the same for both control words.
            Assert.Equal((true, false, true, false, (byte)1, (byte)2),
                (result.OFL_U, result.PAT_U, result.OFL_I, result.PAT_I, result.ScopeU, result.ScopeI));
        }

        [Fact]
        public void TheMru10xCalibrationAndSerialNumberAreWrittenWithTheirCrc()
        {
            using var bench = Mru10x(out var mru);

            mru.WriteDeviceParameterIntoMemory(2.5, "eeUcal1", DeviceParameterValueType.Single);
            var readBack = mru.ReadDeviceParameterFromMemory("eeUcal1", DeviceParameterValueType.Single);
            mru.SetSerialNumber("0777");
            mru.UpdateCrc(out var crcs);

            var meter = bench.Meter;
            Assert.Equal(Mru10xMeter.MspFloat(2.5f), meter.Memory.Skip(0x7C4).Take(4).ToArray());
            Assert.Equal(2.5, readBack);
            // Only the low three bytes of the stored int are compared. With the 120000 offset seen
            // above, "0777" must give 120777.
            Assert.Equal((120777, "777"), (BitConverter.ToInt32(meter.Memory, 0x7FA) & 0xFFFFFF, mru.GetSerialNumber()));
            // The CRC over 0x7A0..0x7FC sits little-endian at 0x7FD, and UpdateCrc must report
            // exactly one block with that value.
            Assert.Equal((meter.MemoryCrc(0x7A0, 0x7FC), meter.MemoryCrc(0x7A0, 0x7FC)), (BitConverter.ToUInt16(meter.Memory, 0x7FD), crcs.Single().Item2));
        }
    }
}
