using Stubs.Devices.Instruments;
using Telbetor.Devices.Specialized;
using Telbetor.Devices.Specialized.Multimeter;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Specialized.Multimeter.Agilent;
using Telbetor.Devices.Specialized.Multimeter.Brymen.BM857s;
using Telbetor.Devices.Specialized.Multimeter.Keithley;
using Telbetor.Devices.Specialized.Multimeter.Rigol;
using Telbetor.Devices.Specialized.Multimeter.SiglentSDM3065X;
using Xunit;

namespace Telbetor.Tests.Instruments
{
    [Collection("Instruments")]
    public class MultimeterTests
    {
        /// <summary>
        /// Every function gets a distinct known value, so a reading taken from the wrong function
        /// would fail its assertion.
        /// </summary>
        private static void PutOnInputs(ScpiMultimeter meter)
        {
            meter.Inputs["VOLT:DC"] = 1.25;
            meter.Inputs["VOLT:AC"] = 230.5;
            meter.Inputs["CURR:DC"] = 0.015;
            meter.Inputs["CURR:AC"] = 2.5;
            meter.Inputs["RES"] = 1000.5;
            meter.Inputs["FREQ"] = 50.02;
        }

        [Fact]
        public void RigolDm3ReadsEveryFunctionOverVisa()
        {
            var meter = ScpiModels.RigolDm3();
            PutOnInputs(meter);
            // meter.Respond answers each VISA command on the connected resource.
            var rigol = Bench.OnVisa<RigolSerialController>(new MultimeterDevice(), meter.Respond);

            Assert.Equal(1.25, rigol.GetDCVoltage());
            Assert.Equal(230.5, rigol.GetACVoltage(MeasurementRate.Slow));
            // The slow rate must set the AC filter to SLOW.
            Assert.Equal("SLOW", meter.Setting("MEAS:VOLT:AC:FILT"));
            Assert.Equal(0.015, rigol.GetDCCurrent(CurrentRangeEnum.HighCurrent));
            Assert.Equal(2.5, rigol.GetACCurrent(CurrentRangeEnum.HighCurrent));
            Assert.Equal(1000.5, rigol.GetResistance());
            Assert.Equal(50.02, rigol.GetFrequency());
        }

        [Fact]
        public void SiglentSdm3065XReadsEachFunctionAtTheRateAndRangeAsked()
        {
            var meter = ScpiModels.SiglentSdm3065X();
            PutOnInputs(meter);
            var siglent = Bench.OnVisa<SiglentSDM3065XSerialController>(new MultimeterDevice(), meter.Respond);

            Assert.Equal(1.25, siglent.GetDCVoltage(MeasurementRate.Medium));
            // The medium rate must set an NPLC of 10. The asserts below pair Fast with an AC
            // bandwidth of 200, HighCurrent with a range of 10.000, and Slow resistance with an
            // NPLC of 100.
            Assert.Equal("10", meter.Setting("VOLT:NPLC"));
            Assert.Equal(230.5, siglent.GetACVoltage(MeasurementRate.Fast));
            Assert.Equal("200", meter.Setting("VOLT:AC:BAND"));
            Assert.Equal(0.015, siglent.GetDCCurrent(CurrentRangeEnum.HighCurrent));
            Assert.Equal("10.000", meter.Setting("CURR:RANG"));
            Assert.Equal(2.5, siglent.GetACCurrent());
            Assert.Equal(1000.5, siglent.GetResistance(MeasurementRate.Slow));
            Assert.Equal("100", meter.Setting("RES:NPLC"));
            Assert.Equal(50.02, siglent.GetFrequency());
        }

        [Fact]
        public void Keithley2000ReadsEveryFunctionOnItsLineAndRaisesOverload()
        {
            var meter = ScpiModels.Keithley2000();
            PutOnInputs(meter);
            // ScpiSerialDevice puts the SCPI model on a serial line, unlike the VISA path above.
            var standIn = new ScpiSerialDevice(meter);
            using (var line = new Bench<ScpiSerialDevice>(standIn))
            {
                var keithley = line.Open<KeithleySerialController>(new MultimeterDevice());

                Assert.Equal(1.25, keithley.GetDCVoltage());
                Assert.Equal(230.5, keithley.GetACVoltage());
                Assert.Equal(0.015, keithley.GetDCCurrent(CurrentRangeEnum.HighCurrent));
                Assert.Equal(2.5, keithley.GetACCurrent(CurrentRangeEnum.LowCurrent));
                // A low current range must be sent as MIN.
                Assert.Equal("MIN", meter.Setting("SENSE:CURR:AC:RANG"));
                Assert.Equal(1000.5, keithley.GetResistance());
                Assert.Equal(50.02, keithley.GetFrequency());

                // 9.9E37 is the SCPI overflow value, and the controller must turn it into an
                // overload exception.
                meter.Inputs["VOLT:DC"] = 9.9E37;
                Assert.Throws<MeasurementOverloadException>(() => keithley.GetDCVoltage());
            }
        }
    
        [Fact]
        public void Keithley2000ReturnsEachSeriesItsBufferHoldsAndNothingOlder()
        {
            var meter = ScpiModels.Keithley2000();
            var buffer = "+1.25000000E+00,+1.50000000E+00,+1.75000000E+00";
            // The status query gets a fixed answer. DATA:DATA? returns the captured buffer
            // variable, so reassigning it changes later answers.
            meter.On(@"^STAT:OPER\?$", m => "1024");
            meter.On(@"^DATA:DATA\?$", m => buffer);
            using (var line = new Bench<ScpiSerialDevice>(new ScpiSerialDevice(meter)))
            {
                ISeriesMeasurements keithley = line.Open<KeithleySerialController>(new MultimeterDevice());

                keithley.PrepareForSeriesMeasurements(100, 3);
                keithley.TriggerMeasurementSeries();
                Assert.Equal(new[] { 1.25, 1.5, 1.75 }, keithley.GetWholeDataSeries());

                buffer = "+2.00000000E+00,+2.25000000E+00";
                keithley.PrepareForSeriesMeasurements(100, 2);
                keithley.TriggerMeasurementSeries();
                // Only the second series may be returned, with none of the first series' values.
                Assert.Equal(new[] { 2.0, 2.25 }, keithley.GetWholeDataSeries());
            }
        }
    
        [Fact]
        public void Agilent34401AReadsEveryFunctionOnItsLineAndRaisesOverload()
        {
            var meter = ScpiModels.Agilent34401A();
            PutOnInputs(meter);
            using (var line = new Bench<ScpiSerialDevice>(new ScpiSerialDevice(meter)))
            {
                var agilent = line.Open<AgilentSerialController>(new MultimeterDevice());

                Assert.Equal(1.25, agilent.GetDCVoltage());
                Assert.Equal(230.5, agilent.GetACVoltage());
                Assert.Equal(0.015, agilent.GetDCCurrent(CurrentRangeEnum.HighCurrent));
                Assert.Equal(2.5, agilent.GetACCurrent(CurrentRangeEnum.HighCurrent));
                Assert.Equal(1000.5, agilent.GetResistance());
                Assert.Equal(50.02, agilent.GetFrequency());

                meter.Inputs["RES"] = 9.9E37;
                Assert.Throws<MeasurementOverloadException>(() => agilent.GetResistance());
            }
        }
    
        [Fact]
        public void BrymenBm857sReadsItsDisplayForTheFunctionItIsSetToAndRaisesOverload()
        {
            var meter = new BrymenBm857s { Function = 0x7, Display = " 230.50" };
            using (var line = new Bench<BrymenBm857s>(meter))
            {
                var brymen = line.Open<BM857sSerialController>(new MultimeterDevice());

                Assert.Equal(230.5, brymen.GetACVoltage());
                Assert.Throws<AnswerIncorrectException>(() => brymen.GetResistance());

                meter.Function = 0x80;
                meter.Display = "1.0005";
                Assert.Equal(1.0005, brymen.GetResistance());

                // The " OL" display must raise an overload rather than a parse failure.
                meter.Display = " OL";
                Assert.Throws<MeasurementOverloadException>(() => brymen.GetResistance());
            }
        }
    }
}
